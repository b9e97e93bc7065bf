/*
 * Decodes a Base64 string into bytes and reads them as UTF-16 little-endian text.
 */
using System;

static internal class SystemHelpers
{
	internal static string DecodeBase64Unicode(string value)
	{
		var bytes = Convert.FromBase64String(value);
		var text = System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
		return text;
	}
}
