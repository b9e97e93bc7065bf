/*
 * A task with a settable subject and category, and a Save method.
 */
namespace Quadarix.MailNotification.Interfaces
{
    public interface ITask
    {
        string Subject { get; set; }
        string Category { get; set; }
        void Save();
    }
}
