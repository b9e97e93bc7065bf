/*
 * A search-text condition that matches when the inherited word search finds a configured word in
 * the message body; its editor attribute passes "Body" to the shared search-text editor.
 */
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [DescriptionAttribute("with", "word(s)", "in the body")]
    [Editor(typeof(Editors.SearchText.SearchTextEditor), new object[] { "Body" })]
    public class BodyContainsWord : BaseSearchText
    {
        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            return base.ContainsWord(mailMessage.Body);
        }
    }
}
