/*
 * An address and display name pair, both settable.
 */
namespace Quadarix.MailNotification.Interfaces.Messages
{
    public interface IRecipient
    {
        string Address { get; set; }
        string Name { get; set; }
    }
}
