/*
 * Wraps a PocketOutlook recipient by copying its address and name at construction. Later changes
 * through the setters alter only these copies, not the wrapped recipient.
 */
using InTheHand.WindowsMobile.Forms;
using global::Quadarix.MailNotification.Interfaces.Messages;
using Recipient = global::InTheHand.WindowsMobile.PocketOutlook.Recipient;

namespace Quadarix.MailNotification.Wrappers.InTheHand
{
	public class InTheHandRecipient : IRecipient
	{
		private Recipient recipient;

		private string address;

		private string name;

		public InTheHandRecipient(Recipient recipient)
		{
			this.recipient = recipient;
			address = recipient.Address;
			name = recipient.Name;
		}

		public string Address
		{
			get { return address; }
			set { address = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}
	}
}
