/*
 * Drives the debug settings form through its controls and checks the results through Settings, the
 * view interface, the log folder and the notifications raised. One test checks that the form shows
 * stored values, and that changes made through it and through a folder dialog are there when it is
 * opened again. One test logs a delivered message, then deletes, keeps and replays logged files.
 * One test swaps rule files, sends test messages and checks logging against the chosen debug
 * level.
 */
using System.IO;
using System.Windows.Forms;
using Quadarix.MailNotification;
using Quadarix.Windows.Forms.CF;
using Xunit;

namespace MailNotification.Tests
{
    public class DebugSettingsTests : TestBase
    {
        /// <summary>
        /// The log folder lies inside the test store, so logged messages, the program log and moved
        /// rule files all stay within it.
        /// </summary>
        private static readonly string LogFolder = Path.Combine(Store, "Log");

        [Fact]
        public void SettingsAreShownAndKept()
        {
            Settings.LogMessagePath = LogFolder;
            Settings.DebugLevel = DebugLevel.Warnings;
            using (Form form = FormManager.GetForm(typeof(DebugSettingsForm)))
            {
                IDebugSettingsView view = (IDebugSettingsView)form;
                Assert.Equal(LogFolder, view.LogMessagePath);
                Assert.Equal(DebugLevel.Warnings, view.DebugLevel);
                Assert.False(view.LogMessages);
                form.Show();
                Find<CheckBox>(form, "chkLogMessages").CheckState = CheckState.Checked;
                // The reopened form expects this index to have been kept as DebugLevel.Trace.
                Find<ComboBox>(form, "cbxDebugLoggingLevel").SelectedIndex = 3;
                // Answers the folder dialog by selecting the first child of the first tree root
                // and accepting it; the reopened form expects that choice to be the Personal
                // folder.
                Answer<Form>(delegate(Form dialog)
                {
                    foreach (Control control in dialog.Controls)
                    {
                        if (control is TreeView)
                        {
                            ((TreeView)control).SelectedNode = ((TreeView)control).Nodes[0].Nodes[0];
                        }
                    }
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                Run(delegate { Click(form, "btnSelectLogPath"); });
            }
            // A new form is taken after the first is disposed, so the values it shows must have
            // been stored, not merely held by the first form.
            using (Form form = FormManager.GetForm(typeof(DebugSettingsForm)))
            {
                IDebugSettingsView view = (IDebugSettingsView)form;
                Assert.True(view.LogMessages);
                Assert.Equal(DebugLevel.Trace, view.DebugLevel);
                Assert.Equal(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), view.LogMessagePath);
            }
        }

        [Fact]
        public void NewMessagesAreLoggedThenReplayedAndDeleted()
        {
            Settings.LogMessages = true;
            Settings.LogMessagePath = LogFolder;
            SaveRules(SubjectRule("Lunch", "lunch"));
            RulesEngine.Start();
            Form form = FormManager.GetForm(typeof(DebugSettingsForm));
            form.Show();
            try
            {
                Deliver("1.xml", "Lunch?", "");
                // Delivery is noticed by polling, so the test pumps until exactly one notification
                // exists before it clicks it.
                Pump(delegate { return Notifications().Count == 1; });
                Click(Notifications()[0], "btnLeftKey");
                // Answering the notification leaves exactly one logged file, and that file is
                // marked complete.
                string logged = Assert.Single(Directory.GetFiles(LogFolder));
                Assert.True(LoggedMessage.Load(logged).Complete);
                string incomplete = Path.Combine(LogFolder, "Message0.xml");
                // A copy with Complete set to false gives one incomplete and one complete file for
                // the delete button to tell apart.
                File.WriteAllText(incomplete, File.ReadAllText(logged).Replace("<Complete>true", "<Complete>false"));
                Find<CheckBox>(form, "chkKeepIncompletes").Checked = true;
                // With keep incompletes ticked, delete removes only the complete log.
                Click(form, "btnDelMsg");
                Assert.Equal(new string[] { incomplete }, Directory.GetFiles(LogFolder));
                // Replaying the kept file raises the notification again and marks the file
                // complete.
                Click(form, "btnProcessMessages");
                Assert.Contains("Lunch?", Find<Label>(Assert.Single(Notifications()), "lblText").Text);
                Assert.True(LoggedMessage.Load(incomplete).Complete);
                Find<CheckBox>(form, "chkKeepIncompletes").Checked = false;
                // Once unticked, delete clears the folder, because the replayed file is now
                // complete as well.
                Click(form, "btnDelMsg");
                Assert.Empty(Directory.GetFiles(LogFolder));
            }
            finally
            {
                form.Dispose();
                // Stopping in finally means a failed assertion still leaves no engine running.
                RulesEngine.Stop();
            }
        }

        [Fact]
        public void TestMessageRunsTheRulesThatReplaceRulesPutsInPlaceAndTheDebugLevelTakesEffect()
        {
            // Message logs and the program log share one folder, so the Rules.xml moved there
            // later sits beside MailNotification.log.
            Settings.LogMessagePath = Settings.LoggingPath = LogFolder;
            Settings.DebugLevel = DebugLevel.Trace;
            SaveRules(SubjectRule("Tests", "test"));
            // The folder must exist before the rules file can be moved into it.
            Directory.CreateDirectory(LogFolder);
            // The Tests rules are parked in the store root, and the Lunch rules saved next take
            // over the live rules file.
            File.Move(Settings.RulesFileName, Path.Combine(Store, "Rules.xml"));
            SaveRules(SubjectRule("Lunch", "lunch"));
            RulesEngine.Start();
            Form form = FormManager.GetForm(typeof(DebugSettingsForm));
            form.Show();
            try
            {
                string log = Path.Combine(LogFolder, "MailNotification.log");
                // While the log folder holds no Rules.xml, replacing the rules leaves nothing that
                // matches the test message.
                Click(form, "btnReplaceRules");
                Click(form, "btnTestMessage");
                Assert.Empty(Notifications());
                // With Rules.xml now in the log folder, the next replace loads the Tests rules.
                File.Move(Path.Combine(Store, "Rules.xml"), Path.Combine(LogFolder, "Rules.xml"));
                Click(form, "btnReplaceRules");
                Click(form, "btnTestMessage");
                Assert.Single(Notifications());
                // At trace level the log names the rule that matched and omits the one that did
                // not.
                Assert.Contains("Rule Tests matched", File.ReadAllText(log));
                Assert.DoesNotContain("Rule Lunch matched", File.ReadAllText(log));
                File.Delete(log);
                // With level index 0 chosen, a test message writes no log file at all.
                Find<ComboBox>(form, "cbxDebugLoggingLevel").SelectedIndex = 0;
                Click(form, "btnTestMessage");
                Assert.False(File.Exists(log));
                // The third tab holds the button that raises five notifications, shown as one
                // notification whose right key reads Next (5/5).
                Find<TabControl>(form, "tabControl1").SelectedIndex = 2;
                Click(form, "btnCreateNotifications");
                Assert.Equal("Next (5/5)", Find<Button>(Assert.Single(Notifications()), "btnRightKey").Text);
            }
            finally
            {
                form.Dispose();
                RulesEngine.Stop();
            }
        }
    }
}
