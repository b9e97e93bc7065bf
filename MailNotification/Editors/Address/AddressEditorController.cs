/*
 * Builds the contacts grid data for the address editor: one DataTable with name, address and a
 * third blank column, a DataView over it for filtering, and a DataGridTableStyle describing the
 * same columns. The AddressType given at construction decides which contact fields become rows and
 * also picks the address column's header text. The constructor fixes the order of work: type, then
 * header text, then table and style, then rows, then view, because the table's column names and
 * the style's mapping names reuse that header text. Callers then fit the name column with Resize
 * and narrow the visible rows with Filter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Engine;

namespace Quadarix.MailNotification.Editors.Address
{
    internal class AddressEditorController
    {
        private DataGridTableStyle tableStyle;
        private DataTable contactsDT;
        private DataView contactsDV;
        private AddressType addressType;
        /// <summary>
        /// This text is at once the address column's name in the table and its mapping name and
        /// header in the style; AddContact, Resize and the filter string all look the column up by
        /// it.
        /// </summary>
        private string emailPhoneColumnText;

        internal AddressEditorController(AddressType addressType)
        {
            this.addressType = addressType;
            emailPhoneColumnText = GetPhoneColumnHeaderText();
            GetContacts();
        }

        internal DataGridTableStyle TableStyle
        {
            get
            {
                return this.tableStyle;
            }
        }

        internal DataTable ContactsDataTable
        {
            get
            {
                return this.contactsDT;
            }
        }

        internal DataView ContactsDataView
        {
            get
            {
                return this.contactsDV;
            }
        }

        internal string EmailPhoneColumnText
        {
            get
            {
                return this.emailPhoneColumnText;
            }
        }

        private void GetContacts()
        {
            CreateDataTable();
            LoadContacts();
            // The view is created only after the rows are loaded. Filter works through this view
            // alone, so the table keeps every row.
            this.contactsDV = new DataView(this.contactsDT);
        }

        private void LoadContacts()
        {
            List<IContact> contacts = RulesEngine.factory.GetContacts();
            foreach (IContact c in contacts)
            {
                AddEmailInfoToDataTable(c);
            }
        }

        /// <summary>
        /// The column keys must match those created in CreateDataTable; the third column is left at
        /// its default.
        /// </summary>
        private void AddContact(string name, string phoneOrEmailValue, string category)
        {
            DataRow row = this.contactsDT.NewRow();
            row[AddressEditorConstants.NAME_TEXT] = name;
            row[this.emailPhoneColumnText] = phoneOrEmailValue;
            row[AddressEditorConstants.TYPE_TEXT] = category;
            this.contactsDT.Rows.Add(row);
        }

        /// <summary>
        /// One contact can yield several rows, one for each non-empty number or address that the
        /// type allows. For example, in All mode a contact with a mobile number and two email
        /// addresses adds three rows, all sharing its FileAs name. A contact with nothing that
        /// matches adds no row.
        /// </summary>
        private void AddEmailInfoToDataTable(IContact c)
        {
            string dispName = string.Empty;
            string value = string.Empty;
            string type = string.Empty;
            bool added = false;

            dispName = c.FileAs;

            if (this.addressType == AddressType.All || this.addressType == AddressType.SMSOnly)
            {
                if (!string.IsNullOrEmpty(c.MobileTelephoneNumber))
                {
                    value = c.MobileTelephoneNumber;
                    type = AddressEditorConstants.PHONE_TXT;
                    AddContact(dispName, value, type);
                    added = true;
                }
            }

            if (this.addressType == AddressType.All || this.addressType == AddressType.EmailOnly)
            {
                if (!string.IsNullOrEmpty(c.Email1Address))
                {
                    value = c.Email1Address;
                    type = AddressEditorConstants.EMAIL_TXT;
                    AddContact(dispName, value, type);
                    added = true;
                }

                if (!string.IsNullOrEmpty(c.Email2Address))
                {
                    value = c.Email2Address;
                    type = AddressEditorConstants.EMAIL_TXT;
                    AddContact(dispName, value, type);
                    added = true;
                }

                if (!string.IsNullOrEmpty(c.Email3Address))
                {
                    value = c.Email3Address;
                    type = AddressEditorConstants.EMAIL_TXT;
                    AddContact(dispName, value, type);
                    added = true;
                }
            }

            if (!added)
            {
                value = "";
                type = "";
            }
        }

        private void CreateDataTable()
        {
            // create the contact table style
            DataGridTableStyle contactsTypeDG = new DataGridTableStyle();
            // The style's mapping name equals the table name set below, which is what lets a
            // DataGrid bound to this table apply these column styles.
            contactsTypeDG.MappingName = AddressEditorConstants.EMPTY;

            // name column styles
            DataGridTextBoxColumn nameDG = new DataGridTextBoxColumn();
            // these are the associations with the columns in the data set
            nameDG.MappingName = AddressEditorConstants.NAME_TEXT;
            nameDG.HeaderText = AddressEditorConstants.NAME_TEXT;
            nameDG.Width = 85;
            // add the created column style to the table style
            contactsTypeDG.GridColumnStyles.Add(nameDG);

            // address column styles
            DataGridTextBoxColumn addressDG = new DataGridTextBoxColumn();
            // this will associate this particular column style with a column in the data set
            addressDG.MappingName = this.emailPhoneColumnText;
            addressDG.HeaderText = this.emailPhoneColumnText;
            addressDG.Width = 100;
            //  add the created column style to the table style
            contactsTypeDG.GridColumnStyles.Add(addressDG);

            // Select column styles
            DataGridTextBoxColumn radioDG = new DataGridTextBoxColumn();
            // this will associate this particular column style with a column in the data set
            radioDG.MappingName = AddressEditorConstants.EMPTY;
            radioDG.HeaderText = AddressEditorConstants.EMPTY;
            radioDG.Width = 30;
            // add the created column style to the table style
            contactsTypeDG.GridColumnStyles.Add(radioDG);

            this.tableStyle = contactsTypeDG;

            // set up the data table
            this.contactsDT = new DataTable();
            //  table name
            this.contactsDT.TableName = AddressEditorConstants.EMPTY;
            //  name column
            this.contactsDT.Columns.Add(AddressEditorConstants.NAME_TEXT, typeof(string));
            //  address or phone number column
            this.contactsDT.Columns.Add(this.emailPhoneColumnText, typeof(string));
            //  empty column
            this.contactsDT.Columns.Add(AddressEditorConstants.EMPTY, typeof(string));
        }

        /// <summary>
        /// Any AddressType other than the three handled here leaves the result as an empty string.
        /// </summary>
        private string GetPhoneColumnHeaderText()
        {
            string value = string.Empty;

            switch (this.addressType)
            {
                case AddressType.All:
                    value = AddressEditorConstants.EMAIL_PHONE_COL_HDR_TEXT;
                    break;
                case AddressType.EmailOnly:
                    value = AddressEditorConstants.EMAIL_TXT;
                    break;
                case AddressType.SMSOnly:
                    value = AddressEditorConstants.PHONE_TXT;
                    break;
            }

            return value;
        }

        internal void Resize(int controlWidth, int scrollBarWidth)
        {
            // Gives the name column whatever width remains after the other two columns, a margin
            // of 5 and the scroll bar. With the initial widths of 30 and 100, a 240-wide control
            // and a 13-wide scroll bar give 240 - (30 + 100 + 5 + 13) = 92.
            this.TableStyle.GridColumnStyles[AddressEditorConstants.NAME_TEXT].Width = controlWidth - (this.TableStyle.GridColumnStyles[AddressEditorConstants.EMPTY].Width +
                this.TableStyle.GridColumnStyles[this.emailPhoneColumnText].Width + 5 + scrollBarWidth);
        }

        internal void Filter(string filterText)
        {
            // Null, empty or whitespace-only text clears the filter so all rows show. Otherwise
            // the escaped text and the address column name are substituted into FILTER_STR.
            if (!string.IsNullOrEmpty(filterText) && filterText.Trim() != string.Empty)
            {
                ContactsDataView.RowFilter = string.Format(AddressEditorConstants.FILTER_STR, EscapeFilterValue(filterText), this.EmailPhoneColumnText);
            }
            else
            {
                ContactsDataView.RowFilter = string.Empty;
            }
        }

        /// <summary>
        /// Prepares user text for a quoted DataView row filter literal. Single quotes are doubled,
        /// and the wildcard and bracket characters are wrapped in brackets so they match literally;
        /// for example it's* becomes it''s[*].
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\'':
                        sb.Append("''");
                        break;
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(ch).Append(']');
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
