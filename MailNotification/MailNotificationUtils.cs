/*
 * Helpers for the rule screens: renaming a rule through an InputForm, turning a rule's conditions
 * and actions into display text, and converting between lists and the '; '-joined text that the
 * editors show.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.Windows.Forms.CF;
using Quadarix.Windows.Forms.CF.Interfaces;

namespace Quadarix.MailNotification
{
    internal class MailNotificationUtils
    {
        /// <summary>
        /// Asks for a new name for the rule; an empty name, or one that another rule has, is refused
        /// </summary>
        internal bool RenameRule(Rule rule, RulesManager rulesManager)
        {
            IInputView input = (IInputView)FormManager.GetForm(typeof(InputForm));
            ((Form)input).Text = "Rename Rule";
            input.Input = rule.Name;
            bool renamed = false;
            if (FormManager.ShowForm((Form)input) == DialogResult.OK)
            {
                string name = input.Input.Trim();
                // The rule itself is left out of the duplicate check, so confirming its own name
                // succeeds. Names compare case-sensitively, so 'Work' and 'work' can coexist.
                renamed = name.Length != 0 && !rulesManager.Rules.Exists(delegate(Rule other) { return other != rule && other.Name == name; });
                if (renamed)
                {
                    rule.Name = name;
                }
            }
            FormManager.ReturnForm((Form)input);
            return renamed;
        }

        internal static List<BaseRuleItem> GetRuleItems(Rule rule)
        {
            // Conditions come first, then actions, which is the order GetRuleText prints them in.
            List<BaseRuleItem> items = new List<BaseRuleItem>(rule.Conditions.ToArray());
            items.AddRange(rule.Actions.ToArray());
            return items;
        }

        internal static string GetItemText(BaseRuleItem item)
        {
            string start, link, end;
            item.GetDisplayText(out start, out link, out end);
            // Joins the three parts with single spaces. An empty middle part leaves a double space
            // that Replace folds: 'from', '', 'x' gives 'from  x', then 'from x'.
            return (start.Trim() + " " + link.Trim() + " " + end.Trim()).Replace("  ", " ").Trim();
        }

        /// <summary>
        /// The rule as text: the display text of each condition, then of each action, one a line
        /// </summary>
        internal static string GetRuleText(Rule rule)
        {
            StringBuilder text = new StringBuilder();
            foreach (BaseRuleItem item in GetRuleItems(rule))
            {
                text.AppendLine(GetItemText(item));
            }
            return text.ToString();
        }

        internal static List<string> SplitList(string text)
        {
            List<string> values = new List<string>();
            // Splitting an empty string yields one empty piece, which the length test drops, so ''
            // gives an empty list.
            foreach (string value in text.Split(';'))
            {
                if (value.Trim().Length != 0)
                {
                    values.Add(value.Trim());
                }
            }
            return values;
        }

        internal static string JoinList(List<string> values)
        {
            return string.Join("; ", values.ToArray());
        }
    }
}
