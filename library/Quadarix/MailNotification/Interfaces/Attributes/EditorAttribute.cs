/*
 * Holds a Type and an optional argument array as attribute data.
 */
using System;

namespace Quadarix.MailNotification.Interfaces.Attributes
{
    public class EditorAttribute : Attribute
    {
        private Type _type;
        private object[] _parameters;

        /// <summary>
        /// Leaves Parameters null.
        /// </summary>
        public EditorAttribute(Type type)
        {
            this.Type = type;
        }

        /// <summary>
        /// A call with only a type binds to the single-argument constructor, so this one runs only
        /// when arguments follow the type and Parameters is then never null.
        /// </summary>
        public EditorAttribute(Type type, params object[] parameters)
        {
            this.Type = type;
            this.Parameters = parameters;
        }

        public Type Type
        {
            set { this._type = value; }
            get { return this._type; }
        }

        public object[] Parameters
        {
            set { this._parameters = value; }
            get { return this._parameters; }
        }
    }
}
