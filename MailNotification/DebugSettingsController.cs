using System;
using System.IO;
using System.Windows.Forms;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.RuleItems.Actions;

namespace Quadarix.MailNotification
{
    /// <summary>
    /// Keeps the debug settings and logs, replays and tests messages
    /// </summary>
    internal class DebugSettingsController
    {
        private IDebugSettingsView view;

        internal DebugSettingsController(IDebugSettingsView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Pushing values into the view fires its change handlers, which write the same values
        /// straight back to Settings.
        /// </summary>
        internal void LoadSettings()
        {
            this.view.LogMessages = Settings.LogMessages;
            this.view.LogMessagePath = Settings.LogMessagePath;
            this.view.DebugLevel = Settings.DebugLevel;
            this.view.LoggingPath = Settings.LoggingPath;
        }

        internal bool LogMessages
        {
            set { Settings.LogMessages = value; }
        }

        internal DebugLevel DebugLevel
        {
            set { Settings.DebugLevel = value; }
        }

        internal void SetMessageLogPath()
        {
            string path = SelectFolder(Settings.LogMessagePath);
            // Null means the dialog was cancelled, so the stored path and the view keep their old
            // value.
            if (path != null)
            {
                Settings.LogMessagePath = path;
                this.view.LogMessagePath = path;
            }
        }

        internal void SetDebugLoggingPath()
        {
            string path = SelectFolder(Settings.LoggingPath);
            if (path != null)
            {
                Settings.LoggingPath = path;
                this.view.LoggingPath = path;
            }
        }

        private static string SelectFolder(string selectedPath)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = selectedPath;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }

        internal void TestMessage()
        {
            RulesEngine.ProcessMessage(CreateTestMessage("Test Message", "A test message from the Debug Settings screen."));
        }

        /// <summary>
        /// Deletes the logged messages; with keepIncompletes, those whose rules did not all run are kept
        /// </summary>
        internal void DeleteMessages(bool keepIncompletes)
        {
            foreach (string fileName in GetLoggedMessageFiles())
            {
                // Without keepIncompletes every file is deleted and none is loaded. With it, each
                // file is loaded only to read Complete.
                if (!keepIncompletes || LoggedMessage.Load(fileName).Complete)
                {
                    File.Delete(fileName);
                }
            }
        }

        internal void ProcessMessages()
        {
            // Messages are replayed in file-name order, as sorted by GetLoggedMessageFiles.
            foreach (string fileName in GetLoggedMessageFiles())
            {
                RulesEngine.ProcessMessage(LoggedMessage.Load(fileName));
            }
        }

        /// <summary>
        /// Puts the Rules.xml of the message log folder, if there is one, in place of the rules, and has the engine use them
        /// </summary>
        internal void ReplaceRules()
        {
            string fileName = Path.Combine(Settings.LogMessagePath, "Rules.xml");
            if (File.Exists(fileName))
            {
                // Overwrites the current rules file, then LoadRules makes the engine pick up the
                // copy. The rules screen reloads the file when this screen closes.
                File.Copy(fileName, Settings.RulesFileName, true);
                RulesEngine.LoadRules();
            }
        }

        internal void CreateNotificaitons()
        {
            DisplayNotificationAction action = new DisplayNotificationAction();
            for (int i = 1; i <= 3; i++)
            {
                action.Execute(CreateTestMessage("Test notification " + i, "Notification " + i + " of 3."), RulesEngine.factory);
            }
        }

        /// <summary>
        /// Every test message carries the same fixed sender, account and folder, and only subject
        /// and body differ.
        /// </summary>
        private static LoggedMessage CreateTestMessage(string subject, string body)
        {
            LoggedMessage message = new LoggedMessage();
            message.MessageId = "Test";
            message.FromAddress = "test@mailnotification";
            message.FromName = "MailNotification";
            message.Subject = subject;
            message.Body = body;
            message.AccountName = "Test";
            message.FolderName = "Inbox";
            message.Importance = Importance.Normal;
            return message;
        }

        private static string[] GetLoggedMessageFiles()
        {
            // A missing folder yields no files, so Delete and Process Messages do nothing instead
            // of failing in Directory.GetFiles.
            if (!Directory.Exists(Settings.LogMessagePath))
            {
                return new string[0];
            }
            string[] fileNames = Directory.GetFiles(Settings.LogMessagePath, "Message*.xml");
            // Directory.GetFiles returns files in no set order, so sorting makes deletion and
            // replay follow file names.
            Array.Sort(fileNames);
            return fileNames;
        }
    }
}
