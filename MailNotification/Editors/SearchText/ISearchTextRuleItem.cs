/*
 * The words a rule item searches for, edited by SearchTextEditor.
 */
using System.Collections.Generic;

namespace Quadarix.MailNotification.Editors.SearchText
{
    public interface ISearchTextRuleItem
    {
        List<string> Words { get; set; }
    }
}
