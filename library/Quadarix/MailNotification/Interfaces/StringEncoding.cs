/*
 * Turns a Base64 string into text by reading its bytes as UTF-16 little-endian.
 */
using System;
using System.Text;

namespace Quadarix.MailNotification.Interfaces
{
    internal static class StringEncoding
    {
        internal static string Decode(string encoded)
        {
            // Throws FormatException if the input is not valid Base64.
            byte[] bytes = Convert.FromBase64String(encoded);
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }
    }
}
