/*
 * An address condition that passes the message's From value to the inherited ContainsAddress
 * check; its editor attribute sets up the contacts editor with the label "From" and
 * AddressType.All.
 */
using System;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Editors.Address;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [DescriptionAttribute("from", "people or distribution list", "")]
    [EditorAttribute(typeof(ContactsEditor), new Object[] { "From", AddressType.All })]
    public class FromAddressCondition : BaseAddressCondition
    {
        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            return ContainsAddress(mailMessage.From);
        }
    }
}
