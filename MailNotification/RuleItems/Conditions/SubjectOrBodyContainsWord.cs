/*
 * A search-text condition that matches when a configured word appears in either the body or the
 * subject. The body is searched first, and || skips the subject search once the body matches.
 */
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Interfaces;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [DescriptionAttribute("with", "word(s)", "in the subject or body")]
    [Editor(typeof(Editors.SearchText.SearchTextEditor), new object[] { "Subject or Body" })]
    public class SubjectOrBodyContainsWord : BaseSearchText
    {
        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            return ContainsWord(mailMessage.Body) || ContainsWord(mailMessage.Subject);
        }
    }
}
