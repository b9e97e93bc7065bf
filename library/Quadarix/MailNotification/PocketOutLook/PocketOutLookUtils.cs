/*
 * Gives static access to Pocket Outlook data: the accounts, whether the device reports a current
 * calendar appointment, and the contacts. Accounts are read once, when the type is first used, but
 * contacts are read again on every call. Each read opens its own OutlookSession and disposes it
 * afterwards.
 */
using System.Collections.Generic;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Status;
using Quadarix.MailNotification.Interfaces;
using POL = Microsoft.WindowsMobile.PocketOutlook;

namespace Quadarix.MailNotification.PocketOutLook
{
    public static class PocketOutLookUtils
    {
        private static List<IAccount> accountList;

        /// <summary>
        /// Runs only once per type initialization, so accounts added later never appear in
        /// AccountList. Email accounts are added first and the SMS account last.
        /// </summary>
        static PocketOutLookUtils()
        {
            accountList = new List<IAccount>();
            using (OutlookSession session = new OutlookSession())
            {
                foreach (EmailAccount account in session.EmailAccounts)
                {
                    accountList.Add(new Account(account));
                }
                accountList.Add(new Account(session.SmsAccount));
            }
        }

        public static List<IAccount> AccountList
        {
            get { return accountList; }
        }

        public static bool CurrentlyInMeeting
        {
            get
            {
                if (SystemState.CalendarAppointment == null)
                    return false;

                MeetingStatus meetingStatus = SystemState.CalendarAppointment.MeetingStatus;

                // Meeting or Received returns true here. Any other status falls through to the
                // final check, which returns true whenever an appointment is present.
                if (meetingStatus == MeetingStatus.Meeting || meetingStatus == MeetingStatus.Received)
                {
                    if (meetingStatus != MeetingStatus.ReceivedAndCanceled)
                        return true;
                }

                return (SystemState.CalendarAppointment != null);
            }
        }

        public static List<IContact> GetContactList()
        {
            List<IContact> contactList = new List<IContact>();

            using (OutlookSession session = new OutlookSession())
            {
                foreach (POL.Contact contact in session.Contacts.Items)
                {
                    contactList.Add(new Contact(contact));
                }
            }

            return contactList;
        }
    }
}
