/*
 * Base for conditions that depend on whether the factory reports the user as in a meeting. It has
 * no configured value, so it always validates and shows its attribute's text unchanged.
 */
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Attributes;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    /// <summary>
    /// A condition on whether the user is in a meeting
    /// </summary>
    public abstract class BaseAppointmentCondition : Condition
    {
        protected bool CurrentlyInAppointment(IFactory factory)
        {
            return factory.CurrentlyInMeeting;
        }

        public override void GetDisplayText(out string start, out string link, out string end)
        {
            DescriptionAttribute d = GetDescriptionAttribute();
            start = d.Start;
            link = d.Link;
            end = d.End;
        }

        public override bool ValidateItem()
        {
            return true;
        }
    }
}
