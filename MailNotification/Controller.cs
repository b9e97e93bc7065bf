using System;
using System.Drawing;
using Quadarix.MailNotification.Wrappers.InTheHand;

namespace Quadarix.MailNotification
{
    /// <summary>
    /// Starts the rules engine on the device's store and shows the rules screen (EditRulesForm)
    /// </summary>
    internal static class Controller
    {
        /// <summary>
        /// Holds 96 until Main reads the screen's horizontal DPI.
        /// </summary>
        internal static int dpi = 96;

        [STAThread]
        internal static void Main()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Read once, before any form opens. ShowEditRulesForm passes it to the rules
                // screen, which scales its rule column from a 96-DPI width.
                dpi = (int)graphics.DpiX;
            }
            RulesEngine.factory = new InTheHandFactory();
            RulesEngine.Start();
            EditRulesController.ShowEditRulesForm();
            RulesEngine.Stop();
        }
    }
}
