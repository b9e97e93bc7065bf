/*
 * A search-text condition that matches when the inherited word search finds a configured word in
 * the message subject; its editor attribute passes "Subject" to the shared search-text editor.
 */
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Interfaces;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [DescriptionAttribute("with", "word(s)", "in the subject")]
    [Editor(typeof(Editors.SearchText.SearchTextEditor), new object[] { "Subject" })]
    public class SubjectContainsWord : BaseSearchText
    {
        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            return base.ContainsWord(mailMessage.Subject);
        }
    }
}
