/*
 * Read-only view of a mail message: sender, recipients, body, subject, account, folder and
 * importance; Delete is its only method.
 */
using System.Collections.Generic;

namespace Quadarix.MailNotification.Interfaces.Messages
{
    public interface IMailMessage
    {
        string MessageId { get; }
        List<IRecipient> To { get; }
        IRecipient From { get; }
        string Body { get; }
        string Subject { get; }
        string AccountName { get; }
        string FolderName { get; }
        Importance Importance { get; }
        void Delete();
    }
}
