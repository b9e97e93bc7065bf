/*
 * Named rule holding a list of conditions, a list of actions and an enabled flag; ToString returns
 * the name.
 */
using System;
using System.Collections.Generic;

namespace Quadarix.MailNotification.Interfaces.Rules
{
    public class Rule
    {
        private string _name;
        /// <summary>
        /// Both lists start empty rather than null, but the setters accept any list, including
        /// null.
        /// </summary>
        private List<Condition> conditions = new List<Condition>();
        private List<Action> actions = new List<Action>();
        /// <summary>
        /// A new rule is enabled until set otherwise.
        /// </summary>
        private bool enabled = true;

        public Rule()
        {
            // Name starts as an empty string, so ToString on a freshly made rule returns empty
            // rather than null.
            this.Name = string.Empty;
        }

        public string Name
        {
            set { this._name = value; }
            get { return this._name; }
        }

        public List<Condition> Conditions
        {
            set { conditions = value; }
            get { return conditions; }
        }

        public List<Action> Actions
        {
            set { actions = value; }
            get { return actions; }
        }

        public bool Enabled
        {
            set { this.enabled = value; }
            get { return this.enabled; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
