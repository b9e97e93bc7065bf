/*
 * Lets input and download-progress views be shown, invoked, closed and disposed through one
 * interface.
 */
using System;

namespace Quadarix.Windows.Forms.CF.Interfaces
{
    /// <summary>
    /// Common interface for forms
    /// </summary>
    public interface IForm
    {
        object Invoke(Delegate method, params object[] args);
        System.Windows.Forms.DialogResult ShowDialog();

        System.Windows.Forms.DialogResult DialogResult
        {
            get;
            set;
        }

        void Close();

        /// <summary>
        /// The handler receives a CancelEventArgs, so it can set Cancel to stop the close.
        /// </summary>
        event System.ComponentModel.CancelEventHandler Closing;

        void Dispose();
    }
}
