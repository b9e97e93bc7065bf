/*
 * Shows an InputForm from FormManager with the item's words joined by '; ' and a caption naming
 * the field from Parameters[0]. On OK, the text is split at ';', trimmed, and stripped of empty
 * entries before it replaces the words; for example, 'urgent;; asap ' gives urgent and asap.
 */
using System.Windows.Forms;
using Quadarix.MailNotification.Interfaces;
using Quadarix.Windows.Forms.CF;
using Quadarix.Windows.Forms.CF.Interfaces;

namespace Quadarix.MailNotification.Editors.SearchText
{
    /// <summary>
    /// Edits the words, ';'-separated; Parameters[0] names the field searched
    /// </summary>
    public class SearchTextEditor : RuleEditor
    {
        public override void Execute(IFactory factory)
        {
            ISearchTextRuleItem item = (ISearchTextRuleItem)this.RuleItem;
            IInputView form = (IInputView)FormManager.GetForm(typeof(InputForm));
            ((Form)form).Text = "Words in the " + this.Parameters[0];
            form.Input = MailNotificationUtils.JoinList(item.Words);
            if (FormManager.ShowForm((Form)form) == DialogResult.OK)
            {
                item.Words = MailNotificationUtils.SplitList(form.Input);
            }
            FormManager.ReturnForm((Form)form);
        }
    }
}
