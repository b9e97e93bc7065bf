namespace Quadarix.MailNotification.Editors.Address
{
    /// <summary>
    /// Which of a contact's addresses the address editor offers
    /// </summary>
    public enum AddressType
    {
        /// <summary>
        /// Both kinds are offered: e-mail addresses and phone numbers alike.
        /// </summary>
        All,
        EmailOnly,
        SMSOnly
    }
}
