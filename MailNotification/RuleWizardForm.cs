/*
 * Edits a rule in place. One checked list holds every known condition type and another every
 * action type, each ticked where the rule already contains an item of that type. Ticking creates
 * an item and adds it to the rule, unticking removes it, and Edit opens the editor named on the
 * selected type to set the item's value. After each change the summary is rebuilt from the rule.
 * Acceptance is refused with a message until the rule has a name, an action and only valid items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Attributes;
using Quadarix.MailNotification.Interfaces.Rules;

namespace Quadarix.MailNotification
{
    /// <summary>
    /// Builds a rule: its name, its ticked conditions and actions, and each item's value through the item's editor
    /// </summary>
    internal class RuleWizardForm : DialogForm
    {
        private Rule rule;
        private RulesManager rulesManager;
        private CheckedListBox selectedList;

        private TextBox txtName = new TextBox();
        private CheckedListBox clbConditions = new CheckedListBox();
        private CheckedListBox clbActions = new CheckedListBox();
        private Button btnEdit = new Button();
        private Label lblRuleText = new Label();
        private Label lblError = new Label();

        public RuleWizardForm(Rule rule, RulesManager rulesManager)
        {
            this.rule = rule;
            this.rulesManager = rulesManager;
            this.Text = "Rule Wizard";
            this.ClientSize = new Size(240, 430);
            // The labels created inline here are reached later through Controls by the names
            // passed in.
            this.AddControl(new Label(), "lblName", 4, 6, 44, 16);
            this.AddControl(this.txtName, "txtName", 48, 4, 188, 20);
            this.AddControl(new Label(), "lblConditions", 4, 28, 232, 16);
            this.AddControl(this.clbConditions, "clbConditions", 4, 44, 232, 150);
            this.AddControl(new Label(), "lblActions", 4, 198, 232, 16);
            this.AddControl(this.clbActions, "clbActions", 4, 214, 232, 40);
            this.AddControl(this.btnEdit, "btnEdit", 4, 258, 72, 24);
            this.AddControl(this.lblRuleText, "lblRuleText", 4, 286, 232, 90);
            this.AddControl(this.lblError, "lblError", 4, 378, 232, 20);
            this.Controls["lblName"].Text = "Name:";
            this.Controls["lblConditions"].Text = "Conditions:";
            this.Controls["lblActions"].Text = "Actions:";
            this.btnEdit.Text = "Edit...";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            this.lblError.ForeColor = Color.Red;
            this.txtName.Text = rule.Name;
            this.FillList(this.clbConditions, rulesManager.Conditions);
            this.FillList(this.clbActions, rulesManager.Actions);
            this.ShowRuleText();
        }

        private void FillList(CheckedListBox list, List<Type> types)
        {
            foreach (Type type in types)
            {
                // Each type must carry a DescriptionAttribute, because for a type without one the
                // index [0] throws.
                DescriptionAttribute description = (DescriptionAttribute)type.GetCustomAttributes(typeof(DescriptionAttribute), true)[0];
                // Rows follow the order of the type list, so a row index equals the type's index
                // there, which GetItemType relies on.
                list.Items.Add(description.GetDescription(), this.FindItem(type) != null);
            }
            list.ItemCheck += new ItemCheckEventHandler(this.List_ItemCheck);
            // Remembers whichever list last changed its selection, so Edit acts on the list
            // touched most recently.
            list.SelectedIndexChanged += delegate { this.selectedList = list; };
        }

        private Type GetItemType(CheckedListBox list, int index)
        {
            return (list == this.clbConditions ? this.rulesManager.Conditions : this.rulesManager.Actions)[index];
        }

        private BaseRuleItem FindItem(Type type)
        {
            // Matches the exact type, not derived types, and returns the first such item, so the
            // wizard manages one item per type.
            return MailNotificationUtils.GetRuleItems(this.rule).Find(delegate(BaseRuleItem item) { return item.GetType() == type; });
        }

        private void List_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck is raised before the tick changes, so NewValue is the state being entered.
            Type type = this.GetItemType((CheckedListBox)sender, e.Index);
            BaseRuleItem item = this.FindItem(type);
            if (e.NewValue == CheckState.Checked && item == null)
            {
                // A fresh item comes from the type's parameterless constructor and carries no
                // value until it is edited.
                item = (BaseRuleItem)Activator.CreateInstance(type);
                if (item is Condition)
                {
                    this.rule.Conditions.Add((Condition)item);
                }
                else
                {
                    this.rule.Actions.Add((Interfaces.Rules.Action)item);
                }
            }
            else if (e.NewValue == CheckState.Unchecked && item != null)
            {
                // The as cast gives null for the kind the item is not, so only the list that holds
                // it is affected.
                this.rule.Conditions.Remove(item as Condition);
                this.rule.Actions.Remove(item as Interfaces.Rules.Action);
            }
            this.ShowRuleText();
        }

        /// <summary>
        /// Edits the selected item's value with the editor that its EditorAttribute names; the item is ticked first
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.selectedList == null || this.selectedList.SelectedIndex == -1)
            {
                return;
            }
            // Ticking first raises ItemCheck, which creates the item when it is absent, so
            // FindItem below has an item to hand to the editor.
            this.selectedList.SetItemChecked(this.selectedList.SelectedIndex, true);
            Type type = this.GetItemType(this.selectedList, this.selectedList.SelectedIndex);
            object[] editors = type.GetCustomAttributes(typeof(EditorAttribute), true);
            // A type without exactly one EditorAttribute opens no editor; only the summary is
            // refreshed.
            if (editors.Length == 1)
            {
                EditorAttribute editorAttribute = (EditorAttribute)editors[0];
                RuleEditor editor = (RuleEditor)Activator.CreateInstance(editorAttribute.Type);
                editor.Parameters = editorAttribute.Parameters;
                editor.RuleItem = this.FindItem(type);
                // The editor receives the shared factory held by RulesEngine.
                editor.Execute(RulesEngine.factory);
            }
            this.ShowRuleText();
        }

        private void ShowRuleText()
        {
            // Also copies the trimmed name into the rule, so every refresh keeps the rule's name
            // in step with the text box.
            this.rule.Name = this.txtName.Text.Trim();
            this.lblRuleText.Text = MailNotificationUtils.GetRuleText(this.rule);
        }

        /// <summary>
        /// Refuses a rule without a name or action, or with an item whose value is not valid
        /// </summary>
        protected override bool AcceptDialog()
        {
            this.ShowRuleText();
            // Every item is checked for validity, but an invalid one is reported only after the
            // name and action checks pass.
            BaseRuleItem invalid = MailNotificationUtils.GetRuleItems(this.rule).Find(delegate(BaseRuleItem item) { return !item.ValidateItem(); });
            this.lblError.Text = string.Empty;
            if (this.rule.Name.Length == 0)
            {
                this.lblError.Text = "Enter a name for the rule.";
            }
            else if (this.rule.Actions.Count == 0)
            {
                this.lblError.Text = "Tick an action.";
            }
            else if (invalid != null)
            {
                this.lblError.Text = "Edit: " + MailNotificationUtils.GetItemText(invalid);
            }
            // A rule without conditions passes here, and RulesEngine treats an empty condition
            // list as holding for every message.
            return this.lblError.Text.Length == 0;
        }
    }
}
