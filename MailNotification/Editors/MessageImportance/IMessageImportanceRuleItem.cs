/*
 * A rule item's single importance value, edited by MessageImportanceEditor.
 */
using Quadarix.MailNotification.Interfaces.Messages;

namespace Quadarix.MailNotification.Editors.MessageImportance
{
    public interface IMessageImportanceRuleItem
    {
        Importance Importance { get; set; }
    }
}
