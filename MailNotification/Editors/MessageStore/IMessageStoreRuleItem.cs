/*
 * The names of the accounts a rule item applies to, as account display names.
 */
using System.Collections.Generic;

namespace Quadarix.MailNotification.Editors.MessageStore
{
    public interface IMessageStoreRuleItem
    {
        List<string> MessageStoreNames { get; set; }
    }
}
