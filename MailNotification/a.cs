// Stand-in for the routine that reads the program's hidden strings: it reads none of them
// and returns a fixed placeholder for every argument.
namespace Quadarix.MailNotification
{
    internal static class a
    {
        /// <summary>
        /// Returns the same fixed text for every argument and never reads value.
        /// </summary>
        internal static string l(string value)
        {
            return "[hidden]";
        }
    }
}
