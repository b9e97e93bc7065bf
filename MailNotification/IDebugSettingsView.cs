/*
 * Debug settings a view shows and edits: message logging and its path, the debug level, and the
 * logging path.
 */
namespace Quadarix.MailNotification
{
    public interface IDebugSettingsView
    {
        bool LogMessages { get; set; }
        string LogMessagePath { get; set; }
        DebugLevel DebugLevel { get; set; }
        string LoggingPath { get; set; }
    }
}
