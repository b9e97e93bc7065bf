/*
 * Shared base for the message wrappers. It keeps the wrapped PocketOutlook message and session,
 * copies the To and From recipients once at construction, and exposes an id string and Delete.
 */
using global::Quadarix.MailNotification.Interfaces.Messages;
using global::InTheHand.WindowsMobile.PocketOutlook;
using System.Collections.Generic;
using System;

namespace Quadarix.MailNotification.Wrappers.InTheHand
{
	abstract internal class InTheHandBaseMessage
	{
		private global::InTheHand.WindowsMobile.PocketOutlook.Message message;

		protected List<IRecipient> to;

		protected IRecipient from;

		protected OutlookSession session;

		public InTheHandBaseMessage(global::InTheHand.WindowsMobile.PocketOutlook.Message message, OutlookSession session)
		{
			this.message = message;
			this.to = InTheHandFactory.GetRecipientList(message.To);
			this.from = InTheHandFactory.GetRecipient(message.From);
			this.session = session;
		}

		public string MessageId
		{
			get
			{
				// Item ids hold either an int or a byte array. An int id is formatted by
				// ItemId.ToString. A byte array is written as hex pairs joined by dashes, so bytes
				// 0x0A 0xFF give "0A-FF". Any other value type makes the cast throw.
				if (this.message.ItemId.Value is int)
				{
					return message.ItemId.ToString();
				}
				else
				{
					var bytes = (byte[]) this.message.ItemId.Value;
					return BitConverter.ToString(bytes);
				}
			}
		}

		public List<IRecipient> To
		{
			get { return to; }
		}

		public IRecipient From
		{
			get { return from; }
		}

		public void Delete()
		{
			message.Delete();
		}
	}
}
