/*
 * A rule item's time window, read and written by BetweenTimeEditor.
 */
using System;

namespace Quadarix.MailNotification.Editors.BetweenTime
{
    public interface IBetweenTimeRuleItem
    {
        DateTime StartTime { get; set; }
        DateTime EndTime { get; set; }
    }
}
