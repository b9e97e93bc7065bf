/*
 * Callback type through which the mail engine passes each new message to its subscribers.
 */
using Quadarix.MailNotification.Interfaces.Messages;

namespace Quadarix.MailNotification.Interfaces.Engine
{
    public delegate void NewMail(IMailMessage message);
}
