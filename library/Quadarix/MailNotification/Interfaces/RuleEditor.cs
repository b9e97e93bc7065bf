using Quadarix.MailNotification.Interfaces.Rules;

namespace Quadarix.MailNotification.Interfaces
{
    /// <summary>
    /// Edits the value of a rule item; named with its parameters by the item's EditorAttribute
    /// </summary>
    public abstract class RuleEditor
    {
        private object[] _parameters;
        private BaseRuleItem _ruleItem;

        public object[] Parameters
        {
            set { this._parameters = value; }
            get { return this._parameters; }
        }

        public BaseRuleItem RuleItem
        {
            set { this._ruleItem = value; }
            get { return this._ruleItem; }
        }

        /// <summary>
        /// Parameters and RuleItem stay null until the caller sets them, so set both before calling
        /// Execute.
        /// </summary>
        public abstract void Execute(IFactory factory);
    }
}
