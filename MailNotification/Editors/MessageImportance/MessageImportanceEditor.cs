/*
 * Picks one importance from Low, Normal and High in a single-choice list. On OK with nothing
 * ticked, the item becomes Importance.Unknown; otherwise it takes the ticked value. Cancel leaves
 * it unchanged.
 */
using System.Collections.Generic;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Messages;

namespace Quadarix.MailNotification.Editors.MessageImportance
{
    public class MessageImportanceEditor : RuleEditor
    {
        public override void Execute(IFactory factory)
        {
            IMessageImportanceRuleItem item = (IMessageImportanceRuleItem)this.RuleItem;
            List<object> importance = CheckedListForm.Edit("Importance", new object[] { Importance.Low, Importance.Normal, Importance.High }, true, new object[] { item.Importance });
            if (importance != null)
            {
                item.Importance = importance.Count == 0 ? Importance.Unknown : (Importance)importance[0];
            }
        }
    }
}
