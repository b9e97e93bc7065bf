/*
 * Wraps a Pocket Outlook account as an IAccount. It copies the account name once, when built, so
 * later changes to the source account are not seen.
 */
using Quadarix.MailNotification.Interfaces;
using POL = Microsoft.WindowsMobile.PocketOutlook;

namespace Quadarix.MailNotification.PocketOutLook
{
    public class Account : IAccount
    {
        string displayName;

        internal Account(POL.Account account)
        {
            displayName = account.Name;
        }

        #region IAccount Members

        public string DisplayName
        {
            get { return displayName; }
        }

        #endregion
    }
}
