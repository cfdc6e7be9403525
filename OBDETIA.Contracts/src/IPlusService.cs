using SellaVia.Common;
using System;
using System.ComponentModel;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// Gate for optional features that are unlocked with a password.
    /// </summary>
    public interface IPlusService : IService, INotifyPropertyChanged
    {
        /// <summary>
        /// gets whether toolbar items are  enables or not
        /// </summary>
        bool Enabled { get; set; }
        /// <summary>
        /// gets whether the service is unlocked
        /// </summary>
        bool IsUnlock { get; }

        /// <summary>
        /// Returns true, if given password would return true in @see CheckPassword
        /// </summary>
        /// <param name="passwort">Password to check</param>
        /// <returns>True, if password possible</returns>
        bool WillUnlock(String passwort);
        /// <summary>
        /// Check given password. 
        /// If given password accepted the service unlocked 
        /// and Enabled property setted true.
        /// </summary>
        /// <param name="passwort">Password to check</param>
        /// <returns>Return true, if password accepted or is already unlocked</returns>
        bool CheckPasswort(String passwort);
        /// <summary>
        /// locks the plus option
        /// </summary>
        void DoLock();
    }
}
