/*
 * Read-only contact data: a mobile number, a FileAs name and three email addresses.
 */
namespace Quadarix.MailNotification.Interfaces
{
    public interface IContact
    {
        string MobileTelephoneNumber { get; }
        string FileAs { get; }
        string Email1Address { get; }
        string Email2Address { get; }
        string Email3Address { get; }
    }
}
