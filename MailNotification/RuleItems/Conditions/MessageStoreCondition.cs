/*
 * A condition that matches messages whose account name equals one of a list of store names,
 * compared ordinally and ignoring case. An empty list fails validation, never matches and shows
 * the attribute's placeholder. Otherwise the display joins the names with " or ".
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Editors.MessageStore;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [DescriptionAttribute("specified", "accounts", "")]
    [EditorAttribute(typeof(MessageStoreEditor))]
    public class MessageStoreCondition : Condition, IMessageStoreRuleItem
    {
        private List<String> messageStoreNames = new List<String>();

        #region IMessageStoreRuleItem Members

        public List<String> MessageStoreNames
        {
            get
            {
                return messageStoreNames;
            }
            set
            {
                messageStoreNames = value;
            }
        }

        #endregion

        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            return MessageStoreMatch(mailMessage.AccountName);
        }

        private bool MessageStoreMatch(string folder)
        {
            // A linear scan that returns at the first case-insensitive match; an empty list falls
            // through to false.
            foreach (string s in messageStoreNames)
                if (folder.Equals(s, StringComparison.OrdinalIgnoreCase))
                    return true;
                
            return false;
        }

        public override void GetDisplayText(out string start, out string link, out string end)
        {
            start = "";
            link = "";
            end = "";
            // This flag keeps the separator out of the first position, so ["Work", "Home"] becomes
            // "Work or Home".
            bool first = true;
            DescriptionAttribute d = GetDescriptionAttribute();
            if (d != null)
            {
                start = d.Start;

                if (messageStoreNames.Count == 0)
                {
                    link = d.Link;
                }
                else
                {
                    StringBuilder vals = new StringBuilder();

                    foreach (String val in messageStoreNames)
                    {
                        if (first == false)
                        {
                            vals.Append(" or ");
                        }
                        vals.Append(val);
                        first = false;
                    }

                    link = vals.ToString();
                }
                end = d.End;
            }
        }

        public override bool ValidateItem()
        {
            return messageStoreNames.Count != 0;
        }
    }
}
