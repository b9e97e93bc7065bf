using System;

namespace Quadarix.Windows.Forms.CF.Interfaces.Notification
{
    /// <summary>
    /// Event Arg of notification navigate
    /// </summary>
    public class NotificationNavigateClickEventArgs : EventArgs
    {
        private bool forward;
        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationNavigateClickEventArgs(bool forward)
        {
            this.forward = forward;
        }
        /// <summary>
        /// Forward or backward
        /// </summary>
        public bool Forward
        {
            get { return forward; }
        }
    }
}
