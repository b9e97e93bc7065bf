/*
 * Adapts an MMS message to IMailMessage. Body and subject come from the message, the account from
 * the session's MMS account, and importance is always Normal.
 */
using global::Quadarix.MailNotification.Interfaces.Messages;
using global::InTheHand.WindowsMobile.PocketOutlook;
using Importance = global::Quadarix.MailNotification.Interfaces.Messages.Importance;

namespace Quadarix.MailNotification.Wrappers.InTheHand
{
	sealed internal class InTheHandMMSMessage : InTheHandBaseMessage, IMailMessage
	{
		private MmsMessage mmsMessage;

		public InTheHandMMSMessage(MmsMessage mmsMessage, OutlookSession session) : base(mmsMessage, session)
		{
			this.mmsMessage = mmsMessage;
		}

		public string Body
		{
			get { return mmsMessage.Body; }
		}

		public string Subject
		{
			get { return mmsMessage.Subject; }
		}

		public string AccountName
		{
			get { return session.MmsAccount.Name; }
		}

		public string FolderName
		{
			// The folder name is a fixed string decoded from Base64 UTF-16 on each read, not taken
			// from the message.
			get { return SystemHelpers.DecodeBase64Unicode("SQBuAGIAbwB4AA=="); }
		}

		public Importance Importance
		{
			get { return Importance.Normal; }
		}
	}
}
