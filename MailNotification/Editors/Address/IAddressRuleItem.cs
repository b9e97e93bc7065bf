/*
 * Lets an address editor read and replace a rule item's addresses.
 */
using System.Collections.Generic;

namespace Quadarix.MailNotification.Editors.Address
{
    public interface IAddressRuleItem
    {
        List<string> Addresses { get; set; }
    }
}
