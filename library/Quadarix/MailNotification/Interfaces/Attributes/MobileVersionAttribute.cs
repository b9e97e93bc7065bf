/*
 * Parses optional minimum, maximum and specific System.Version values from the strings given on
 * the attribute.
 */
using System;

namespace Quadarix.MailNotification.Interfaces.Attributes
{
    public class MobileVersionAttribute : Attribute
    {
        private Version minVersion, maxVersion, specificVersion;

        /// <summary>
        /// Each null or empty string leaves its property null; a non-empty string that is not a
        /// valid version makes the Version constructor throw, so reading the attribute by
        /// reflection fails.
        /// </summary>
        public MobileVersionAttribute(string minVersion, string maxVersion, string specificVersion)
        {
            if (!string.IsNullOrEmpty(minVersion))
            {
                this.minVersion = new Version(minVersion);
            }
            if (!string.IsNullOrEmpty(maxVersion))
            {
                this.maxVersion = new Version(maxVersion);
            }
            if (!string.IsNullOrEmpty(specificVersion))
            {
                this.specificVersion = new Version(specificVersion);
            }
        }

        /// <summary>
        /// Null when no minimum was given, and likewise for the other two properties.
        /// </summary>
        public Version MinVersion
        {
            get { return this.minVersion; }
        }

        public Version MaxVersion
        {
            get { return this.maxVersion; }
        }

        public Version SpecificVersion
        {
            get { return this.specificVersion; }
        }
    }
}
