/*
 * A plain, XML-serializable copy of a mail message. The internal constructor flattens an
 * IMailMessage into strings, splitting the sender into address and name and keeping recipients as
 * addresses only. Public get/set properties let XMLUtils write and read it. Save creates the
 * folder, records the file name and serializes; Load deserializes and then records the file name,
 * which never goes into the XML. Seen as an IMailMessage, To and From rebuild recipients through
 * RulesEngine.factory and Delete removes the file, so a logged message can go through the rules
 * like a live one.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.Shared.XML.CF;

namespace Quadarix.MailNotification
{
    /// <summary>
    /// A processed message as it is logged in the message log folder, and replayed from there
    /// </summary>
    public class LoggedMessage : IMailMessage
    {
        private string messageId;
        private string fromAddress;
        private string fromName;
        private List<string> toAddresses = new List<string>();
        private string body;
        private string subject;
        private string accountName;
        private string folderName;
        private Importance importance;
        private bool complete;
        /// <summary>
        /// Path of the file this message was saved to or loaded from; it is null for a message that
        /// was only constructed.
        /// </summary>
        private string fileName;

        /// <summary>
        /// XML deserialization creates the object through this public parameterless constructor
        /// before setting its properties.
        /// </summary>
        public LoggedMessage()
        {
        }

        internal LoggedMessage(IMailMessage message)
        {
            this.messageId = message.MessageId;
            this.fromAddress = message.From.Address;
            this.fromName = message.From.Name;
            // Recipient names are not kept, so replayed recipients have a null Name.
            foreach (IRecipient recipient in message.To)
            {
                this.toAddresses.Add(recipient.Address);
            }
            this.body = message.Body;
            this.subject = message.Subject;
            this.accountName = message.AccountName;
            this.folderName = message.FolderName;
            this.importance = message.Importance;
        }

        public string MessageId
        {
            get { return this.messageId; }
            set { this.messageId = value; }
        }

        public string FromAddress
        {
            get { return this.fromAddress; }
            set { this.fromAddress = value; }
        }

        public string FromName
        {
            get { return this.fromName; }
            set { this.fromName = value; }
        }

        public List<string> ToAddresses
        {
            get { return this.toAddresses; }
            set { this.toAddresses = value; }
        }

        public string Body
        {
            get { return this.body; }
            set { this.body = value; }
        }

        public string Subject
        {
            get { return this.subject; }
            set { this.subject = value; }
        }

        public string AccountName
        {
            get { return this.accountName; }
            set { this.accountName = value; }
        }

        public string FolderName
        {
            get { return this.folderName; }
            set { this.folderName = value; }
        }

        public Importance Importance
        {
            get { return this.importance; }
            set { this.importance = value; }
        }

        /// <summary>
        /// Set once the rules have run on the message
        /// </summary>
        public bool Complete
        {
            get { return this.complete; }
            set { this.complete = value; }
        }

        [XmlIgnore]
        public string FileName
        {
            get { return this.fileName; }
        }

        #region IMailMessage Members

        List<IRecipient> IMailMessage.To
        {
            get
            {
                // A new list of new recipients is built on each read, so changes to it do not
                // reach toAddresses.
                List<IRecipient> to = new List<IRecipient>();
                foreach (string address in this.toAddresses)
                {
                    to.Add(CreateRecipient(address, null));
                }
                return to;
            }
        }

        IRecipient IMailMessage.From
        {
            get { return CreateRecipient(this.fromAddress, this.fromName); }
        }

        /// <summary>
        /// Relies on a file name set by Save or Load; File.Delete throws ArgumentNullException for
        /// a null path.
        /// </summary>
        public void Delete()
        {
            File.Delete(this.fileName);
        }

        #endregion

        private static IRecipient CreateRecipient(string address, string name)
        {
            // RulesEngine.factory must be assigned before To or From is read.
            IRecipient recipient = RulesEngine.factory.GetRecipient();
            recipient.Address = address;
            recipient.Name = name;
            return recipient;
        }

        internal void Save(string fileName)
        {
            // Creates the folder first so saving into a new log folder does not fail;
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            this.fileName = fileName;
            XMLUtils.SerializeXMLToFile(fileName, this);
        }

        internal static LoggedMessage Load(string fileName)
        {
            LoggedMessage message = (LoggedMessage)XMLUtils.DeserializeXmlFromFile(fileName, typeof(LoggedMessage));
            // Set after deserialization because the file name is never part of the XML.
            message.fileName = fileName;
            return message;
        }
    }
}
