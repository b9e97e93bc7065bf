/*
 * Holds the word list for conditions that search message text, and tests whether any word occurs
 * in a given string. The item is valid only with at least one word. Its display text lists the
 * words joined by "or", or shows the attribute's link text when the list is empty.
 */
using System;
using System.Collections.Generic;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Editors.SearchText;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    /// <summary>
    /// A condition that looks for any of its words in a message's text
    /// </summary>
    public abstract class BaseSearchText : Condition, ISearchTextRuleItem
    {
        private List<String> words = new List<String>();

        #region ISearchTextRuleItem Members

        public List<String> Words
        {
            get
            {
                return words;
            }
            set
            {
                words = value;
            }
        }

        #endregion

        protected bool ContainsWord(string text)
        {
            if (text == null)
            {
                return false;
            }
            foreach (string word in words)
            {
                // This is a case-insensitive substring match, so "invoice" is found in "Invoices
                // due". An empty word is found at index 0 and so matches any non-null text.
                if (text.IndexOf(word, StringComparison.OrdinalIgnoreCase) != -1)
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
            link = words.Count == 0 ? d.Link : string.Join(" or ", words.ToArray());
            end = d.End;
        }

        public override bool ValidateItem()
        {
            return words.Count != 0;
        }
    }
}
