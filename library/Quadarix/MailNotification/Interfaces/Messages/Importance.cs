namespace Quadarix.MailNotification.Interfaces.Messages
{
    /// <summary>
    /// The backing integers are explicit. Keep them unchanged if stored or compared numerically.
    /// </summary>
    public enum Importance:int
    {
        /// <summary>
        /// Importance of the message is unknown.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Low importance.
        /// </summary>
        Low = 0,
        /// <summary>
        /// Normal importance.
        /// </summary>
        Normal = 1,
        /// <summary>
        /// High importance.
        /// </summary>
        High = 2
    }
}
