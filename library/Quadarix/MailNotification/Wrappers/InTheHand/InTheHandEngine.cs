/*
 * Listens for new-mail events from a PocketOutlook session and passes each arriving item, wrapped
 * by the factory, to subscribers of NewMail. Call Start before any messages can arrive, since it
 * creates the session and attaches the handler. Stop disposes that session.
 */
using global::Quadarix.MailNotification.Interfaces.Engine;
using global::InTheHand.WindowsMobile.PocketOutlook;
using System.Collections.Generic;

namespace Quadarix.MailNotification.Wrappers.InTheHand
{
	sealed internal class InTheHandEngine : IEngine
	{
		private OutlookSession session;

		private NewMail newMail;

		public InTheHandEngine()
		{
		}

		public void Start()
		{
			session = new OutlookSession();
			session.NewMail += session_NewMail;
		}

		private void session_NewMail(object sender, NewMailEventArgs e)
		{
			// With no subscribers the incoming item is dropped and never wrapped.
			if (newMail != null)
			{
				var message = InTheHandFactory.GetMessage(e.Message, session);
				newMail.Invoke(message);
			}
		}

		public void Stop()
		{
			session.Dispose();
		}

		public event NewMail NewMail
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { newMail = (NewMail)System.Delegate.Combine(newMail, value); }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { newMail = (NewMail)System.Delegate.Remove(newMail, value); }
		}
	}
}
