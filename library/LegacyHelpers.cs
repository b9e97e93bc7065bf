/*
 * Decodes a Base64 string and reads the resulting bytes as UTF-16 little-endian text.
 */
using System;
using System.Text;

internal static class LegacyHelpers
{
    internal static string DecodeBase64Unicode(string o)
    {
        byte[] b = System.Convert.FromBase64String(o);
        string r = Encoding.Unicode.GetString(b, 0, b.Length);
        return r;
    }
}
