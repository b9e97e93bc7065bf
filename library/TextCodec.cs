using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;
#if !PocketPC
using System.Windows.Forms;
#endif

internal class TextCodec
{

    [DllImport("UAPI2.dll", SetLastError = false, CharSet = CharSet.Auto)]
    internal extern static bool OpenTSAuthenticatedParentContainer(string containerPath, int hWndParent);
    [DllImport("UAPI2.dll", SetLastError = false, CharSet = CharSet.Auto)]
    internal extern static bool OpenTSAuthenticatedContainer(string containerPath, int hWndParent);
    [DllImport("UAPI2.dll", SetLastError = false, CharSet = CharSet.Auto)]
    internal extern static void SetTSROParentPath(string path);
    internal static void ApplyFlag(bool set) { }
    internal static string InvertChars(string S)
    {

        string myretval = "";
        for (int count = 0; count < S.Length; count++)
        {
            myretval = myretval + (char)(255 - ((byte)S[count]));
        }
        return myretval;
    }
    internal static string DecodeBase64Text(string Source)
    {
        byte[] b = System.Convert.FromBase64String(Source);
        string str = System.Text.Encoding.Unicode.GetString(b, 0, b.Length);
        return str;
    }
    internal static int GetDefaultCode()
    {
        return 0;
    }
    internal static object GetNullValue()
    {
        return null;
    }
    internal static void DoNothing() { }
}
