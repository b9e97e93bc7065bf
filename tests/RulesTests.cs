/*
 * Tests rule management and its screens. The first test saves a rule through RulesManager and
 * reads it back with a new instance. The second drives the rules screen by its menu, answering
 * each dialog that a menu item opens with the next queued step. The third drives the rule wizard's
 * checks and the editor it opens for a condition. Queued steps are used in the order the dialogs
 * appear, so the order of Answer calls must match the order of clicks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quadarix.MailNotification;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.RuleItems.Actions;
using Quadarix.MailNotification.RuleItems.Conditions;
using Quadarix.Windows.Forms.CF;
using Xunit;

namespace MailNotification.Tests
{
    public class RulesTests : TestBase
    {
        [Fact]
        public void RulesManagerListsTheItemsByDescriptionAndKeepsRulesWithTheirValues()
        {
            RulesManager rulesManager = new RulesManager();
            // Conditions and Actions expose the item types in exactly this order; the third test
            // relies on the wizard's condition list following the same order.
            Assert.Equal(new Type[] { typeof(BetweenTimeCondition), typeof(FromAddressCondition), typeof(MessageImportanceCondition), typeof(ToAddressCondition),
                typeof(DayOfWeekCondition), typeof(MessageStoreCondition), typeof(InAppointmentCondition), typeof(NotInAppointmentCondition),
                typeof(BodyContainsWord), typeof(SubjectContainsWord), typeof(SubjectOrBodyContainsWord) }, rulesManager.Conditions);
            Assert.Equal(new Type[] { typeof(DisplayNotificationAction) }, rulesManager.Actions);

            // The rule gets many kinds of condition with values set, so comparing rule texts after
            // loading checks that each value survived the save.
            Rule rule = SubjectRule("Everything", "lunch");
            rule.Enabled = false;
            rule.Conditions.Add(new BetweenTimeCondition { StartTime = DateTime.Today.AddHours(9), EndTime = DateTime.Today.AddHours(17) });
            rule.Conditions.Add(new DayOfWeekCondition { ValidDays = new List<DayOfWeek> { DayOfWeek.Monday } });
            rule.Conditions.Add(new MessageImportanceCondition { Importance = Importance.High });
            rule.Conditions.Add(new MessageStoreCondition { MessageStoreNames = new List<string> { "Work" } });
            rule.Conditions.Add(new FromAddressCondition { Addresses = new List<string> { "anna@example.com" } });
            rule.Conditions.Add(new InAppointmentCondition());
            bool saved = false;
            // RulesSaved is static, so the handler is removed again right after saving and does
            // not outlive this test.
            EventHandler onSaved = delegate { saved = true; };
            RulesManager.RulesSaved += onSaved;
            rulesManager.Rules = new List<Rule> { rule };
            rulesManager.SaveRules();
            RulesManager.RulesSaved -= onSaved;

            // A separate instance has to read the rules back from the saved file rather than from
            // memory.
            RulesManager loaded = new RulesManager();
            loaded.LoadRules();
            Assert.True(saved);
            Assert.Equal("Everything", loaded.Rules[0].Name);
            Assert.False(loaded.Rules[0].Enabled);
            // Comparing the generated texts checks every condition's values at once.
            Assert.Equal(MailNotificationUtils.GetRuleText(rule), MailNotificationUtils.GetRuleText(loaded.Rules[0]));
        }

        [Fact]
        public void RulesScreenEditsTheRulesAndSavesThemOnClose()
        {
            SaveRules(SubjectRule("Lunch", "lunch"), SubjectRule("Tea", "tea"));
            // This step runs on the rules screen. Each menu click that opens a dialog blocks
            // inside this step while Idle hands that dialog the next queued step.
            Answer<EditRulesForm>(delegate(EditRulesForm form)
            {
                ListView rules = Find<ListView>(form, "lvRules");
                // Lists each rule's name, adding (off) when it is unticked and * on the selected
                // one, so one string shows order, state and selection.
                Func<string> names = delegate
                {
                    List<string> texts = new List<string>();
                    foreach (ListViewItem item in rules.Items)
                    {
                        texts.Add(item.Text + (item.Checked ? "" : " (off)") + (item.Selected ? "*" : ""));
                    }
                    return string.Join(", ", texts.ToArray());
                };
                // The first rule starts selected, and its text shows below the list.
                Assert.Equal("Lunch*, Tea", names());
                Assert.Contains("with lunch in the subject", Find<Label>(form, "lblRuleText").Text);
                Assert.False(FindMenuItem(form, "Move Up").Enabled);
                // Answered by the first wizard step, which names the rule Invoices and ticks its
                // action. The new rule goes to the end and becomes selected.
                FindMenuItem(form, "New...").PerformClick();
                Assert.Equal("Lunch, Tea, Invoices*", names());
                Assert.False(FindMenuItem(form, "Move Down").Enabled);
                Assert.True(FindMenuItem(form, "Move to Top").Enabled);
                // The second wizard step accepts the copy unchanged. The copy is added after the
                // original, with a name that starts with Invoices but differs from it.
                FindMenuItem(form, "Copy...").PerformClick();
                Rule copy = form.RulesManager.Rules[3];
                Assert.True(copy.Name.StartsWith("Invoices") && copy.Name != "Invoices");
                Assert.Equal(MailNotificationUtils.GetRuleText(form.RulesManager.Rules[2]), MailNotificationUtils.GetRuleText(copy));
                // The first two renames are answered with Tea, a name already taken, and with a
                // blank. Both leave the copy's name as it was.
                FindMenuItem(form, "Rename...").PerformClick();
                FindMenuItem(form, "Rename...").PerformClick();
                Assert.Equal("Lunch, Tea, Invoices, " + copy.Name + "*", names());
                // The third rename, Receipts, is accepted.
                FindMenuItem(form, "Rename...").PerformClick();
                Assert.Equal("Lunch, Tea, Invoices, Receipts*", names());
                // The wizard opened by Edit is changed and then cancelled, so the rules stay as
                // they were.
                FindMenuItem(form, "Edit...").PerformClick();
                Assert.Equal("Lunch, Tea, Invoices, Receipts*", names());
                // Trace: Move to Top gives Receipts, Lunch, Tea, Invoices, and Move Down then
                // gives the order asserted below.
                FindMenuItem(form, "Move to Top").PerformClick();
                FindMenuItem(form, "Move Down").PerformClick();
                Assert.Equal("Lunch, Receipts*, Tea, Invoices", names());
                // Move to Bottom gives Lunch, Tea, Invoices, Receipts, and Move Up puts Receipts
                // back before Invoices.
                FindMenuItem(form, "Move to Bottom").PerformClick();
                FindMenuItem(form, "Move Up").PerformClick();
                Assert.Equal("Lunch, Tea, Receipts*, Invoices", names());
                // Deleting the third rule moves the selection to the one before it, Tea. Deleting
                // the first rule below leaves the new first rule selected.
                FindMenuItem(form, "Delete").PerformClick();
                Assert.Equal("Lunch, Tea*, Invoices", names());
                form.CurrentSelectedIndex = 0;
                FindMenuItem(form, "Delete").PerformClick();
                Assert.Equal("Tea*, Invoices", names());
                // Unticking Invoices disables it, which the reload at the end checks.
                rules.Items[1].Checked = false;
                FindMenuItem(form, "Debug Settings...").PerformClick();
                // With nothing selected, New is the only one of these items that stays enabled.
                form.CurrentSelectedIndex = -1;
                Assert.False(FindMenuItem(form, "Edit...").Enabled || FindMenuItem(form, "Delete").Enabled || FindMenuItem(form, "Copy...").Enabled);
                Assert.True(FindMenuItem(form, "New...").Enabled);
                form.Close();
            });
            Answer<RuleWizardForm>(delegate(RuleWizardForm wizard)
            {
                Find<TextBox>(wizard, "txtName").Text = "Invoices";
                Find<CheckedListBox>(wizard, "clbActions").SetItemChecked(0, true);
                Click(wizard, "btnOK");
            });
            Answer<RuleWizardForm>(delegate(RuleWizardForm wizard) { Click(wizard, "btnOK"); });
            Answer<InputForm>(delegate(InputForm input) { input.Input = "Tea"; Click(input, "btnOK"); });
            Answer<InputForm>(delegate(InputForm input) { input.Input = " "; Click(input, "btnOK"); });
            Answer<InputForm>(delegate(InputForm input) { input.Input = "Receipts"; Click(input, "btnOK"); });
            Answer<RuleWizardForm>(delegate(RuleWizardForm wizard)
            {
                Find<TextBox>(wizard, "txtName").Text = "Changed";
                Find<CheckedListBox>(wizard, "clbActions").SetItemChecked(0, false);
                Click(wizard, "btnCancel");
            });
            Answer<DebugSettingsForm>(delegate(DebugSettingsForm debugSettings) { debugSettings.Close(); });
            // Run shows the screen and returns once it closes. It then fails if any step failed or
            // was never used.
            Run(EditRulesController.ShowEditRulesForm);

            // Tea comes first and enabled, and Invoices second and disabled, so the moves, deletes
            // and tick were all saved on close.
            RulesManager reloaded = new RulesManager();
            reloaded.LoadRules();
            Assert.Equal("Tea", reloaded.Rules[0].Name);
            Assert.Equal("Invoices", reloaded.Rules[1].Name);
            Assert.True(reloaded.Rules[0].Enabled);
            Assert.False(reloaded.Rules[1].Enabled);
        }

        [Fact]
        public void RuleWizardRefusesAnIncompleteRuleAndEditsItemsWithTheirEditors()
        {
            Rule rule = new Rule();
            RulesManager rulesManager = new RulesManager();
            // The wizard's condition list follows the order of RulesManager.Conditions, so these
            // indexes locate items in it.
            int subject = rulesManager.Conditions.IndexOf(typeof(SubjectContainsWord));
            int meeting = rulesManager.Conditions.IndexOf(typeof(InAppointmentCondition));
            Answer<RuleWizardForm>(delegate(RuleWizardForm wizard)
            {
                CheckedListBox conditions = Find<CheckedListBox>(wizard, "clbConditions");
                Assert.Equal("with word(s) in the subject", conditions.Items[subject]);
                // Each press of OK reports one problem and keeps the wizard open. The problems
                // come in turn: a missing name, then no ticked action, then the subject condition
                // that still has no words.
                Click(wizard, "btnOK");
                Assert.Equal("Enter a name for the rule.", Find<Label>(wizard, "lblError").Text);
                Find<TextBox>(wizard, "txtName").Text = "Urgent";
                // Ticking and then unticking the meeting condition leaves only the subject
                // condition, as the final Single check confirms.
                conditions.SetItemChecked(meeting, true);
                conditions.SetItemChecked(subject, true);
                conditions.SetItemChecked(meeting, false);
                Click(wizard, "btnOK");
                Assert.Equal("Tick an action.", Find<Label>(wizard, "lblError").Text);
                Find<CheckedListBox>(wizard, "clbActions").SetItemChecked(0, true);
                Click(wizard, "btnOK");
                Assert.Equal("Edit: with word(s) in the subject", Find<Label>(wizard, "lblError").Text);
                conditions.SelectedIndex = subject;
                // Edit opens the condition's editor, the InputForm answered by the next step, and
                // the rule text then shows the words entered.
                Click(wizard, "btnEdit");
                Assert.Equal("with urgent or invoice in the subject" + Environment.NewLine + "display a notification" + Environment.NewLine, Find<Label>(wizard, "lblRuleText").Text);
                Click(wizard, "btnOK");
            });
            Answer<InputForm>(delegate(InputForm input)
            {
                Assert.Equal("Words in the Subject", input.Text);
                // The input is split at the semicolon and the space after it is dropped, which
                // gives two words.
                input.Input = "urgent; invoice";
                Click(input, "btnOK");
            });
            // The wizard is created through FormManager with the rule and the manager as its
            // arguments, and it must close with OK.
            Run(delegate { Assert.Equal(DialogResult.OK, FormManager.ShowForm(FormManager.GetForm(typeof(RuleWizardForm), new object[] { rule, rulesManager }))); });
            Assert.Equal("Urgent", rule.Name);
            Assert.Equal(new List<string> { "urgent", "invoice" }, ((SubjectContainsWord)Assert.Single(rule.Conditions)).Words);
        }
    }
}
