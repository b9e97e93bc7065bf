namespace Quadarix.MailNotification.Editors.Address
{
    /// <summary>
    /// Captions for the contacts grid, and the column names the filter's RowFilter is built from.
    /// </summary>
    internal static class AddressEditorConstants
    {
        internal const string NAME_TEXT = "Name";
        internal const string EMAIL_TXT = "E-mail";
        internal const string PHONE_TXT = "Phone";
        /// <summary>
        /// One column carries both kinds of address.
        /// </summary>
        internal const string EMAIL_PHONE_COL_HDR_TEXT = "E-mail/Phone";
        // the column that holds an address's type, shown without a header
        internal const string EMPTY = " ";
        internal const string TYPE_TEXT = EMPTY;
        // RowFilter: {0} the escaped filter text, {1} the e-mail/phone column
        internal const string FILTER_STR = "[" + NAME_TEXT + "] LIKE '*{0}*' OR [{1}] LIKE '*{0}*'";
    }
}
