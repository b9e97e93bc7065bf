/*
 * A fixed-size modal dialog base that derived forms extend. OK sets DialogResult to OK only when
 * the overridable AcceptDialog returns true, so a derived form can keep the dialog open on bad
 * input. Cancel closes it through its preset DialogResult. Derived forms place their own controls
 * with AddControl, which sets name, location and size before adding each control to the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quadarix.MailNotification
{
    /// <summary>
    /// A small modal form with OK and Cancel keys; OK closes it only when AcceptDialog allows
    /// </summary>
    internal class DialogForm : Form
    {
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public DialogForm()
        {
            this.ClientSize = new Size(240, 300);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.btnOK.Text = "OK";
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.AddControl(this.btnOK, "btnOK", 84, 272, 72, 24);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Giving the button a DialogResult lets a click close a modal form as Cancel without a
            // handler.
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AddControl(this.btnCancel, "btnCancel", 162, 272, 72, 24);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // When AcceptDialog returns false, DialogResult stays unset and the modal form remains
            // open.
            if (this.AcceptDialog())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        protected virtual bool AcceptDialog()
        {
            return true;
        }

        protected void AddControl(Control control, string name, int x, int y, int width, int height)
        {
            control.Name = name;
            control.Location = new Point(x, y);
            control.Size = new Size(width, height);
            this.Controls.Add(control);
        }
    }
}
