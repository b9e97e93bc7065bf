/*
 * Contract for a mail source that is started, stopped and raises the NewMail event.
 */
using Quadarix.MailNotification.Interfaces.Messages;

namespace Quadarix.MailNotification.Interfaces.Engine
{
    public interface IEngine
    {
        void Start();
        void Stop();
        event NewMail NewMail;
    }
}
