/*
 * Shows a RulesManager's rules in a checked list, with the selected rule's text below it and a
 * menu whose commands pass the form and the selected rule to EditRulesController. RulesManager
 * must be set before DisplayRules or any handler runs, since they all read it. Every selection
 * change goes through ShowSelection, which syncs the list highlight and the rule text, then
 * reports the index to EditRulesController.SelectedRuleChanged. The Set...Enabled methods switch
 * the matching menu items. The rules are saved when the form closes and around the debug settings
 * dialog, and reloaded after that dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.Windows.Forms.CF;

namespace Quadarix.MailNotification
{
    /// <summary>
    /// The rules screen: the rules with their Enabled check boxes, the selected rule's text, and the commands
    /// </summary>
    public class EditRulesForm : Form, IEditRulesView
    {
        /// <summary>
        /// Null until set through the RulesManager property; every handler and display method reads
        /// it.
        /// </summary>
        private RulesManager rulesManager;
        /// <summary>
        /// Index into rulesManager.Rules of the selected rule, -1 for none; ShowSelection treats
        /// any out-of-range value as no selection.
        /// </summary>
        private int currentSelectedIndex = -1;
        /// <summary>
        /// True while the form itself fills or selects list items, so the SelectedIndexChanged and
        /// ItemChecked events raised by that work neither write back into the rules nor re-enter
        /// ShowSelection.
        /// </summary>
        private bool displaying;

        private Label lblHeader = new Label();
        private ListView lvRules = new ListView();
        private ColumnHeader chRule = new ColumnHeader();
        private Label lblRuleText = new Label();
        private MenuItem miNew = new MenuItem();
        private MenuItem miEdit = new MenuItem();
        private MenuItem miCopy = new MenuItem();
        private MenuItem miRename = new MenuItem();
        private MenuItem miDelete = new MenuItem();
        private MenuItem miMoveUp = new MenuItem();
        private MenuItem miMoveDown = new MenuItem();
        private MenuItem miMoveToTop = new MenuItem();
        private MenuItem miMoveToBottom = new MenuItem();
        private MenuItem miDebugSettings = new MenuItem();
        private MenuItem miDone = new MenuItem();
        private MenuItem miMenu = new MenuItem();

        public EditRulesForm()
        {
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Location = new Point(0, 0);
            this.lblHeader.Size = new Size(240, 20);
            this.lblHeader.Font = new Font(this.Font, FontStyle.Bold);
            this.chRule.Text = "Rule";
            this.lvRules.Name = "lvRules";
            this.lvRules.Location = new Point(0, 22);
            this.lvRules.Size = new Size(240, 170);
            this.lvRules.View = View.Details;
            this.lvRules.CheckBoxes = true;
            this.lvRules.FullRowSelect = true;
            this.lvRules.HideSelection = false;
            this.lvRules.MultiSelect = false;
            this.lvRules.Columns.Add(this.chRule);
            this.lvRules.SelectedIndexChanged += new EventHandler(this.lvRules_SelectedIndexChanged);
            this.lvRules.ItemChecked += new ItemCheckedEventHandler(this.lvRules_ItemChecked);
            this.lblRuleText.Name = "lblRuleText";
            this.lblRuleText.Location = new Point(0, 196);
            this.lblRuleText.Size = new Size(240, 104);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lvRules);
            this.Controls.Add(this.lblRuleText);

            // SelectedRule is read when an item is clicked, not when the handler is built, so each
            // command gets the rule selected at that moment.
            this.AddMenuItem(this.miNew, "New...", delegate { EditRulesController.NewRule(this); });
            this.AddMenuItem(this.miEdit, "Edit...", delegate { EditRulesController.EditRule(this, this.SelectedRule); });
            this.AddMenuItem(this.miCopy, "Copy...", delegate { EditRulesController.CopyRule(this, this.SelectedRule); });
            this.AddMenuItem(this.miRename, "Rename...", delegate { EditRulesController.RenameRule(this, this.SelectedRule); });
            this.AddMenuItem(this.miDelete, "Delete", delegate { EditRulesController.DeleteRule(this, this.SelectedRule); });
            this.AddMenuItem(this.miMoveUp, "Move Up", delegate { EditRulesController.MoveRuleUp(this, this.SelectedRule); });
            this.AddMenuItem(this.miMoveDown, "Move Down", delegate { EditRulesController.MoveRuleDown(this, this.SelectedRule); });
            this.AddMenuItem(this.miMoveToTop, "Move to Top", delegate { EditRulesController.MoveRuleToTop(this, this.SelectedRule); });
            this.AddMenuItem(this.miMoveToBottom, "Move to Bottom", delegate { EditRulesController.MoveRuleToBottom(this, this.SelectedRule); });
            this.AddMenuItem(this.miDebugSettings, "Debug Settings...", new EventHandler(this.miDebugSettings_Click));
            this.miDone.Text = "Done";
            // Close raises OnClosing, which saves the rules.
            this.miDone.Click += delegate { this.Close(); };
            this.miMenu.Text = "Menu";
            // The main menu has just two top-level items: Done, and Menu, which holds every
            // command added through AddMenuItem.
            this.Menu = new MainMenu(new MenuItem[] { this.miDone, this.miMenu });
            this.ClientSize = new Size(240, 300);
            this.Text = "MailNotification";
        }

        private void AddMenuItem(MenuItem menuItem, string text, EventHandler click)
        {
            menuItem.Text = text;
            menuItem.Click += click;
            this.miMenu.MenuItems.Add(menuItem);
        }

        /// <summary>
        /// Requires a valid selection, because the list indexer throws for -1 or an index past the
        /// end.
        /// </summary>
        private Rule SelectedRule
        {
            get { return this.rulesManager.Rules[this.currentSelectedIndex]; }
        }

        private void lvRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.displaying)
            {
                // Maps the ListView selection to an index (-1 when nothing is selected) and routes
                // it through CurrentSelectedIndex, so the text and the commands update.
                this.CurrentSelectedIndex = this.lvRules.SelectedIndices.Count == 0 ? -1 : this.lvRules.SelectedIndices[0];
            }
        }

        private void lvRules_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!this.displaying)
            {
                // Item indexes match rule indexes because DisplayRules adds one item per rule in
                // list order. The change stays in memory until SaveRules runs.
                this.rulesManager.Rules[e.Item.Index].Enabled = e.Item.Checked;
            }
        }

        private void miDebugSettings_Click(object sender, EventArgs e)
        {
            // Saves first so the dialog works on the stored rules, then reloads and redisplays so
            // the list shows what is stored after the dialog closes.
            this.rulesManager.SaveRules();
            Form form = FormManager.GetForm(typeof(DebugSettingsForm));
            FormManager.ShowForm(form);
            FormManager.ReturnForm(form);
            this.rulesManager.LoadRules();
            this.DisplayRules();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Saves before the base class raises the Closing event, on every close, including
            // Done.
            this.rulesManager.SaveRules();
            base.OnClosing(e);
        }

        /// <summary>
        /// Selects the rule at currentSelectedIndex, shows its text and enables the commands for it
        /// </summary>
        private void ShowSelection()
        {
            // Worked out before the list is touched, so a stale index shows no text and reports -1
            // instead of reaching SelectedRule.
            bool selected = this.currentSelectedIndex >= 0 && this.currentSelectedIndex < this.rulesManager.Rules.Count;
            // Setting item.Selected raises SelectedIndexChanged; the flag stops that handler from
            // calling CurrentSelectedIndex and recursing.
            this.displaying = true;
            foreach (ListViewItem item in this.lvRules.Items)
            {
                item.Selected = item.Index == this.currentSelectedIndex;
            }
            this.displaying = false;
            this.lblRuleText.Text = selected ? MailNotificationUtils.GetRuleText(this.SelectedRule) : string.Empty;
            // The controller gets -1 both for no selection and for a stale index, for example
            // index 5 after the list shrank to 3 rules.
            EditRulesController.SelectedRuleChanged(this, selected ? this.currentSelectedIndex : -1);
        }

        #region IEditRulesView Members

        public RulesManager RulesManager
        {
            get { return this.rulesManager; }
            set { this.rulesManager = value; }
        }

        public int DPI
        {
            // Scales the column from 220 pixels at 96 dpi. At 120 dpi, 220*120/96 = 275.
            // Multiplying before dividing keeps integer division from losing the scale factor.
            set { this.chRule.Width = 220 * value / 96; }
        }

        public string FormHeaderText
        {
            set { this.lblHeader.Text = value; }
        }

        public int CurrentSelectedIndex
        {
            get { return this.currentSelectedIndex; }
            set
            {
                // Every assignment, even of the same index, redraws the selection and notifies the
                // controller again.
                this.currentSelectedIndex = value;
                this.ShowSelection();
            }
        }

        public void DisplayRules()
        {
            // Mutes ItemChecked while items are added with their Checked state, and stops the
            // Clear from resetting the selection to -1, so the old index survives the reload.
            this.displaying = true;
            this.lvRules.Items.Clear();
            foreach (Rule rule in this.rulesManager.Rules)
            {
                this.lvRules.Items.Add(rule.Name).Checked = rule.Enabled;
            }
            this.displaying = false;
            // Applies the kept index to the new items; if it now points past the end,
            // ShowSelection treats it as no selection.
            this.ShowSelection();
        }

        public void DisplayRule(Rule rule)
        {
            // IndexOf gives -1 for a rule that is not in the list, which clears the selection.
            this.CurrentSelectedIndex = this.rulesManager.Rules.IndexOf(rule);
        }

        public void SetNewRuleEnabled(bool enabled)
        {
            this.miNew.Enabled = enabled;
        }

        public void SetEditRuleEnabled(bool enabled)
        {
            this.miEdit.Enabled = enabled;
        }

        public void SetCopyRuleEnabled(bool enabled)
        {
            this.miCopy.Enabled = enabled;
        }

        public void SetRenameRuleEnabled(bool enabled)
        {
            this.miRename.Enabled = enabled;
        }

        public void SetDeleteRuleEnabled(bool enabled)
        {
            this.miDelete.Enabled = enabled;
        }

        public void SetMoveRuleUpEnabled(bool enabled)
        {
            this.miMoveUp.Enabled = enabled;
        }

        public void SetMoveRuleDownEnabled(bool enabled)
        {
            this.miMoveDown.Enabled = enabled;
        }

        public void SetMoveRuleToTopEnabled(bool enabled)
        {
            this.miMoveToTop.Enabled = enabled;
        }

        public void SetMoveRuleToBottomEnabled(bool enabled)
        {
            this.miMoveToBottom.Enabled = enabled;
        }

        #endregion
    }
}
