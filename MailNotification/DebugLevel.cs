namespace Quadarix.MailNotification
{
    /// <summary>
    /// How much the rules engine writes to its debug log
    /// </summary>
    public enum DebugLevel
    {
        /// <summary>
        /// Off is zero, the value any unset DebugLevel field holds.
        /// </summary>
        Off,
        Errors,
        Warnings,
        Trace
    }
}
