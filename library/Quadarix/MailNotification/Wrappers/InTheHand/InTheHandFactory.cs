/*
 * Builds the InTheHand-backed implementations of the notification interfaces and holds static
 * helpers that the wrappers share. GetMessage picks a wrapper by the runtime type of a new item.
 * The recipient helpers copy library recipients into IRecipient lists. The id helpers compare
 * ItemId values by content, so folders and items can be matched. GetAccountName walks each
 * account's folder tree, with CheckFolder recursing depth-first, until a folder id matches.
 */
using global::Quadarix.MailNotification.Interfaces.Engine;
using global::Quadarix.MailNotification.Interfaces.Messages;
using global::InTheHand.WindowsMobile.Forms;
using global::InTheHand.WindowsMobile.PocketOutlook;
using global::Quadarix.MailNotification.Interfaces;
using System.Collections.Generic;

namespace Quadarix.MailNotification.Wrappers.InTheHand
{
	public class InTheHandFactory : IFactory
	{
		public InTheHandFactory()
		{
		}

		static public IMailMessage GetMessage(object sourceMessage, OutlookSession session)
		{
			// Emails are reloaded from the session by their id before wrapping, and MMS items are
			// wrapped directly. Anything else is cast with as to SmsMessage, which yields null for
			// other types.
			if (sourceMessage is EmailMessage)
			{
				var emailMessage = sourceMessage as EmailMessage;
				emailMessage = session.GetItemByItemId(emailMessage.ItemId) as EmailMessage;
				return new InTheHandEmailMessage(emailMessage, session);
			}
			if (sourceMessage is MmsMessage)
			{
				return new InTheHandMMSMessage(sourceMessage as MmsMessage, session);
			}
			return new InTheHandSMSMessage(sourceMessage as SmsMessage, session);
		}

		public IEngine GetEngine()
		{
			return new InTheHandEngine();
		}

		static internal List<IRecipient> GetRecipientList(RecipientCollection recipientCollection)
		{
			var recipients = new List<IRecipient>();
			// Each element is cast to the PocketOutlook Recipient and copied, and an empty
			// collection gives an empty list.
			foreach (Recipient recipient in recipientCollection)
			{
				recipients.Add(GetRecipient(recipient));
			}
			return recipients;
		}

		static internal IRecipient GetRecipient(Recipient recipient)
		{
			return new InTheHandRecipient(recipient);
		}

		static internal string GetAccountName(ItemId parentId, OutlookSession session)
		{
			// Returns the first account that owns a matching folder at any depth, or an empty
			// string if none matches.
			foreach (EmailAccount account in session.EmailAccounts)
			{
				foreach (EmailMessageFolder folder in account.Folders)
				{
					if (CheckFolder(folder, parentId))
					{
						return account.Name;
					}
				}
			}
			return string.Empty;
		}

		static private bool CheckFolder(EmailMessageFolder folder, ItemId parentId)
		{
			if (CompareId(folder.ItemId, parentId))
			{
				return true;
			}
			foreach (EmailMessageFolder subFolder in folder.Folders)
			{
				if (CheckFolder(subFolder, parentId))
				{
					return true;
				}
			}
			return false;
		}

		static internal int IndexOfId(ItemId itemId, List<ItemId> itemIdList)
		{
			for (int index = 0; index < itemIdList.Count; index++)
			{
				if (CompareId(itemId, itemIdList[index]))
				{
					return index;
				}
			}
			return -1;
		}

		/// <summary>
		/// Ids match only when both values have the same runtime type and are then equal ints, or
		/// byte arrays of equal length and contents. For example, {1,2} and {1,2,3} differ at the
		/// length check.
		/// </summary>
		static internal bool CompareId(ItemId item1, ItemId item2)
		{
			if (item1.Value.GetType() != item2.Value.GetType())
			{
				return false;
			}
			if (item1.Value.GetType() == typeof (int))
			{
				return item1.Value.Equals(item2.Value);
			}
			var bytes1 = (byte[]) item1.Value;
			var bytes2 = (byte[]) item2.Value;
			if (bytes1.Length != bytes2.Length)
			{
				return false;
			}
			for (int index = 0; index < bytes1.Length; index++)
			{
				if (bytes1[index] != bytes2[index])
				{
					return false;
				}
			}
			return true;
		}

		public ISMSMessage GetSMSMessage()
		{
			return new Quadarix.MailNotification.PocketOutLook.SMSMessage();
		}

		public IRecipient GetRecipient()
		{
			return new global::MailNotification.InTheHand.Recipient();
		}

		public ITask GetTask()
		{
			return new Quadarix.MailNotification.PocketOutLook.Task();
		}

		public List<IAccount> GetAccounts()
		{
			return Quadarix.MailNotification.PocketOutLook.PocketOutLookUtils.AccountList;
		}

		public List<IContact> GetContacts()
		{
			return Quadarix.MailNotification.PocketOutLook.PocketOutLookUtils.GetContactList();
		}

		public bool CurrentlyInMeeting
		{
			get { return Quadarix.MailNotification.PocketOutLook.PocketOutLookUtils.CurrentlyInMeeting; }
		}
	}
}
