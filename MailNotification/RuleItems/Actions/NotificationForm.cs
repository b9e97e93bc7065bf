/*
 * Implements the notification view as a small topmost dialog with a text label and two buttons.
 * Text set through HTML is reduced to plain text for the label, while the raw HTML is kept for the
 * getter. The right button doubles as a pager: with more than one notification it shows the
 * position and raises NotificationNavigate forward, and otherwise it shows RightKeyText and raises
 * RightKeyClick. Setting the count resets the position, so callers set NotificationCount before
 * CurNotification.
 */
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quadarix.Windows.Forms.CF.Interfaces.Notification;

namespace Quadarix.MailNotification.RuleItems.Actions
{
    /// <summary>
    /// A notification: its caption, its HTML as text, and two keys; with several notifications the right key steps through them
    /// </summary>
    internal class NotificationForm : Form, INotificationView
    {
        private Label lblText = new Label();
        private Button btnLeftKey = new Button();
        private Button btnRightKey = new Button();
        private string html;
        private string leftKeyText;
        private string rightKeyText;
        private int notificationCount;
        private int curNotification;

        public event EventHandler LeftKeyClick;
        public event EventHandler RightKeyClick;
        public event Quadarix.Windows.Forms.CF.Interfaces.Notification.LinkClickedEventHandler LinkClicked;
        public event NotificationNavigateClickEventHandler NotificationNavigate;

        public NotificationForm()
        {
            this.lblText.Name = "lblText";
            this.lblText.Location = new Point(4, 4);
            this.lblText.Size = new Size(232, 112);
            this.btnLeftKey.Name = "btnLeftKey";
            this.btnLeftKey.Location = new Point(4, 120);
            this.btnLeftKey.Size = new Size(112, 24);
            this.btnLeftKey.Click += new EventHandler(this.btnLeftKey_Click);
            this.btnRightKey.Name = "btnRightKey";
            this.btnRightKey.Location = new Point(124, 120);
            this.btnRightKey.Size = new Size(112, 24);
            this.btnRightKey.Click += new EventHandler(this.btnRightKey_Click);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.btnLeftKey);
            this.Controls.Add(this.btnRightKey);
            this.ClientSize = new Size(240, 148);
            // Without a control box the caption has no close button, and TopMost keeps the form
            // above other windows.
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.TopMost = true;
        }

        private void btnLeftKey_Click(object sender, EventArgs e)
        {
            if (this.LeftKeyClick != null)
            {
                this.LeftKeyClick(this, e);
            }
        }

        private void btnRightKey_Click(object sender, EventArgs e)
        {
            // Paging takes over the right key only when there is more than one notification; with
            // one or none it acts as a plain right key.
            if (this.notificationCount > 1)
            {
                if (this.NotificationNavigate != null)
                {
                    this.NotificationNavigate(this, new NotificationNavigateClickEventArgs(true));
                }
            }
            else if (this.RightKeyClick != null)
            {
                this.RightKeyClick(this, e);
            }
        }

        private void UpdateKeys()
        {
            this.btnLeftKey.Text = this.leftKeyText;
            // The position is shown one-based, so index 1 of 3 reads "Next (2/3)".
            this.btnRightKey.Text = this.notificationCount > 1 ? "Next (" + (this.curNotification + 1) + "/" + this.notificationCount + ")" : this.rightKeyText;
            // With a single notification and no RightKeyText the text is empty, so the button is
            // hidden.
            this.btnRightKey.Visible = !string.IsNullOrEmpty(this.btnRightKey.Text);
        }

        #region INotificationView Members

        public string LeftKeyText
        {
            get { return this.leftKeyText; }
            set
            {
                this.leftKeyText = value;
                this.UpdateKeys();
            }
        }

        public string RightKeyText
        {
            get { return this.rightKeyText; }
            set
            {
                this.rightKeyText = value;
                this.UpdateKeys();
            }
        }

        public string Caption
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string HTML
        {
            get { return this.html; }
            set
            {
                this.html = value;
                // Line breaks are converted before the general tag strip, because otherwise <br/>
                // would vanish without a newline. The pattern accepts <br>, <br/> and <br /> in
                // any case.
                string text = Regex.Replace(value, "<br */?>", Environment.NewLine, RegexOptions.IgnoreCase);
                // Entities are decoded only after tags are removed. Encoded text such as &lt;b&gt;
                // in a subject therefore survives as a literal <b> instead of being stripped.
                this.lblText.Text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
            }
        }

        public int NotificationCount
        {
            get { return this.notificationCount; }
            set
            {
                this.notificationCount = value;
                // Any change of count returns to the first notification.
                this.curNotification = 0;
                this.UpdateKeys();
            }
        }

        public int CurNotification
        {
            get { return this.curNotification; }
            set
            {
                // With zero or one notification the index is pinned to 0. Otherwise the value is
                // taken as given, so callers must keep it below the count.
                this.curNotification = this.notificationCount > 1 ? value : 0;
                this.UpdateKeys();
            }
        }

        #endregion
    }
}
