/*
 * An SMS with a recipient list to fill, a settable body, and Send.
 */
using System.Collections.Generic;

namespace Quadarix.MailNotification.Interfaces.Messages
{
    public interface ISMSMessage
    {
        List<IRecipient> To { get; }

        string Body { get; set; }

        void Send();
    }
}
