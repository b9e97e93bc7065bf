/*
 * Exposes an account only through its display name.
 */
namespace Quadarix.MailNotification.Interfaces
{
    public interface IAccount
    {
        string DisplayName { get;}
    }
}
