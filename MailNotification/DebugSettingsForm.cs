/*
 * Presents debug settings on three tabs and passes every user action to a DebugSettingsController,
 * which reads and writes the controls through the IDebugSettingsView properties. The constructor
 * fills the level list, creates the controller with this form as its view and asks it to load
 * settings, so values flow from the controller into the controls through the view setters. Control
 * events flow the other way: check and selection changes push the new value into the controller,
 * and each button calls one controller method.
 */
using System;
using Quadarix.Windows.Forms.CF;

namespace Quadarix.MailNotification
{
    public class DebugSettingsForm : System.Windows.Forms.Form, IDebugSettingsView
    {
        private DebugSettingsController controller;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkLogMessages;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSelectLogPath;
        private System.Windows.Forms.TextBox txtMessageLogPath;
        private System.Windows.Forms.Button btnTestMessage;
        private System.Windows.Forms.CheckBox chkKeepIncompletes;
        private System.Windows.Forms.Button btnDelMsg;
        private System.Windows.Forms.Button btnProcessMessages;
        private System.Windows.Forms.Button btnReplaceRules;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpMessages;
        private System.Windows.Forms.TabPage tpLogging;
        private System.Windows.Forms.TextBox txtDebugLogginPath;
        private System.Windows.Forms.Button btnDebugLoggingPath;
        private System.Windows.Forms.ComboBox cbxDebugLoggingLevel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tpMisc;
        private System.Windows.Forms.Button btnCreateNotifications;

        public DebugSettingsForm()
        {
            InitializeComponent();
            // The four levels are added before the controller exists because the DebugLevel setter
            // can only select a level already in this list; a value pushed during LoadSettings
            // that matches no item would leave the selection as it is.
            cbxDebugLoggingLevel.Items.Add(DebugLevel.Off);
            cbxDebugLoggingLevel.Items.Add(DebugLevel.Errors);
            cbxDebugLoggingLevel.Items.Add(DebugLevel.Warnings);
            cbxDebugLoggingLevel.Items.Add(DebugLevel.Trace);

            controller = new DebugSettingsController(this);
            controller.LoadSettings();
        }

        private void chkLogMessages_CheckStateChanged(object sender, EventArgs e)
        {
            // This also fires when the LogMessages view setter changes the state, so a value
            // loaded by the controller is written straight back to it.
            controller.LogMessages = chkLogMessages.Checked;
        }

        private void btnSelectLogPath_Click(object sender, EventArgs e)
        {
            controller.SetMessageLogPath();
        }

        private void btnTestMessage_Click(object sender, EventArgs e)
        {
            controller.TestMessage();
        }

        #region IDebugSettingsView Members

        public bool LogMessages
        {
            get
            {
                return this.chkLogMessages.Checked;
            }
            set
            {
                this.chkLogMessages.Checked = value;
            }
        }

        public string LogMessagePath
        {
            get
            {
                return this.txtMessageLogPath.Text;
            }
            set
            {
                this.txtMessageLogPath.Text = value;
            }
        }

        public DebugLevel DebugLevel
        {
            get
            {
                return (DebugLevel)this.cbxDebugLoggingLevel.Items[this.cbxDebugLoggingLevel.SelectedIndex];
            }
            set
            {
                // Linear search over the combo items. A match sets the index, which raises
                // SelectedIndexChanged and so also reaches the controller. If no item equals the
                // value, the selection stays unchanged.
                for (int i = 0; i < this.cbxDebugLoggingLevel.Items.Count; ++i)
                {
                    if ((DebugLevel)this.cbxDebugLoggingLevel.Items[i] == value)
                    {
                        this.cbxDebugLoggingLevel.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        public string LoggingPath
        {
            get
            {
                return this.txtDebugLogginPath.Text;
            }
            set
            {
                this.txtDebugLogginPath.Text = value;
            }
        }
        #endregion

        private void btnDelMsg_Click(object sender, EventArgs e)
        {
            // The keep-incompletes box has no handler of its own; its state is read only at the
            // moment Delete is clicked.
            controller.DeleteMessages(this.chkKeepIncompletes.Checked);
        }

        private void btnProcessMessages_Click(object sender, EventArgs e)
        {
            controller.ProcessMessages();
        }

        private void btnReplaceRules_Click(object sender, EventArgs e)
        {
            controller.ReplaceRules();
        }

        private void cbxDebugLoggingLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            controller.DebugLevel = (DebugLevel)this.cbxDebugLoggingLevel.Items[this.cbxDebugLoggingLevel.SelectedIndex];
        }

        private void btnDebugLoggingPath_Click(object sender, EventArgs e)
        {
            controller.SetDebugLoggingPath();
        }

        private void btnCreateNotifications_Click(object sender, EventArgs e)
        {
            controller.CreateNotificaitons();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Both path text boxes are read-only, so those paths can change only through their "..."
        /// buttons, which hand the choice to the controller.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.chkLogMessages = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectLogPath = new System.Windows.Forms.Button();
            this.txtMessageLogPath = new System.Windows.Forms.TextBox();
            this.btnTestMessage = new System.Windows.Forms.Button();
            this.chkKeepIncompletes = new System.Windows.Forms.CheckBox();
            this.btnDelMsg = new System.Windows.Forms.Button();
            this.btnProcessMessages = new System.Windows.Forms.Button();
            this.btnReplaceRules = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpMessages = new System.Windows.Forms.TabPage();
            this.tpLogging = new System.Windows.Forms.TabPage();
            this.txtDebugLogginPath = new System.Windows.Forms.TextBox();
            this.btnDebugLoggingPath = new System.Windows.Forms.Button();
            this.cbxDebugLoggingLevel = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tpMisc = new System.Windows.Forms.TabPage();
            this.btnCreateNotifications = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tpMessages.SuspendLayout();
            this.tpLogging.SuspendLayout();
            this.tpMisc.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(237, 32);
            this.label1.Text = "Debug Settings";
            // 
            // chkLogMessages
            // 
            this.chkLogMessages.Location = new System.Drawing.Point(3, 7);
            this.chkLogMessages.Name = "chkLogMessages";
            this.chkLogMessages.Size = new System.Drawing.Size(100, 20);
            this.chkLogMessages.TabIndex = 1;
            this.chkLogMessages.Text = "Log messages";
            this.chkLogMessages.CheckStateChanged += new System.EventHandler(this.chkLogMessages_CheckStateChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 20);
            this.label2.Text = "Message log folder:";
            // 
            // btnSelectLogPath
            // 
            this.btnSelectLogPath.Location = new System.Drawing.Point(210, 53);
            this.btnSelectLogPath.Name = "btnSelectLogPath";
            this.btnSelectLogPath.Size = new System.Drawing.Size(20, 20);
            this.btnSelectLogPath.TabIndex = 4;
            this.btnSelectLogPath.Text = "...";
            this.btnSelectLogPath.Click += new System.EventHandler(this.btnSelectLogPath_Click);
            // 
            // txtMessageLogPath
            // 
            this.txtMessageLogPath.Location = new System.Drawing.Point(3, 53);
            this.txtMessageLogPath.Name = "txtMessageLogPath";
            this.txtMessageLogPath.ReadOnly = true;
            this.txtMessageLogPath.Size = new System.Drawing.Size(201, 21);
            this.txtMessageLogPath.TabIndex = 5;
            // 
            // btnTestMessage
            // 
            this.btnTestMessage.Location = new System.Drawing.Point(85, 106);
            this.btnTestMessage.Name = "btnTestMessage";
            this.btnTestMessage.Size = new System.Drawing.Size(98, 20);
            this.btnTestMessage.TabIndex = 8;
            this.btnTestMessage.Text = "Test Message";
            this.btnTestMessage.Click += new System.EventHandler(this.btnTestMessage_Click);
            // 
            // chkKeepIncompletes
            // 
            this.chkKeepIncompletes.Location = new System.Drawing.Point(3, 80);
            this.chkKeepIncompletes.Name = "chkKeepIncompletes";
            this.chkKeepIncompletes.Size = new System.Drawing.Size(134, 20);
            this.chkKeepIncompletes.TabIndex = 14;
            this.chkKeepIncompletes.Text = "Keep incompletes";
            // 
            // btnDelMsg
            // 
            this.btnDelMsg.Location = new System.Drawing.Point(7, 106);
            this.btnDelMsg.Name = "btnDelMsg";
            this.btnDelMsg.Size = new System.Drawing.Size(72, 20);
            this.btnDelMsg.TabIndex = 15;
            this.btnDelMsg.Text = "Delete";
            this.btnDelMsg.Click += new System.EventHandler(this.btnDelMsg_Click);
            // 
            // btnProcessMessages
            // 
            this.btnProcessMessages.Location = new System.Drawing.Point(7, 132);
            this.btnProcessMessages.Name = "btnProcessMessages";
            this.btnProcessMessages.Size = new System.Drawing.Size(98, 20);
            this.btnProcessMessages.TabIndex = 19;
            this.btnProcessMessages.Text = "Process Messages";
            this.btnProcessMessages.Click += new System.EventHandler(this.btnProcessMessages_Click);
            // 
            // btnReplaceRules
            // 
            this.btnReplaceRules.Location = new System.Drawing.Point(122, 132);
            this.btnReplaceRules.Name = "btnReplaceRules";
            this.btnReplaceRules.Size = new System.Drawing.Size(98, 20);
            this.btnReplaceRules.TabIndex = 22;
            this.btnReplaceRules.Text = "Replace Rules";
            this.btnReplaceRules.Click += new System.EventHandler(this.btnReplaceRules_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpMessages);
            this.tabControl1.Controls.Add(this.tpLogging);
            this.tabControl1.Controls.Add(this.tpMisc);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.None;
            this.tabControl1.Location = new System.Drawing.Point(0, 35);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(237, 233);
            this.tabControl1.TabIndex = 25;
            // 
            // tpMessages
            // 
            this.tpMessages.Controls.Add(this.btnReplaceRules);
            this.tpMessages.Controls.Add(this.btnProcessMessages);
            this.tpMessages.Controls.Add(this.btnDelMsg);
            this.tpMessages.Controls.Add(this.chkKeepIncompletes);
            this.tpMessages.Controls.Add(this.btnTestMessage);
            this.tpMessages.Controls.Add(this.txtMessageLogPath);
            this.tpMessages.Controls.Add(this.btnSelectLogPath);
            this.tpMessages.Controls.Add(this.label2);
            this.tpMessages.Controls.Add(this.chkLogMessages);
            this.tpMessages.Location = new System.Drawing.Point(0, 0);
            this.tpMessages.Name = "tpMessages";
            this.tpMessages.Size = new System.Drawing.Size(237, 210);
            this.tpMessages.Text = "Messages";
            // 
            // tpLogging
            // 
            this.tpLogging.Controls.Add(this.txtDebugLogginPath);
            this.tpLogging.Controls.Add(this.btnDebugLoggingPath);
            this.tpLogging.Controls.Add(this.cbxDebugLoggingLevel);
            this.tpLogging.Controls.Add(this.label4);
            this.tpLogging.Controls.Add(this.label3);
            this.tpLogging.Location = new System.Drawing.Point(0, 0);
            this.tpLogging.Name = "tpLogging";
            this.tpLogging.Size = new System.Drawing.Size(229, 207);
            this.tpLogging.Text = "Logging";
            // 
            // txtDebugLogginPath
            // 
            this.txtDebugLogginPath.Location = new System.Drawing.Point(7, 75);
            this.txtDebugLogginPath.Name = "txtDebugLogginPath";
            this.txtDebugLogginPath.ReadOnly = true;
            this.txtDebugLogginPath.Size = new System.Drawing.Size(197, 21);
            this.txtDebugLogginPath.TabIndex = 4;
            // 
            // btnDebugLoggingPath
            // 
            this.btnDebugLoggingPath.Location = new System.Drawing.Point(210, 75);
            this.btnDebugLoggingPath.Name = "btnDebugLoggingPath";
            this.btnDebugLoggingPath.Size = new System.Drawing.Size(20, 20);
            this.btnDebugLoggingPath.TabIndex = 3;
            this.btnDebugLoggingPath.Text = "...";
            this.btnDebugLoggingPath.Click += new System.EventHandler(this.btnDebugLoggingPath_Click);
            // 
            // cbxDebugLoggingLevel
            // 
            this.cbxDebugLoggingLevel.Location = new System.Drawing.Point(7, 27);
            this.cbxDebugLoggingLevel.Name = "cbxDebugLoggingLevel";
            this.cbxDebugLoggingLevel.Size = new System.Drawing.Size(100, 22);
            this.cbxDebugLoggingLevel.TabIndex = 2;
            this.cbxDebugLoggingLevel.SelectedIndexChanged += new System.EventHandler(this.cbxDebugLoggingLevel_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.Text = "Debug level:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Logging folder:";
            // 
            // tpMisc
            // 
            this.tpMisc.Controls.Add(this.btnCreateNotifications);
            this.tpMisc.Location = new System.Drawing.Point(0, 0);
            this.tpMisc.Name = "tpMisc";
            this.tpMisc.Size = new System.Drawing.Size(237, 210);
            this.tpMisc.Text = "Misc";
            // 
            // btnCreateNotifications
            // 
            this.btnCreateNotifications.Location = new System.Drawing.Point(7, 7);
            this.btnCreateNotifications.Name = "btnCreateNotifications";
            this.btnCreateNotifications.Size = new System.Drawing.Size(123, 20);
            this.btnCreateNotifications.TabIndex = 0;
            this.btnCreateNotifications.Text = "Create Notifications";
            this.btnCreateNotifications.Click += new System.EventHandler(this.btnCreateNotifications_Click);
            // 
            // DebugSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 7F);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "DebugSettingsForm";
            this.Text = "Debug Settings";
            this.tabControl1.ResumeLayout(false);
            this.tpMessages.ResumeLayout(false);
            this.tpLogging.ResumeLayout(false);
            this.tpMisc.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
