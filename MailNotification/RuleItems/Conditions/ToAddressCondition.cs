/*
 * An address condition that passes the message's To value to the inherited ContainsAddress check,
 * with the contacts editor limited to email addresses. Its MobileVersionAttribute is read by
 * RulesManager.VersionSupported when the rules manager decides whether to load this type.
 */
using System;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Editors.Address;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [DescriptionAttribute("sent", "to people or distribution list", "")]
    [EditorAttribute(typeof(ContactsEditor), new Object[] { "TO", AddressType.EmailOnly })]
    [MobileVersionAttribute("5.1.0", null, null)]
    public class ToAddressCondition : BaseAddressCondition
    {
        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            return ContainsAddress(mailMessage.To);
        }
    }
}
