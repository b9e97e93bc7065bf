/*
 * A rule condition that is true when the current local time of day falls inside a stored start–end
 * window. Only the time-of-day parts of the stored values are used. Both bounds start at
 * DateTime.MinValue, which counts as "not set": validation fails and the display falls back to the
 * attribute's placeholder text.
 */
using System;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Editors.BetweenTime;

namespace Quadarix.MailNotification.RuleItems.Conditions
{
    [DescriptionAttribute("between", "start and end", "times")]
    [EditorAttribute(typeof(BetweenTimeEditor))]

    public class BetweenTimeCondition : Condition, IBetweenTimeRuleItem
    {
        private DateTime startTime=DateTime.MinValue;
        private DateTime endTime=DateTime.MinValue;

        #region IBetweenTimeRuleItem Members

        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                endTime = value;
            }
        }

        #endregion

        public override void GetDisplayText(out string start, out string link, out string end)
        {
            start = string.Empty;
            link = string.Empty;
            end = string.Empty;
            DescriptionAttribute d = GetDescriptionAttribute();
            if (d != null)
            {
                start = d.Start;

                // Either bound still at MinValue means no window has been chosen, so the
                // attribute's placeholder link is shown instead of two times.
                if (startTime == DateTime.MinValue || endTime == DateTime.MinValue)
                {
                    link = d.Link;
                }
                else
                {
                    link = startTime.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern) + " and " + EndTime.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern);
                }
                end = d.End;
            }
        }

        public override bool ValidateItem()
        {
            // Equal bounds are rejected because the window would cover only a single instant.
            return startTime != DateTime.MinValue && endTime != DateTime.MinValue && endTime != startTime;
        }

        public override bool Evaluate(IMailMessage mailMessage, IFactory factory)
        {
            DateTime startDate, endDate;

            // Both bounds are anchored to today's date so they can be compared with DateTime.Now.
            startDate = DateTime.Now.Date + startTime.TimeOfDay;
            endDate = DateTime.Now.Date + endTime.TimeOfDay;

            // An end earlier than the start is read as a window that crosses midnight. For
            // example, with 22:00 to 06:00 checked at 23:00, the end moves to 06:00 tomorrow, so
            // 22:00 today ≤ 23:00 ≤ 06:00 tomorrow.
            if (endTime < startTime && startTime.TimeOfDay < DateTime.Now.TimeOfDay)
            {
                endDate = endDate.AddDays(1);
            }
            else if (endTime < startTime && startTime.TimeOfDay > DateTime.Now.TimeOfDay)
            {
                // For the same window checked at 03:00, the start moves back to 22:00 yesterday
                // instead, so the window still covers the current time.
                startDate = startDate.AddDays(-1);
            }

            // Both ends of the window are inclusive.
            return startDate <= DateTime.Now && endDate >= DateTime.Now;
        }
    }
}
