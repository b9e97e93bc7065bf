/*
 * Lists the display names of the factory's accounts in a multi-choice list and ticks the item's
 * stored names that match an account. On OK, the ticked names replace the item's list, so stored
 * names with no matching account are dropped. Cancel keeps the list as it was.
 */
using System.Collections.Generic;
using Quadarix.MailNotification.Interfaces;

namespace Quadarix.MailNotification.Editors.MessageStore
{
    /// <summary>
    /// Ticks the accounts that the device has
    /// </summary>
    public class MessageStoreEditor : RuleEditor
    {
        public override void Execute(IFactory factory)
        {
            IMessageStoreRuleItem item = (IMessageStoreRuleItem)this.RuleItem;
            List<string> names = factory.GetAccounts().ConvertAll<string>(delegate(IAccount account) { return account.DisplayName; });
            List<object> accounts = CheckedListForm.Edit("Accounts", names, false, item.MessageStoreNames);
            if (accounts != null)
            {
                item.MessageStoreNames = accounts.ConvertAll<string>(delegate(object name) { return (string)name; });
            }
        }
    }
}
