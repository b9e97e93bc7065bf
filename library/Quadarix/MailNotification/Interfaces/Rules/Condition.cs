/*
 * Rule item that tests a mail message and returns true or false, with the factory available for
 * lookups such as contacts or meeting status.
 */
using Quadarix.MailNotification.Interfaces.Messages;

namespace Quadarix.MailNotification.Interfaces.Rules
{
    public abstract class Condition : BaseRuleItem
    {
        public abstract bool Evaluate(IMailMessage mailMessage, IFactory factory);
    }
}
