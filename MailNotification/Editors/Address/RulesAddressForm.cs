/*
 * A dialog in which the addresses live only as ';'-separated text in txtAddresses. The Addresses
 * property splits and joins that text, so each read yields a new list. An AddressEditorController,
 * made for the given AddressType, holds the contacts view, its table style and the filtering, and
 * the form passes it the filter text and the grid width. Add copies the e-mail/phone value of the
 * grid's current row into the text and skips a value that is already there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quadarix.MailNotification.Editors.Address
{
    /// <summary>
    /// Edits a rule's addresses: typed, ';'-separated, or picked from the contacts, which the filter narrows
    /// </summary>
    internal class RulesAddressForm : DialogForm, IAddressRuleItem, IAddressView
    {
        private AddressEditorController controller;
        private Label lblAddressField = new Label();
        private TextBox txtAddresses = new TextBox();
        private TextBox txtFilter = new TextBox();
        private DataGrid dgContacts = new DataGrid();
        private Button btnAdd = new Button();

        public RulesAddressForm(AddressType addressType)
        {
            this.controller = new AddressEditorController(addressType);
            this.Text = "Addresses";
            this.AddControl(this.lblAddressField, "lblAddressField", 4, 4, 232, 16);
            this.AddControl(this.txtAddresses, "txtAddresses", 4, 22, 232, 20);
            this.AddControl(new Label(), "lblFilter", 4, 50, 40, 16);
            this.AddControl(this.txtFilter, "txtFilter", 48, 48, 188, 20);
            this.AddControl(this.dgContacts, "dgContacts", 4, 74, 232, 190);
            this.AddControl(this.btnAdd, "btnAdd", 4, 272, 72, 24);
            this.Controls["lblFilter"].Text = "Filter:";
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.dgContacts.TableStyles.Add(this.controller.TableStyle);
            this.dgContacts.DataSource = this.controller.ContactsDataView;
            this.dgContacts.Resize += new EventHandler(this.dgContacts_Resize);
            this.txtFilter.TextChanged += new EventHandler(this.txtFilter_TextChanged);
            // Called once directly so the columns are sized to the grid before any Resize event
            // fires.
            this.dgContacts_Resize(this, EventArgs.Empty);
        }

        private void dgContacts_Resize(object sender, EventArgs e)
        {
            this.controller.Resize(this.dgContacts.ClientSize.Width, SystemInformation.VerticalScrollBarWidth);
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // The caret is saved, and focus and caret are restored after filtering, so typing
            // continues at the same spot even if the grid update moved them.
            int caret = this.txtFilter.SelectionStart;
            this.controller.Filter(this.txtFilter.Text);
            this.txtFilter.Focus();
            this.txtFilter.SelectionStart = caret;
        }

        /// <summary>
        /// Adds the address of the contact picked in the grid
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            int row = this.dgContacts.CurrentRowIndex;
            // CurrentRowIndex is -1 when no row is current; the upper check keeps the row inside
            // the filtered view.
            if (row >= 0 && row < this.controller.ContactsDataView.Count)
            {
                string address = (string)this.controller.ContactsDataView[row][this.controller.EmailPhoneColumnText];
                List<string> addresses = this.Addresses;
                // Contains compares the exact text, so two addresses that differ only in case are
                // both kept.
                if (!addresses.Contains(address))
                {
                    addresses.Add(address);
                }
                // Writing the list back also tidies the text: 'a@x;;b@x ' with c@x added becomes
                // 'a@x; b@x; c@x'.
                this.Addresses = addresses;
            }
        }

        #region IAddressRuleItem Members

        public List<string> Addresses
        {
            get { return MailNotificationUtils.SplitList(this.txtAddresses.Text); }
            set { this.txtAddresses.Text = MailNotificationUtils.JoinList(value); }
        }

        #endregion

        #region IAddressView Members

        public string AddressField
        {
            get { return this.lblAddressField.Text; }
            set { this.lblAddressField.Text = value; }
        }

        #endregion
    }
}
