using System;
using System.Windows.Forms;

namespace Quadarix.Windows.Forms.CF
{
    /// <summary>
    /// Makes, shows and returns the application's forms
    /// </summary>
    public static class FormManager
    {
        public static Form GetForm(Type type)
        {
            return GetForm(type, null);
        }

        public static Form GetForm(Type type, object[] parameters)
        {
            // The parameters must match a constructor of type, and null selects the parameterless
            // one. A type that is not a Form makes the cast throw.
            return (Form)Activator.CreateInstance(type, parameters);
        }

        /// <summary>
        /// Shows the form modal and returns how it was closed
        /// </summary>
        public static DialogResult ShowForm(Form form)
        {
            return form.ShowDialog();
        }

        public static void ReturnForm(Form form)
        {
            // The form is disposed, so it must not be shown again after this call.
            form.Dispose();
        }
    }
}
