/*
 * A DialogForm holding a list that ticks items on click. Its static Edit method gets one from
 * FormManager with the caption, the items and the choice mode, ticks the given items, shows the
 * form, and collects the ticked items on OK. In single-choice mode, the ItemCheck handler unticks
 * every other item whenever one is ticked, so at most one stays ticked.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Quadarix.Windows.Forms.CF;

namespace Quadarix.MailNotification.Editors
{
    /// <summary>
    /// Ticks values in a list: days, accounts, or (single choice) an importance
    /// </summary>
    internal class CheckedListForm : DialogForm
    {
        private CheckedListBox clbItems = new CheckedListBox();
        private bool singleChoice;

        public CheckedListForm(string caption, IEnumerable items, bool singleChoice)
        {
            this.Text = caption;
            this.singleChoice = singleChoice;
            this.clbItems.CheckOnClick = true;
            this.AddControl(this.clbItems, "clbItems", 4, 4, 232, 260);
            foreach (object item in items)
            {
                this.clbItems.Items.Add(item);
            }
            this.clbItems.ItemCheck += new ItemCheckEventHandler(this.clbItems_ItemCheck);
        }

        private void clbItems_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The mode tests sit in the loop condition, so nothing happens unless the form is
            // single-choice and an item is being ticked; unticking leaves the rest alone, so none
            // may end up ticked.
            for (int i = 0; this.singleChoice && e.NewValue == CheckState.Checked && i < this.clbItems.Items.Count; i++)
            {
                if (i != e.Index)
                {
                    this.clbItems.SetItemChecked(i, false);
                }
            }
        }

        /// <summary>
        /// Shows the list with checkedItems ticked; returns the ticked items on OK, null on Cancel
        /// </summary>
        internal static List<object> Edit(string caption, IEnumerable items, bool singleChoice, IEnumerable checkedItems)
        {
            CheckedListForm form = (CheckedListForm)FormManager.GetForm(typeof(CheckedListForm), new object[] { caption, items, singleChoice });
            List<object> ticked = null;
            foreach (object item in checkedItems)
            {
                // Values not in the list are skipped, so on OK they are missing from the result.
                if (form.clbItems.Items.Contains(item))
                {
                    form.clbItems.SetItemChecked(form.clbItems.Items.IndexOf(item), true);
                }
            }
            if (FormManager.ShowForm(form) == DialogResult.OK)
            {
                ticked = new List<object>();
                foreach (object item in form.clbItems.CheckedItems)
                {
                    ticked.Add(item);
                }
            }
            FormManager.ReturnForm(form);
            return ticked;
        }
    }
}
