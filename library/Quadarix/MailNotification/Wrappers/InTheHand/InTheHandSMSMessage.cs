/*
 * Adapts an SMS message to IMailMessage. The account comes from the session's SMS account and the
 * folder from the message's parent folder.
 */
using global::Quadarix.MailNotification.Interfaces.Messages;
using global::InTheHand.WindowsMobile.PocketOutlook;
using Importance = global::Quadarix.MailNotification.Interfaces.Messages.Importance;

namespace Quadarix.MailNotification.Wrappers.InTheHand
{
	sealed internal class InTheHandSMSMessage : InTheHandBaseMessage, IMailMessage
	{
		private SmsMessage smsMessage;

		public InTheHandSMSMessage(SmsMessage smsMessage, OutlookSession session) : base(smsMessage, session)
		{
			this.smsMessage = smsMessage;
		}

		public string Body
		{
			// The SMS text is returned as Subject while Body stays empty, and Importance is fixed
			// at Normal.
			get { return string.Empty; }
		}

		public string Subject
		{
			get { return smsMessage.Body; }
		}

		public string AccountName
		{
			get { return session.SmsAccount.Name; }
		}

		public string FolderName
		{
			get { return smsMessage.ParentFolder.Name; }
		}

		public Importance Importance
		{
			get { return Importance.Normal; }
		}
	}
}
