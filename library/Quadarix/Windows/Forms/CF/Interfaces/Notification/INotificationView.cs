using System;

namespace Quadarix.Windows.Forms.CF.Interfaces.Notification
{
    /// <summary>
    /// Interface for updating any object to become a Notification item
    /// </summary>
    public interface INotificationView : IDisposable
    {
        /// <summary>
        /// Current value for the left key
        /// </summary>
        string LeftKeyText { get;set;}

        /// <summary>
        /// Event 
        /// </summary>
        event EventHandler LeftKeyClick;

        /// <summary>
        /// Current value for the right key
        /// </summary>
        string RightKeyText { get;set;}

        /// <summary>
        /// Event
        /// </summary>
        event EventHandler RightKeyClick;

        /// <summary>
        /// Current value of the caption
        /// </summary>
        string Caption { get;set;}

        /// <summary>
        /// Current value for the HTML Body
        /// </summary>
        string HTML { get; set; }

        /// <summary>
        /// Event
        /// </summary>
        event LinkClickedEventHandler LinkClicked;

        /// <summary>
        /// Because this is marked obsolete as an error, any code that reads or sets Visible through
        /// this interface fails to compile. Implementers must still declare the property, since it
        /// remains an interface member. Visibility is meant to come from the UserControlVisible
        /// flag on the notification host.
        /// </summary>
        [Obsolete("User the UserControlVisible flag from the Notification Host", true)]
        bool Visible { get; set; }

        /// <summary>
        /// Event dispatched when the update the current notification
        /// </summary>
        event NotificationNavigateClickEventHandler NotificationNavigate;

        /// <summary>
        /// Get or set the notification count
        /// When the notification count was set, the CurNotification will set to 0
        /// After refreshing the view, if it has the notification count, the left and right key should be updated at the same time,
        /// </summary>
        int NotificationCount { get; set; }

        /// <summary>
        /// Get or set the current notification, if the NotificationCount only 1, CurNotification will set aoto 0
        /// If it has more than 1 notification, The Left, Right key will be overrided
        /// </summary>
        int CurNotification { get; set; }
    }
}
