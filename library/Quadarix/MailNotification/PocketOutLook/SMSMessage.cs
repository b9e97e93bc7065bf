/*
 * Collects recipients and a body for an SMS, then hands them to Pocket Outlook when Send is
 * called.
 */
using System.Collections.Generic;
using Quadarix.MailNotification.Interfaces.Messages;
using POL = Microsoft.WindowsMobile.PocketOutlook;

namespace Quadarix.MailNotification.PocketOutLook
{
    public class SMSMessage : ISMSMessage
    {
        private List<IRecipient> to = new List<IRecipient>();
        private string body;

        public SMSMessage()
        {
        }

        #region ISMSMessage Members

        /// <summary>
        /// Returns the live list with no setter, so callers add recipients to it directly.
        /// </summary>
        public List<IRecipient> To
        {
            get { return to; }
        }

        public string Body
        {
            get { return body; }
            set { body = value; }
        }

        /// <summary>
        /// Builds a new Pocket Outlook message on every call from the current Body and each
        /// recipient's Address, so calling it twice sends twice.
        /// </summary>
        public void Send()
        {
            POL.SmsMessage message = new POL.SmsMessage();
            message.Body = Body;

            foreach (IRecipient recipient in To)
            {
                message.To.Add(new POL.Recipient(recipient.Address));
            }

            message.Send();
        }

        #endregion
    }
}
