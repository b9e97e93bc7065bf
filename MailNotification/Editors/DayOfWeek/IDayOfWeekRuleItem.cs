/*
 * The days on which a rule item applies, as DayOfWeek values.
 */
using System.Collections.Generic;

namespace Quadarix.MailNotification.Editors.DayOfWeek
{
    public interface IDayOfWeekRuleItem
    {
        List<System.DayOfWeek> ValidDays { get; set; }
    }
}
