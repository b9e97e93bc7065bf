/*
 * Static pass-through that starts and stops device vibration through the InTheHand Forms Vibrate
 * class.
 */
using global::InTheHand.WindowsMobile.Forms;

namespace MailNotification.InTheHand
{
	static public class InTheHandVibrate
	{
		static public void Play()
		{
			global::InTheHand.WindowsMobile.Forms.Vibrate.Play();
		}

		static public void Stop()
		{
			global::InTheHand.WindowsMobile.Forms.Vibrate.Stop();
		}
	}
}
