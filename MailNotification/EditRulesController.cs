/*
 * Runs a rules-editing dialog through static handlers that work on an IEditRulesView and the
 * RulesManager it holds. ShowEditRulesForm creates the manager, loads the rules, and shows and
 * then returns the form. The other handlers receive that view, change RulesManager.Rules in place,
 * and refresh the displayed list. Edit and copy make deep copies by serializing a rule to XML and
 * back, passing the manager's condition and action types as extra types. SelectedRuleChanged sets
 * which commands are enabled from the selected index.
 */
using System;
using System.Windows.Forms;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.Shared.XML.CF;
using Quadarix.Windows.Forms.CF;

namespace Quadarix.MailNotification
{
  public class EditRulesController
  {
    public EditRulesController()
    {
    }

    /// <summary>
    /// Order matters here: RulesManager is assigned before LoadRules, and rules are loaded before
    /// DisplayRules. The first rule is selected only when the list is non-empty. ReturnForm runs
    /// once ShowForm returns.
    /// </summary>
    internal static void ShowEditRulesForm()
    {
      IEditRulesView form = (IEditRulesView)FormManager.GetForm(typeof(EditRulesForm));
      Cursor.Current = Cursors.WaitCursor;
      Settings.ValidLicense();
      form.RulesManager = new RulesManager();
      form.DPI = Controller.dpi;
      form.FormHeaderText = a.l("RABlAGYAaQBuAGUAZAAgAFIAdQBsAGUAcwA=");
      form.RulesManager.LoadRules();
      form.DisplayRules();
      if (form.RulesManager.Rules.Count != 0)
      {
        form.CurrentSelectedIndex = 0;
        form.DisplayRule(form.RulesManager.Rules[0]);
      }
      Cursor.Current = Cursors.Default;
      FormManager.ShowForm((Form)form);
      FormManager.ReturnForm((Form)form);
    }

    /// <summary>
    /// Refreshes the whole list before showing one rule, so the displayed positions match Rules
    /// after any change to it.
    /// </summary>
    private static void DisplayRule(IEditRulesView form, Rule rule)
    {
      form.DisplayRules();
      form.DisplayRule(rule);
    }

    internal static void NewRule(IEditRulesView form)
    {
      Rule rule = new Rule();
      RuleWizardForm wizard = (RuleWizardForm)FormManager.GetForm(typeof(RuleWizardForm), new object[] { rule, form.RulesManager });
      if (FormManager.ShowForm(wizard) == DialogResult.OK)
      {
        form.RulesManager.Rules.Add(rule);
        DisplayRule(form, rule);
      }
      FormManager.ReturnForm(wizard);
    }

    internal static void MoveRuleUp(IEditRulesView form, Rule rule)
    {
      // Inserting before the selection pushes the original one place right, so it is removed at
      // index+1. For example, index 2 in [A,B,C]: inserting C at 1 gives [A,C,B,C], and removing
      // at 3 gives [A,C,B].
      form.RulesManager.Rules.Insert(form.CurrentSelectedIndex - 1, rule);
      form.RulesManager.Rules.RemoveAt(form.CurrentSelectedIndex + 1);
      DisplayRule(form, rule);
    }

    internal static void MoveRuleToTop(EditRulesForm form, Rule rule)
    {
      // Inserting at 0 shifts the original to index+1, which is where it is removed.
      form.RulesManager.Rules.Insert(0, rule);
      form.RulesManager.Rules.RemoveAt(form.CurrentSelectedIndex + 1);
      DisplayRule(form, rule);
    }

    internal static void MoveRuleDown(IEditRulesView form, Rule rule)
    {
      // The copy goes after the next rule, and the original keeps its index. For example, index 0
      // in [A,B,C]: [A,B,A,C], then removing at 0 gives [B,A,C].
      form.RulesManager.Rules.Insert(form.CurrentSelectedIndex + 2, rule);
      form.RulesManager.Rules.RemoveAt(form.CurrentSelectedIndex);
      DisplayRule(form, rule);
    }

    internal static void MoveRuleToBottom(EditRulesForm form, Rule rule)
    {
      // Appending leaves the original at its current index, so it can be removed there.
      form.RulesManager.Rules.Insert(form.RulesManager.Rules.Count, rule);
      form.RulesManager.Rules.RemoveAt(form.CurrentSelectedIndex);
      DisplayRule(form, rule);
    }

    internal static void DeleteRule(IEditRulesView form, Rule rule)
    {
      form.RulesManager.Rules.Remove(rule);
      form.DisplayRules();
      // After the removal, the selection becomes -1 if the list is empty, stays at 0 if the first
      // rule was deleted, and otherwise moves to the previous rule.
      if (form.RulesManager.Rules.Count == 0)
      {
        form.CurrentSelectedIndex = -1;
      }
      else if (form.CurrentSelectedIndex == 0)
      {
        form.CurrentSelectedIndex = 0;
      }
      else
      {
        form.CurrentSelectedIndex = form.CurrentSelectedIndex - 1;
      }
    }

    internal static void RenameRule(IEditRulesView form, Rule rule)
    {
      MailNotificationUtils utils = new MailNotificationUtils();
      if (utils.RenameRule(rule, form.RulesManager))
      {
        DisplayRule(form, rule);
      }
    }

    internal static void CopyRule(IEditRulesView form, Rule rule)
    {
      // The wizard edits a deep copy, so the source rule stays unchanged. The copy's name gets a
      // suffix appended.
      rule = (Rule)XMLUtils.DeserializeXmlFromString(XMLUtils.SerializeXMLToString(rule, GetRuleItemTypes(form.RulesManager)), typeof(Rule), GetRuleItemTypes(form.RulesManager));
      rule.Name += a.l("IAAtACAAQwBvAHAAeQA=");
      RuleWizardForm wizard = (RuleWizardForm)FormManager.GetForm(typeof(RuleWizardForm), new object[] { rule, form.RulesManager });
      if (FormManager.ShowForm(wizard) == DialogResult.OK)
      {
        form.RulesManager.Rules.Add(rule);
      }
      DisplayRule(form, rule);
      FormManager.ReturnForm(wizard);
    }

    internal static void EditRule(IEditRulesView form, Rule rule)
    {
      Cursor.Current = Cursors.WaitCursor;
      // The backup and the index are taken before the wizard runs, because the wizard changes the
      // passed rule in place.
      Rule backup = (Rule)XMLUtils.DeserializeXmlFromString(XMLUtils.SerializeXMLToString(rule, GetRuleItemTypes(form.RulesManager)), typeof(Rule), GetRuleItemTypes(form.RulesManager));
      int index = form.RulesManager.Rules.IndexOf(rule);
      RuleWizardForm wizard = (RuleWizardForm)FormManager.GetForm(typeof(RuleWizardForm), new object[] { rule, form.RulesManager });
      if (FormManager.ShowForm(wizard) == DialogResult.Cancel)
      {
        // On Cancel the edited instance is swapped for the backup at the same position, which
        // undoes the wizard's changes. Any other result keeps the edits.
        form.RulesManager.Rules.RemoveAt(index);
        form.RulesManager.Rules.Insert(index, backup);
        DisplayRule(form, backup);
      }
      else
      {
        DisplayRule(form, rule);
      }
      FormManager.ReturnForm(wizard);
    }

    private static Type[] GetRuleItemTypes(RulesManager rulesManager)
    {
      // Conditions fill the start of the array and actions follow. For example, 2 conditions and 3
      // actions give 5 slots: 0–1 for conditions and 2–4 for actions.
      Type[] types = new Type[rulesManager.Conditions.Count + rulesManager.Actions.Count];
      for (int i = 0; i < rulesManager.Conditions.Count; i++)
      {
        types[i] = rulesManager.Conditions[i];
      }
      for (int i = rulesManager.Conditions.Count; i < rulesManager.Actions.Count + rulesManager.Conditions.Count; i++)
      {
        types[i] = rulesManager.Actions[i - rulesManager.Conditions.Count];
      }
      return types;
    }

    internal static void SelectedRuleChanged(IEditRulesView form, int index)
    {
      bool hasSelection = index != -1;
      // Moving down needs a selection that is not the last row. Moving up only needs index > 0,
      // which already rules out -1. With 3 rules and index 2, down is disabled and up is enabled.
      bool canMoveDown = hasSelection && index < form.RulesManager.Rules.Count - 1;
      bool canMoveUp = index > 0;
      form.SetCopyRuleEnabled(hasSelection);
      form.SetDeleteRuleEnabled(hasSelection);
      form.SetMoveRuleDownEnabled(canMoveDown);
      form.SetMoveRuleToBottomEnabled(canMoveDown);
      form.SetMoveRuleUpEnabled(canMoveUp);
      form.SetMoveRuleToTopEnabled(canMoveUp);
      form.SetNewRuleEnabled(true);
      form.SetRenameRuleEnabled(hasSelection);
      form.SetEditRuleEnabled(hasSelection);
    }
  }
}
