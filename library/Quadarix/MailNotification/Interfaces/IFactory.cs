/*
 * Single source from which conditions and actions obtain the engine, recipient, SMS message and
 * task objects, the account and contact lists, and whether a meeting is under way.
 */
using System.Collections.Generic;
using Quadarix.MailNotification.Interfaces.Engine;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.Interfaces.Messages;

namespace Quadarix.MailNotification.Interfaces
{
    public interface IFactory
    {
        IEngine GetEngine();
        IRecipient GetRecipient();
        ISMSMessage GetSMSMessage();
        List<IAccount> GetAccounts();
        List<IContact> GetContacts();
        ITask GetTask();
        bool CurrentlyInMeeting { get; }
    }
}
