/*
 * Adapts a PocketOutlook email message to IMailMessage, reading body, subject, account, folder and
 * importance from the wrapped message on every access.
 */
using global::Quadarix.MailNotification.Interfaces.Messages;
using global::InTheHand.WindowsMobile.PocketOutlook;
using Importance = global::Quadarix.MailNotification.Interfaces.Messages.Importance;

namespace Quadarix.MailNotification.Wrappers.InTheHand
{
	sealed internal class InTheHandEmailMessage : InTheHandBaseMessage, IMailMessage
	{
		private global::InTheHand.WindowsMobile.PocketOutlook.EmailMessage emailMessage;

		/// <summary>
		/// The base constructor runs first, so To and From are already copied before emailMessage
		/// is assigned.
		/// </summary>
		public InTheHandEmailMessage(global::InTheHand.WindowsMobile.PocketOutlook.EmailMessage emailMessage, OutlookSession session) : base(emailMessage, session)
		{
			this.emailMessage = emailMessage;
		}

		public string Body
		{
			get { return emailMessage.BodyText; }
		}

		public string Subject
		{
			get { return emailMessage.Subject; }
		}

		public string AccountName
		{
			get { return emailMessage.Account.Name; }
		}

		public string FolderName
		{
			get { return emailMessage.ParentFolder.Name; }
		}

		public Importance Importance
		{
			get
			{
				// Maps the library's importance onto the interface enum. High and Low carry over,
				// and every other value, including Normal, becomes Normal.
				switch (emailMessage.Importance)
				{
					case global::InTheHand.WindowsMobile.PocketOutlook.Importance.High:
						return Importance.High;
					case global::InTheHand.WindowsMobile.PocketOutlook.Importance.Low:
						return Importance.Low;
					default:
						return Importance.Normal;
				}
			}
		}
	}
}
