/*
 * Shared fixture for the tests. The constructor of each test wipes and refills the store folder
 * named by POCKETOUTLOOK_STORE, deletes the program's registry tree and rules folder, and installs
 * an InTheHandFactory. Steps queued by Answer are matched on Idle to the newest visible form of
 * their type. A failure in any step is kept, clears the queue and closes every form, so that Run
 * can report it. All this state is static, which is why tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Quadarix.MailNotification;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Interfaces.Rules;
using Action = System.Action;
using Rule = Quadarix.MailNotification.Interfaces.Rules.Rule;
using Quadarix.MailNotification.RuleItems.Actions;
using Quadarix.MailNotification.RuleItems.Conditions;
using Quadarix.MailNotification.Wrappers.InTheHand;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MailNotification.Tests
{
    /// <summary>
    /// Each test starts with a store of two accounts and two contacts, no settings and no rules. A modal form is
    /// answered by the steps given to Answer, run in order from Application.Idle when a form of their type shows.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected static readonly string Store = Environment.GetEnvironmentVariable("POCKETOUTLOOK_STORE");
        /// <summary>
        /// Pairs of the form type a step answers and the step itself, taken from the front.
        /// </summary>
        private static Queue<KeyValuePair<Type, Action<Form>>> steps = new Queue<KeyValuePair<Type, Action<Form>>>();
        /// <summary>
        /// The first exception from a step or the UI thread; later ones are dropped.
        /// </summary>
        private static Exception failure;

        static TestBase()
        {
            Application.Idle += OnIdle;
            // Exceptions on the UI thread are handled here, so they end the test as failures.
            Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { Fail(e.Exception); };
        }

        protected TestBase()
        {
            if (Directory.Exists(Store))
            {
                Directory.Delete(Store, true);
            }
            Directory.CreateDirectory(Path.Combine(Store, "Inbox"));
            File.WriteAllText(Path.Combine(Store, "Accounts.xml"), "<ArrayOfString><string>Work</string><string>Home</string></ArrayOfString>");
            File.WriteAllText(Path.Combine(Store, "Contacts.xml"), "<ArrayOfContact><Contact><FileAs>Smith, Anna</FileAs><Email1Address>anna@example.com</Email1Address>" +
                "<MobileTelephoneNumber>+15550101</MobileTelephoneNumber></Contact><Contact><FileAs>O'Brien, Bob</FileAs><Email1Address>bob@example.com</Email1Address></Contact></ArrayOfContact>");
            // The false argument means no error is raised when the key does not exist yet.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Quadarix", false);
            // Removing the rules file's folder means each test starts with no saved rules.
            string applicationFolder = Path.GetDirectoryName(Settings.RulesFileName);
            if (Directory.Exists(applicationFolder))
            {
                Directory.Delete(applicationFolder, true);
            }
            RulesEngine.factory = new InTheHandFactory();
            steps.Clear();
            failure = null;
        }

        public void Dispose()
        {
            // Each left-key press is expected to dismiss one notification. The loop runs until no
            // notification form remains, so none carries into the next test.
            while (Notifications().Count != 0)
            {
                Click(Notifications()[0], "btnLeftKey");
            }
        }

        private static void OnIdle(object sender, EventArgs e)
        {
            if (failure != null)
            {
                // Closes any forms opened after the failure, such as a dialog raised by a step's
                // click.
                Fail(failure);
            }
            if (steps.Count == 0)
            {
                return;
            }
            // Scans from the newest open form, so a nested dialog is answered before the form
            // beneath it.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form form = Application.OpenForms[i];
                if (form.Visible && steps.Peek().Key.IsInstanceOfType(form))
                {
                    try
                    {
                        // The step is dequeued before it runs, so a dialog it opens modally gets
                        // the following step while this one is still running.
                        steps.Dequeue().Value(form);
                    }
                    catch (Exception ex)
                    {
                        Fail(ex);
                    }
                    // At most one step runs per Idle event.
                    return;
                }
            }
        }

        private static void Fail(Exception ex)
        {
            failure = failure ?? ex;
            steps.Clear();
            // Closing every form ends any modal loop so control returns to Run. A copied list is
            // used because closing changes Application.OpenForms.
            foreach (Form form in OpenForms())
            {
                form.Close();
            }
        }

        protected static void Answer<T>(Action<T> step) where T : Form
        {
            steps.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), delegate(Form form) { step((T)form); }));
        }

        /// <summary>Runs the action, which shows the forms that the steps answer, and fails with the first step that failed.</summary>
        protected static void Run(Action action)
        {
            action();
            if (failure != null)
            {
                // The step's exception is kept as the inner exception.
                throw new Exception("A step failed", failure);
            }
            // A step left in the queue means an expected form never showed.
            Assert.Empty(steps);
        }

        protected static void Pump(Func<bool> until)
        {
            // Waits at most ten seconds, pumping messages every 20 ms so that pending UI work runs
            // meanwhile.
            DateTime deadline = DateTime.Now.AddSeconds(10);
            while (!until())
            {
                Assert.True(DateTime.Now < deadline, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        protected static T Find<T>(Control control, string name) where T : Control
        {
            // Searches nested controls and takes the first match; a missing name throws.
            return (T)control.Controls.Find(name, true)[0];
        }

        protected static void Click(Control form, string buttonName)
        {
            Find<Button>(form, buttonName).PerformClick();
        }

        protected static MenuItem FindMenuItem(Form form, string text)
        {
            // Looks only at top-level menus and their direct items, and returns null if no item
            // has that text.
            foreach (MenuItem menu in form.Menu.MenuItems)
            {
                foreach (MenuItem item in menu.MenuItems)
                {
                    if (item.Text == text)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>Edits the item with the editor that its EditorAttribute names, as the rule wizard does.</summary>
        protected static void Edit(BaseRuleItem item)
        {
            // The item's type must carry an EditorAttribute whose type is a RuleEditor with a
            // parameterless constructor.
            EditorAttribute attribute = (EditorAttribute)item.GetType().GetCustomAttributes(typeof(EditorAttribute), true)[0];
            RuleEditor editor = (RuleEditor)Activator.CreateInstance(attribute.Type);
            editor.Parameters = attribute.Parameters;
            editor.RuleItem = item;
            editor.Execute(RulesEngine.factory);
        }

        protected static void SetSetting(string name, string value)
        {
            // This is inside the key tree that the constructor deletes, so a setting lasts for one
            // test only.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Quadarix\MailNotification"))
            {
                key.SetValue(name, value);
            }
        }

        protected static void SaveRules(params Rule[] rules)
        {
            RulesManager rulesManager = new RulesManager();
            rulesManager.Rules = new List<Rule>(rules);
            rulesManager.SaveRules();
        }

        protected static Rule SubjectRule(string name, params string[] words)
        {
            SubjectContainsWord condition = new SubjectContainsWord();
            condition.Words = new List<string>(words);
            Rule rule = new Rule();
            rule.Name = name;
            rule.Conditions.Add(condition);
            rule.Actions.Add(new DisplayNotificationAction());
            return rule;
        }

        /// <summary>Drops an e-mail from Anna into the store's Inbox.</summary>
        protected static void Deliver(string fileName, string subject, string body)
        {
            // The subject and body are inserted without escaping, so they must not contain XML
            // markup characters.
            DeliverXml(fileName, "<EmailMessage><From><Address>anna@example.com</Address><Name>Anna Smith</Name></From>" +
                "<To><Recipient><Address>me@example.com</Address></Recipient></To><Subject>" + subject + "</Subject><BodyText>" + body +
                "</BodyText><Account><Name>Work</Name></Account><Importance>High</Importance></EmailMessage>");
        }

        /// <summary>Drops a message into the store's Inbox, written whole before it lands.</summary>
        protected static void DeliverXml(string fileName, string xml)
        {
            // The file is written outside Inbox and then moved in. File.Move fails if that name
            // already exists in Inbox, so file names must be unique within a test.
            string temporary = Path.Combine(Store, fileName);
            File.WriteAllText(temporary, xml);
            File.Move(temporary, Path.Combine(Path.Combine(Store, "Inbox"), fileName));
        }

        internal static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                forms.Add(form);
            }
            return forms;
        }

        internal static List<Form> Notifications()
        {
            return OpenForms().FindAll(delegate(Form form) { return form is NotificationForm; });
        }
    }
}
