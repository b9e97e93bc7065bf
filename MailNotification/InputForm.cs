using System.Drawing;
using System.Windows.Forms;
using Quadarix.Windows.Forms.CF.Interfaces;

namespace Quadarix.MailNotification
{
    /// <summary>
    /// Asks for one line of text; the caption says what is asked
    /// </summary>
    internal class InputForm : DialogForm, IInputView
    {
        private TextBox txtInput = new TextBox();

        /// <summary>
        /// No caption or label is set here; callers set Text to the question and read Input after
        /// OK.
        /// </summary>
        public InputForm()
        {
            this.AddControl(this.txtInput, "txtInput", 4, 8, 232, 20);
            this.ClientSize = new Size(240, 64);
        }

        #region IInputView Members

        public string Input
        {
            get { return this.txtInput.Text; }
            set { this.txtInput.Text = value; }
        }

        #endregion
    }
}
