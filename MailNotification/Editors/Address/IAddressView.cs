namespace Quadarix.MailNotification.Editors.Address
{
    /// <summary>
    /// Lets the caller set the label shown above the addresses.
    /// </summary>
    public interface IAddressView
    {
        /// <summary>
        /// The label of the address field: "TO" or "From"
        /// </summary>
        string AddressField { get; set; }
    }
}
