/*
 * Holds the list of addresses a derived condition tests against and offers matching helpers for a
 * single recipient or a list of them. Matching compares whole addresses, ordinal and
 * case-insensitive. The item is valid only once at least one address is listed, and its display
 * text shows the addresses in place of the attribute's link text.
 */
using System;
using System.Collections.Generic;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Editors.Address;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    /// <summary>
    /// A condition on the addresses of a message's sender or recipients
    /// </summary>
    public abstract class BaseAddressCondition : Condition, IAddressRuleItem
    {
        private List<String> addresses = new List<String>();

        #region IAddressRuleItem Members

        public List<String> Addresses
        {
            get
            {
                return addresses;
            }
            set
            {
                addresses = value;
            }
        }

        #endregion

        protected bool ContainsAddress(IRecipient recipient)
        {
            // A missing recipient, or one without an address, never matches.
            if (recipient == null || recipient.Address == null)
            {
                return false;
            }
            foreach (string address in addresses)
            {
                if (recipient.Address.Equals(address, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        protected bool ContainsAddress(List<IRecipient> recipients)
        {
            // Returns true as soon as any recipient matches; an empty list gives false.
            foreach (IRecipient recipient in recipients)
            {
                if (ContainsAddress(recipient))
                {
                    return true;
                }
            }
            return false;
        }

        public override void GetDisplayText(out string start, out string link, out string end)
        {
            DescriptionAttribute d = GetDescriptionAttribute();
            start = d.Start;
            // Two addresses read as "a or b"; with none, the attribute's link text is shown.
            link = addresses.Count == 0 ? d.Link : string.Join(" or ", addresses.ToArray());
            end = d.End;
        }

        public override bool ValidateItem()
        {
            return addresses.Count != 0;
        }
    }
}
