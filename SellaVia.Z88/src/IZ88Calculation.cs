using System;
using System.ComponentModel;
using System.Windows;

namespace SellaVia.Z88
{
    /// <summary>
    /// It inherits PropertyChanged so that bound views can follow changes to IsBusy and
    /// IsSuccessful.
    /// </summary>
    public interface IZ88Calculation : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="IZ88Calculation" /> is busy.
        /// </summary>
        /// <value><c>true</c> if busy; otherwise, <c>false</c>.</value>
        bool IsBusy { get; }

        /// <summary>
        /// Gets a value indicating whether [mesh was generated successfully].
        /// </summary>
        /// <value><c>true</c> if [mesh was generated successfully]; otherwise, <c>false</c>.</value>
        bool IsSuccessful { get; }

        /// <summary>
        /// UIスレッドから呼びだす
        /// </summary>
        void Start();

        /// <summary>
        /// UIスレッドから呼びだす
        /// </summary>
        void Cancel();

        /// <summary>
        /// Clears this instance.
        /// </summary>
        void Clear();

    }
 
    /// <summary>
    /// All four listener interfaces share IZ88CalculationServiceListener as their base. A listener
    /// implements only the notifications it needs.
    /// </summary>
    public interface IZ88CalculationStartedListener : IZ88CalculationServiceListener
    {
        /// <summary>
        /// Called when [started].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void OnStarted(object sender, EventArgs e);
    }

    public interface IZ88CalculationClearedListener : IZ88CalculationServiceListener
    {
        /// <summary>
        /// Called when [cleared].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void OnCleared(object sender, EventArgs e);
    }

    /// <summary>
    /// ProgressChangedEventArgs carries ProgressPercentage and an optional UserState.
    /// </summary>
    public interface IZ88CalculationProgressChangedListener : IZ88CalculationServiceListener
    {
        /// <summary>
        /// Called when [progress changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void OnProgressChanged(object sender, ProgressChangedEventArgs e);
    }

    /// <summary>
    /// Plain EventArgs carries no result, so a handler reads IsSuccessful from the calculation
    /// instead.
    /// </summary>
    public interface IZ88CalculationCalculatedListener : IZ88CalculationServiceListener
    {
        /// <summary>
        /// Called when [calculated].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void OnCalculated(object sender, EventArgs e);
    }

    /// <summary>
    /// 形状要素（Shape類）がどの部分を扱うのか
    /// </summary>
    public enum ShapeCat 
    {
        /// <summary>
        /// 該当なし
        /// </summary>
        None = 0,

        /// <summary>
        /// 板殻部
        /// </summary>
        Body = 1,

        /// <summary>
        /// 開口部
        /// </summary>
        Opening = 2,

        /// <summary>
        /// 補強部
        /// </summary>
        Strenthening = 3,

        /// <summary>
        /// ダミーカウント用
        /// </summary>
        Max, 
    }
}
