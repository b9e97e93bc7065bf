/*
 * The rules screen as a view: the RulesManager to show, the DPI used for scaling, the header text
 * and the selected index. It also offers calls to redraw all rules or select one, and one switch
 * per menu command to enable or disable that command.
 */
using Quadarix.MailNotification.Interfaces.Rules;

namespace Quadarix.MailNotification
{
    internal interface IEditRulesView
    {
        RulesManager RulesManager { get; set; }
        int DPI { set; }
        string FormHeaderText { set; }
        int CurrentSelectedIndex { get; set; }

        void DisplayRules();
        void DisplayRule(Rule rule);

        void SetNewRuleEnabled(bool enabled);
        void SetEditRuleEnabled(bool enabled);
        void SetCopyRuleEnabled(bool enabled);
        void SetRenameRuleEnabled(bool enabled);
        void SetDeleteRuleEnabled(bool enabled);
        void SetMoveRuleUpEnabled(bool enabled);
        void SetMoveRuleDownEnabled(bool enabled);
        void SetMoveRuleToTopEnabled(bool enabled);
        void SetMoveRuleToBottomEnabled(bool enabled);
    }
}
