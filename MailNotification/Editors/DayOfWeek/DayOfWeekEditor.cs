/*
 * Ticks a rule item's valid days from all seven DayOfWeek values. On OK, the ticked objects are
 * cast back to DayOfWeek and replace the item's list; Cancel returns null and leaves the list
 * unchanged.
 */
using System.Collections.Generic;
using Quadarix.MailNotification.Interfaces;

namespace Quadarix.MailNotification.Editors.DayOfWeek
{
    public class DayOfWeekEditor : RuleEditor
    {
        public override void Execute(IFactory factory)
        {
            IDayOfWeekRuleItem item = (IDayOfWeekRuleItem)this.RuleItem;
            List<object> days = CheckedListForm.Edit("Days of the Week", System.Enum.GetValues(typeof(System.DayOfWeek)), false, item.ValidDays);
            if (days != null)
            {
                item.ValidDays = days.ConvertAll<System.DayOfWeek>(delegate(object day) { return (System.DayOfWeek)day; });
            }
        }
    }
}
