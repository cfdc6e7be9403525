using System;

namespace OBDETIA.Project
{
    /// <summary>
    /// What to do with a changed position when another one is selected.
    /// </summary>
    public enum EPositionChangeEventResult
    {
        UpdatePosition,
        DoNotUpdatePosition,
        Cancel
    }

    /// <summary>
    /// Carries the user's answer to the question whether a changed position is taken over.
    /// </summary>
    public class PositionChangeEventArgs : EventArgs
    {
        public EPositionChangeEventResult Result { get; set; }
    }
}
