/*
 * Holds a task subject and category and writes them to Pocket Outlook as a new task when Save is
 * called.
 */
using Quadarix.MailNotification.Interfaces;

namespace Quadarix.MailNotification.PocketOutLook
{
    public class Task : ITask
    {
        private string subject;
        private string category;

        public Task()
        {
        }

        #region ITask Members

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        /// <summary>
        /// Each call opens its own session and adds a new task item, so saving twice stores two
        /// tasks. Category is written unchanged into the Categories field.
        /// </summary>
        public void Save()
        {
            using (Microsoft.WindowsMobile.PocketOutlook.OutlookSession session = new Microsoft.WindowsMobile.PocketOutlook.OutlookSession())
            {
                Microsoft.WindowsMobile.PocketOutlook.Task task = new Microsoft.WindowsMobile.PocketOutlook.Task();
                task.Subject = Subject;
                task.Categories = Category;
                session.Tasks.Items.Add(task);
            }
        }

        #endregion
    }
}
