/*
 * A condition that is true when today's day of the week, taken from the local clock, is in a
 * user-chosen list. An empty list fails validation and shows the attribute's placeholder text.
 */
using System;
using System.Collections.Generic;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Editors.DayOfWeek;
using System.Globalization;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [Editor(typeof(DayOfWeekEditor))]
    [DescriptionAttribute("specific", "days", "of the week")]
    public class DayOfWeekCondition : Condition, IDayOfWeekRuleItem
    {
        private List<System.DayOfWeek> validDays = new List<System.DayOfWeek>();

        public List<System.DayOfWeek> ValidDays
        {
            get { return validDays; }
            set { validDays = value; }
        }

        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            // IndexOf returns -1 only when today is absent, so duplicate entries in the list do
            // not change the result.
            return validDays.IndexOf(DateTime.Now.DayOfWeek) != -1;
        }

        public override void GetDisplayText(out string start, out string link, out string end)
        {
            DescriptionAttribute d = GetDescriptionAttribute();
            start = d.Start;
            link = d.Link;
            end = d.End;

            if (validDays.Count != 0)
            {
                // Once days are chosen, all three attribute parts are replaced, giving text such
                // as "On Monday, Friday".
                start = "On ";
                string[] vals = new string[validDays.Count];
                for (int i = 0; i < validDays.Count; i++)
                {
                    // DayOfWeek values run from 0 (Sunday) to 6 (Saturday), the same order as the
                    // current culture's DayNames array, so the cast gives the localized name.
                    vals[i] = CultureInfo.CurrentCulture.DateTimeFormat.DayNames[(int)ValidDays[i]];
                }
                link = string.Join(", ", vals);
                end = string.Empty;
            }
        }

        public override bool ValidateItem()
        {
            return validDays.Count != 0;
        }
    }
}
