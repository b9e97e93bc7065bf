/*
 * Rule item whose Execute acts on a mail message using objects from the factory.
 */
using Quadarix.MailNotification.Interfaces.Messages;

namespace Quadarix.MailNotification.Interfaces.Rules
{
    public abstract class Action : BaseRuleItem
    {
        public abstract void Execute(IMailMessage mailMessage, IFactory factory);
    }
}
