/*
 * Turns each matching message into an HTML snippet by running the static display builders in
 * order. It stores the snippet with the account name in a shared list and shows the newest entry
 * in one shared notification view. The view is created on first use and wired to the dismiss and
 * navigate handlers, which remove or move through the stored entries. When the last entry is
 * dismissed the view is disposed, and the next message creates a new one. All state is static, so
 * every instance of this action feeds the same list and view.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.Windows.Forms.CF.Interfaces.Notification;

namespace Quadarix.MailNotification.RuleItems.Actions
{
    /// <summary>
    /// Shows a notification of the message, made by the display builders; several notifications are stepped through
    /// </summary>
    [DescriptionAttribute("display a", "notification", "")]
    public class DisplayNotificationAction : Interfaces.Rules.Action
    {
        /// <summary>
        /// Each builder returns an HTML fragment for one part of the message, and Execute
        /// concatenates the fragments in list order.
        /// </summary>
        private delegate string DisplayBuilder(IMailMessage mailMessage);

        private static List<DisplayBuilder> displayBuilders = new List<DisplayBuilder>();
        private static List<string[]> notifications = new List<string[]>();
        private static INotificationView view;

        /// <summary>
        /// Registers sender, subject and body in that order, which is the order in which they
        /// appear in the notification.
        /// </summary>
        private static void InitializeBuiltInDisplayBuilders()
        {
            displayBuilders.Add(BuildSender);
            displayBuilders.Add(BuildSubject);
            displayBuilders.Add(BuildBody);
        }

        private static string BuildSender(IMailMessage mailMessage)
        {
            // A non-empty name gives "Name <address>", and an empty or null name gives the bare
            // address. The text is HTML-encoded, so the angle brackets travel as entities and the
            // view decodes them back to literal text.
            string sender = string.IsNullOrEmpty(mailMessage.From.Name) ? mailMessage.From.Address : mailMessage.From.Name + " <" + mailMessage.From.Address + ">";
            return "<b>From:</b> " + WebUtility.HtmlEncode(sender) + "<br/>";
        }

        private static string BuildSubject(IMailMessage mailMessage)
        {
            return "<b>Subject:</b> " + WebUtility.HtmlEncode(mailMessage.Subject) + "<br/>";
        }

        private static string BuildBody(IMailMessage mailMessage)
        {
            // An empty body adds nothing. Otherwise a <br/> follows the subject's own trailing
            // <br/>, leaving a blank line before the body.
            return string.IsNullOrEmpty(mailMessage.Body) ? string.Empty : "<br/>" + WebUtility.HtmlEncode(mailMessage.Body);
        }

        public override void Execute(IMailMessage mailMessage, IFactory factory)
        {
            StringBuilder html = new StringBuilder();
            foreach (DisplayBuilder builder in displayBuilders)
            {
                html.Append(builder(mailMessage));
            }
            // Each entry is laid out as [account name, html], and ShowCurrentNotification reads
            // index 0 as the caption and index 1 as the text.
            notifications.Add(new string[] { mailMessage.AccountName, html.ToString() });
            if (view == null)
            {
                NotificationForm form = new NotificationForm();
                view = form;
                view.LeftKeyText = "Dismiss";
                view.LeftKeyClick += view_LeftKeyClick;
                view.NotificationNavigate += view_NotificationNavigate;
                form.Show();
            }
            // The count must be set before the index, because setting NotificationCount resets the
            // view's index to 0. The index then points at the entry just added; with a single
            // entry the view keeps it at 0.
            view.NotificationCount = notifications.Count;
            view.CurNotification = notifications.Count - 1;
            ShowCurrentNotification();
        }

        private static void ShowCurrentNotification()
        {
            string[] notification = notifications[view.CurNotification];
            view.Caption = notification[0];
            view.HTML = notification[1];
        }

        private static void view_LeftKeyClick(object sender, System.EventArgs e)
        {
            // After the removal, the count setter below moves the view back to entry 0, so
            // dismissing shows the first remaining notification rather than the next one.
            notifications.RemoveAt(view.CurNotification);
            if (notifications.Count == 0)
            {
                view.Dispose();
                view = null;
                return;
            }
            view.NotificationCount = notifications.Count;
            ShowCurrentNotification();
        }

        private static void view_NotificationNavigate(object sender, NotificationNavigateClickEventArgs e)
        {
            // Going back adds Count - 1, which modulo Count is a step back with wrap-around. For
            // example, with 3 entries at index 0, (0 + 2) % 3 = 2, and forward from 2 gives 3 % 3
            // = 0.
            int step = e.Forward ? 1 : notifications.Count - 1;
            view.CurNotification = (view.CurNotification + step) % notifications.Count;
            ShowCurrentNotification();
        }

        public override void GetDisplayText(out string start, out string link, out string end)
        {
            DescriptionAttribute d = GetDescriptionAttribute();
            start = d.Start;
            link = d.Link;
            end = d.End;
        }

        public override bool ValidateItem()
        {
            return true;
        }
    }
}
