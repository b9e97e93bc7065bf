/*
 * Mutable recipient holding an address and a name, both null until set; the factory's
 * parameterless GetRecipient returns one.
 */
using global::Quadarix.MailNotification.Interfaces.Messages;

namespace MailNotification.InTheHand
{
	sealed internal class Recipient : IRecipient
	{
		private string address;

		private string name;

		public Recipient()
		{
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
