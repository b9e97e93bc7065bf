/*
 * A condition that matches messages whose importance equals a stored value. Importance.Unknown
 * means no value has been chosen: the item then fails validation, never matches and shows the
 * attribute's placeholder text.
 */
using System;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Editors.MessageImportance;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [DescriptionAttribute("marked as ", "importance", "")]
    [EditorAttribute(typeof(MessageImportanceEditor))]
    public class MessageImportanceCondition : Condition, IMessageImportanceRuleItem
    {
        private Importance messageImportance = Importance.Unknown;

        #region IMessageImportanceRuleItem Members

        public Importance Importance
        {
            get
            {
                return messageImportance;
            }
            set
            {
                messageImportance = value;
            }
        }

        #endregion

        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            // The Unknown test comes first, so an unset condition never matches, not even a
            // message whose own importance is also Unknown.
            return messageImportance != Importance.Unknown && mailMessage.Importance.Equals(messageImportance);
        }

        public override void GetDisplayText(out string start, out string link, out string end)
        {
            start = "";
            link = "";
            end = "";
            DescriptionAttribute d = GetDescriptionAttribute();
            if (d != null)
            {
                start = d.Start;

                if(messageImportance != Importance.Unknown)
                {
                    // The enum member's name becomes the link text, for example "marked as "
                    // followed by the chosen level.
                    link = messageImportance.ToString();
                }
                else
                {
                    link = d.Link;
                }
                end = d.End;
            }
        }

        public override bool ValidateItem()
        {
            return !messageImportance.Equals(Importance.Unknown);
        }
    }
}
