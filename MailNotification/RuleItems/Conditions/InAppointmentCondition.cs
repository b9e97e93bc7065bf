/*
 * A condition that is true while the inherited appointment check, given the factory, reports a
 * current appointment; it declares no editor, and its description has empty link and end parts.
 */
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [DescriptionAttribute("when I'm in a meeting", "", "")]
    public class InAppointmentCondition : BaseAppointmentCondition
    {
        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            return CurrentlyInAppointment(factory);
        }
    }
}
