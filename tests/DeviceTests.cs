/*
 * Exercises the InTheHand wrappers against the file-based store and checks a few shared helpers.
 * Account, contact, SMS and task calls are checked against the store's files. Three delivered
 * files are read back through the engine's NewMail event as an e-mail, an SMS and an MMS. A
 * registry key tree is copied, and rule and list objects are serialized through strings and files
 * twice. Licence checking runs against a local activation server, whose console output shows
 * whether a request arrived.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using Quadarix.MailNotification;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Engine;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.RuleItems.Actions;
using Quadarix.MailNotification.RuleItems.Conditions;
using Quadarix.MailNotification.Wrappers.InTheHand;
using Quadarix.Shared.Registry.CF;
using Quadarix.Shared.XML.CF;
using Xunit;

namespace MailNotification.Tests
{
    public class DeviceTests : TestBase
    {
        [Fact]
        public void FactoryGivesTheStoresAccountsAndContactsSendsSmsAndSavesTasks()
        {
            IFactory factory = new InTheHandFactory();
            // The expected order puts the two e-mail accounts first and then SMS, with no MMS
            // entry.
            Assert.Equal(new string[] { "Work", "Home", "SMS" }, factory.GetAccounts().ConvertAll(delegate(IAccount account) { return account.DisplayName; }));
            IContact anna = factory.GetContacts()[0];
            Assert.Equal(new string[] { "Smith, Anna", "anna@example.com", "+15550101" }, new string[] { anna.FileAs, anna.Email1Address, anna.MobileTelephoneNumber });
            ISMSMessage sms = factory.GetSMSMessage();
            IRecipient recipient = factory.GetRecipient();
            recipient.Address = "+15550102";
            sms.To.Add(recipient);
            sms.Body = "Running late";
            sms.Send();
            // Send saves into Outbox, and Assert.Single needs that folder to hold nothing but this
            // message.
            string sent = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(Store, "Outbox"))));
            Assert.Contains("<Body>Running late</Body>", sent);
            Assert.Contains("<Address>+15550102</Address>", sent);
            // Saving the task must rewrite Tasks.xml at once, with Category stored as the
            // Categories element.
            ITask task = factory.GetTask();
            task.Subject = "Call Anna";
            task.Category = "Calls";
            task.Save();
            string tasks = File.ReadAllText(Path.Combine(Store, "Tasks.xml"));
            Assert.Contains("<Subject>Call Anna</Subject>", tasks);
            Assert.Contains("<Categories>Calls</Categories>", tasks);
        }

        [Fact]
        public void NewMailIsWrappedAsEmailSmsOrMms()
        {
            List<IMailMessage> messages = new List<IMailMessage>();
            IEngine engine = new InTheHandFactory().GetEngine();
            // List.Add converts straight to the event's handler, collecting each wrapped message
            // in arrival order.
            engine.NewMail += messages.Add;
            engine.Start();
            try
            {
                Deliver("1.xml", "Lunch?", "At noon");
                // The root element of this raw XML names the message type the session loads it as.
                DeliverXml("2.xml", "<SmsMessage><From><Address>+15550101</Address></From><Body>Call me</Body></SmsMessage>");
                DeliverXml("3.xml", "<MmsMessage><From><Address>+15550101</Address></From><Subject>Photo</Subject><Body>Look</Body></MmsMessage>");
                // The session polls the Inbox, so the test pumps until all three messages have
                // arrived.
                Pump(delegate { return messages.Count == 3; });
            }
            finally
            {
                engine.Stop();
            }
            IMailMessage email = messages[0], sms = messages[1], mms = messages[2];
            // MessageId 1 is the item number the session gives the first file it loads.
            Assert.Equal(new string[] { "1", "Lunch?", "At noon", "anna@example.com", "Anna Smith", "me@example.com", "Work", "Inbox", "High" },
                new string[] { email.MessageId, email.Subject, email.Body, email.From.Address, email.From.Name, email.To[0].Address, email.AccountName, email.FolderName, email.Importance.ToString() });
            // For an SMS, the text is expected in Subject with an empty Body, and Importance is
            // Normal.
            Assert.Equal(new string[] { "Call me", "", "+15550101", "SMS", "Inbox", "Normal" }, new string[] { sms.Subject, sms.Body, sms.From.Address, sms.AccountName, sms.FolderName, sms.Importance.ToString() });
            Assert.Equal(new string[] { "Photo", "Look", "MMS" }, new string[] { mms.Subject, mms.Body, mms.AccountName });
            // Deleting through the wrapper removes the message's file from Inbox.
            email.Delete();
            Assert.False(File.Exists(Path.Combine(Path.Combine(Store, "Inbox"), "1.xml")));
        }

        [Fact]
        public void RegistryKeyIsCopied()
        {
            using (RegistryKey source = Registry.CurrentUser.CreateSubKey(@"Software\Quadarix\Source"))
            using (RegistryKey sub = source.CreateSubKey("Sub"))
            using (RegistryKey copy = Registry.CurrentUser.CreateSubKey(@"Software\Quadarix\Copy"))
            {
                // An empty name sets the key's default value; a DWORD value and a string in a
                // subkey complete the tree.
                source.SetValue("", "default");
                source.SetValue("Count", 3, RegistryValueKind.DWord);
                sub.SetValue("Name", "Anna");
                // The copy is expected to include subkeys and to keep each value's kind.
                RegistryUtils.CopyRegistry(source, copy);
                Assert.Equal("Anna", copy.OpenSubKey("Sub").GetValue("Name"));
                Assert.Equal(RegistryValueKind.DWord, copy.GetValueKind("Count"));
            }
        }

        [Fact]
        public void ObjectsRoundTripThroughXmlStringsAndFiles()
        {
            // These extra types let the serializer handle the rule's condition and action.
            System.Type[] types = { typeof(SubjectContainsWord), typeof(DisplayNotificationAction) };
            Rule rule = SubjectRule("Lunch", "lunch", "tea");
            string file = Path.Combine(Store, "Rule.xml");
            int[] loaded = new int[2];
            for (int pass = 0; pass < 2; pass++)
            {
                // The rule goes to a string, back to an object and then to a file; the file is
                // read back and rendered as text.
                XMLUtils.SerializeXMLToFile(file, XMLUtils.DeserializeXmlFromString(XMLUtils.SerializeXMLToString(rule, types), typeof(Rule), types), types);
                // The expected text is written with CRLF and converted to the platform's newline.
                Assert.Equal("with lunch or tea in the subject\r\ndisplay a notification\r\n".Replace("\r\n", System.Environment.NewLine),
                    MailNotificationUtils.GetRuleText((Rule)XMLUtils.DeserializeXmlFromFile(file, typeof(Rule), types)));
                // A plain List<string> goes through a file and a string without any extra types.
                XMLUtils.SerializeXMLToFile(file, new List<string> { "a", "b" });
                Assert.Equal(new List<string> { "a", "b" }, XMLUtils.DeserializeXmlFromString(XMLUtils.SerializeXMLToString(XMLUtils.DeserializeXmlFromFile(file, typeof(List<string>))), typeof(List<string>)));
                loaded[pass] = System.AppDomain.CurrentDomain.GetAssemblies().Length;
            }
            // Serializing the same types again loads no new serializer assembly.
            Assert.Equal(loaded[0], loaded[1]);
        }

        [Fact]
        public void LicenceIsAskedOfTheActivationServiceOnlyWithAStoredActivationAndIsRefused()
        {
            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for the licence server.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Console output is captured because the server reports through it; the original
            // writer is restored in finally.
            StringWriter console = new StringWriter();
            System.IO.TextWriter output = System.Console.Out;
            System.Console.SetOut(console);
            try
            {
                Thread server = new Thread(delegate() { LicenceServer.Program.Serve(port); });
                // As a background thread, the server does not keep the test process alive.
                server.IsBackground = true;
                server.Start();
                // Waits for the server's start-up line before any licence check is made.
                Pump(delegate { return console.ToString().Contains("refuses every activation"); });
                SetSetting("ActivationUrl", "http://127.0.0.1:" + port + "/");
                SetSetting("EmailAddress", "anna@example.com");
                // With an address but no activation code, the licence is invalid and no request
                // reaches the server.
                Assert.False(Settings.ValidLicense());
                Assert.DoesNotContain("Refused", console.ToString());
                SetSetting("ActivationCode", "1234-5678");
                // With an activation code stored, a request is made, and the server's refusal
                // appears in the captured output.
                Assert.False(Settings.ValidLicense());
                Assert.Contains("Refused: \"http://apps.quadarix.example/activation/ActivateProduct\"", console.ToString());
            }
            finally
            {
                System.Console.SetOut(output);
            }
        }
    }
}
