using System;

namespace Quadarix.Windows.Forms.CF.Interfaces.Notification
{
    public delegate void NotificationNavigateClickEventHandler(object sender, NotificationNavigateClickEventArgs e);

    /// <summary>
    /// Event Arg of notification navigate
    /// </summary>
    public class NotificationNavigateClickEventArgs : EventArgs
    {
        /// <summary>
        /// Forward has no setter, so the direction is fixed when the event args are constructed:
        /// true means forward, false means backward.
        /// </summary>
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
