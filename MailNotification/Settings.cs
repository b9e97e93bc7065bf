/*
 * Reads and writes the application's settings as string values under the current user's registry
 * key, opening the key on every access so each read sees the latest stored value. When the key or
 * value is absent, the getters fall back to defaults, some of them under a folder in the user's
 * application data. Typed settings are stored as text and parsed back on read. ValidLicense checks
 * the stored activation details against the activation web service.
 */
using System;
using System.IO;
using System.Web.Services.Protocols;
using Microsoft.Win32;
using Quadarix.MailNotification.Interfaces.US_Apps;

namespace Quadarix.MailNotification
{
    /// <summary>
    /// The application's settings, kept under HKEY_CURRENT_USER\Software\Quadarix\MailNotification
    /// </summary>
    internal static class Settings
    {
        private const string KeyName = @"Software\Quadarix\MailNotification";

        private static string ApplicationFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MailNotification"); }
        }

        internal static string RulesFileName
        {
            get { return GetValue("RulesFileName", Path.Combine(ApplicationFolder, "Rules.xml")); }
        }

        internal static bool LogMessages
        {
            // The setter stores "True" or "False", and any other stored text makes bool.Parse
            // throw.
            get { return bool.Parse(GetValue("LogMessages", bool.FalseString)); }
            set { SetValue("LogMessages", value.ToString()); }
        }

        internal static string LogMessagePath
        {
            get { return GetValue("LogMessagePath", Path.Combine(ApplicationFolder, "Messages")); }
            set { SetValue("LogMessagePath", value); }
        }

        internal static DebugLevel DebugLevel
        {
            // The enum name is stored and parsed back. The default is Off, and an unknown name
            // makes Enum.Parse throw.
            get { return (DebugLevel)Enum.Parse(typeof(DebugLevel), GetValue("DebugLevel", DebugLevel.Off.ToString())); }
            set { SetValue("DebugLevel", value.ToString()); }
        }

        internal static string LoggingPath
        {
            get { return GetValue("LoggingPath", Path.Combine(ApplicationFolder, "Logs")); }
            set { SetValue("LoggingPath", value); }
        }

        /// <summary>
        /// Asks the activation service whether the stored e-mail address and activation code are valid for this device
        /// </summary>
        internal static bool ValidLicense()
        {
            string emailAddress = GetValue("EmailAddress", string.Empty);
            string activationCode = GetValue("ActivationCode", string.Empty);
            // If either detail is missing the method returns false without contacting the service.
            if (emailAddress.Length == 0 || activationCode.Length == 0)
            {
                return false;
            }
            using (Activation activation = new Activation())
            {
                // A stored ActivationUrl replaces the proxy's own URL.
                activation.Url = GetValue("ActivationUrl", activation.Url);
                try
                {
                    // Success means the call returned without an exception, and the machine name
                    // ties the activation to this device.
                    activation.ActivateProduct(emailAddress, activationCode, Environment.MachineName);
                    return true;
                }
                catch (SoapException)
                {
                    // A SOAP fault or a network failure counts as invalid, while other exceptions
                    // reach the caller.
                    return false;
                }
                catch (System.Net.WebException)
                {
                    return false;
                }
            }
        }

        private static string GetValue(string name, string defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
            {
                // With the key absent the default is returned; with the key present,
                // RegistryKey.GetValue falls back to the default for a missing value.
                return key == null ? defaultValue : (string)key.GetValue(name, defaultValue);
            }
        }

        private static void SetValue(string name, string value)
        {
            // CreateSubKey creates the key on the first write and opens it for writing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
            {
                key.SetValue(name, value);
            }
        }
    }
}
