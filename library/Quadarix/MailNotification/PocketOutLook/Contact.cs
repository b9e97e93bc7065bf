/*
 * Exposes a Pocket Outlook contact through IContact. Every property reads straight from the
 * wrapped contact on each access instead of copying values.
 */
using Quadarix.MailNotification.Interfaces;

namespace Quadarix.MailNotification.PocketOutLook
{
    public class Contact : IContact
    {
        private Microsoft.WindowsMobile.PocketOutlook.Contact contact;

        /// <summary>
        /// Keeps a reference to the given contact rather than a copy, so each property read
        /// reflects the wrapped object's values at that moment.
        /// </summary>
        public Contact(Microsoft.WindowsMobile.PocketOutlook.Contact contact)
        {
            this.contact = contact;
        }

        #region IContact Members

        public string MobileTelephoneNumber
        {
            get { return contact.MobileTelephoneNumber; }
        }

        public string FileAs
        {
            get { return contact.FileAs; }
        }

        public string Email1Address
        {
            get { return contact.Email1Address; }
        }
        
        public string Email2Address
        {
            get { return contact.Email2Address; }
        }
        
        public string Email3Address
        {
            get { return contact.Email3Address; }
        }

        #endregion
    }
}
