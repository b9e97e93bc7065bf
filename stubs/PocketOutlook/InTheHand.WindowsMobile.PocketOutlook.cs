// Stand-in for the device's InTheHand.WindowsMobile.PocketOutlook and InTheHand.WindowsMobile.Forms:
// a message is a file in the store's Inbox/ (see Store.cs), written as <EmailMessage>, <SmsMessage> or <MmsMessage>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using PocketOutlook;

namespace InTheHand.WindowsMobile.PocketOutlook
{
    /// <summary>
    /// Imitates a message session over the store's Inbox folder. A Windows Forms timer polls that
    /// folder every 250 ms, and each file not seen before is loaded as the Message subtype named by
    /// its root element. The message is numbered from 1 in arrival order, kept for GetItemByItemId
    /// and passed to NewMail. Files already present when the session starts are never reported. A
    /// file that fails to load is retried on the next tick. E-mail accounts come from Accounts.xml,
    /// while the SMS and MMS accounts are fixed.
    /// </summary>
    public delegate void NewMailEventHandler(object sender, NewMailEventArgs e);

    public class NewMailEventArgs : EventArgs
    {
        public NewMailEventArgs(Message message)
        {
            this.Message = message;
        }

        public Message Message { get; private set; }
    }

    public class OutlookSession : IDisposable
    {
        private List<string> seenFiles;
        private Dictionary<int, Message> messages = new Dictionary<int, Message>();
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        /// <summary>Raised, on the thread that made the session, for each file that appears in Inbox/.</summary>
        public event NewMailEventHandler NewMail;

        public OutlookSession()
        {
            this.seenFiles = new List<string>(Directory.GetFiles(Store.Folder("Inbox")));
            this.timer.Interval = 250;
            this.timer.Tick += this.CheckInbox;
            this.timer.Enabled = true;
        }

        private void CheckInbox(object sender, EventArgs e)
        {
            this.timer.Enabled = false;
            try
            {
                string[] files = Directory.GetFiles(Store.Folder("Inbox"));
                Array.Sort(files);
                foreach (string file in files)
                {
                    if (this.seenFiles.Contains(file))
                    {
                        continue;
                    }
                    Message message;
                    try
                    {
                        message = Message.Load(file, new ItemId(this.messages.Count + 1));
                    }
                    catch (Exception)
                    {
                        continue; // not written completely yet: read it on the next tick
                    }
                    this.seenFiles.Add(file);
                    this.messages.Add((int)message.ItemId.Value, message);
                    if (this.NewMail != null)
                    {
                        this.NewMail(this, new NewMailEventArgs(message));
                    }
                }
            }
            finally
            {
                this.timer.Enabled = this.seenFiles != null; // stays off once a handler disposed the session
            }
        }

        public object GetItemByItemId(ItemId itemId)
        {
            Message message;
            this.messages.TryGetValue((int)itemId.Value, out message);
            return message;
        }

        public List<EmailAccount> EmailAccounts
        {
            get
            {
                List<EmailAccount> accounts = new List<EmailAccount>();
                foreach (string name in Store.Load<string>("Accounts.xml"))
                {
                    accounts.Add(new EmailAccount { Name = name });
                }
                return accounts;
            }
        }

        public Account SmsAccount
        {
            get { return new Account { Name = "SMS" }; }
        }

        public Account MmsAccount
        {
            get { return new Account { Name = "MMS" }; }
        }

        public void Dispose()
        {
            this.seenFiles = null;
            this.timer.Dispose();
        }
    }

    public class ItemId
    {
        public ItemId(int value)
        {
            this.Value = value;
        }

        public object Value { get; private set; }

        public override string ToString()
        {
            return this.Value.ToString();
        }
    }

    public class Account
    {
        public string Name { get; set; }
    }

    public class EmailAccount : Account
    {
        public EmailAccount()
        {
            this.Folders = new List<EmailMessageFolder> { new EmailMessageFolder { Name = "Inbox" } };
        }

        [XmlIgnore]
        public List<EmailMessageFolder> Folders { get; private set; }
    }

    public class EmailMessageFolder
    {
        public EmailMessageFolder()
        {
            this.ItemId = new ItemId(-1);
            this.Folders = new List<EmailMessageFolder>();
        }

        public string Name { get; set; }

        [XmlIgnore]
        public ItemId ItemId { get; private set; }

        [XmlIgnore]
        public List<EmailMessageFolder> Folders { get; private set; }
    }

    public class Recipient
    {
        public string Address { get; set; }
        public string Name { get; set; }
    }

    public class RecipientCollection : List<Recipient>
    {
    }

    public enum Importance
    {
        Normal,
        Low,
        High
    }

    public class Message
    {
        private string fileName;

        public Message()
        {
            this.To = new RecipientCollection();
            this.ParentFolder = new EmailMessageFolder { Name = "Inbox" };
        }

        [XmlIgnore]
        public ItemId ItemId { get; private set; }

        public Recipient From { get; set; }
        public RecipientCollection To { get; set; }
        public EmailMessageFolder ParentFolder { get; set; }

        internal static Message Load(string fileName, ItemId itemId)
        {
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                reader.MoveToContent();
                Type type = typeof(Message).Assembly.GetType(typeof(Message).Namespace + "." + reader.LocalName, true);
                Message message = (Message)new XmlSerializer(type).Deserialize(reader);
                message.fileName = fileName;
                message.ItemId = itemId;
                return message;
            }
        }

        /// <summary>Deletes the message's file from the store.</summary>
        public void Delete()
        {
            File.Delete(this.fileName);
        }
    }

    public class EmailMessage : Message
    {
        public string Subject { get; set; }
        public string BodyText { get; set; }
        public EmailAccount Account { get; set; }
        public Importance Importance { get; set; }
    }

    public class SmsMessage : Message
    {
        public string Body { get; set; }
    }

    public class MmsMessage : Message
    {
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}

namespace InTheHand.WindowsMobile.Forms
{
    /// <summary>The device's vibration: here it says so on the console.</summary>
    public static class Vibrate
    {
        public static void Play()
        {
            Console.WriteLine("Vibrate: play");
        }

        public static void Stop()
        {
            Console.WriteLine("Vibrate: stop");
        }
    }
}
