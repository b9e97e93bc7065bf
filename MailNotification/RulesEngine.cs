/*
 * Connects the mail engine to the rules. Start builds the rules manager, loads the rules and
 * subscribes to rule saves so that edits are reloaded. It then obtains the engine from factory,
 * which must be assigned before Start, and feeds each new message to ProcessMessage. Stop detaches
 * both handlers and stops the engine. Each enabled rule fires its actions only when all its
 * conditions hold, and trace and error lines go to a log file filtered by the configured debug
 * level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quadarix.MailNotification.Interfaces;
using Quadarix.MailNotification.Interfaces.Engine;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces.Rules;

namespace Quadarix.MailNotification
{
    /// <summary>
    /// Runs the enabled rules, in order, on each new message
    /// </summary>
    internal static class RulesEngine
    {
        internal static IFactory factory;
        private static IEngine engine;
        private static RulesManager rulesManager;

        internal static void Start()
        {
            rulesManager = new RulesManager();
            LoadRules();
            RulesManager.RulesSaved += RulesManager_RulesSaved;
            engine = factory.GetEngine();
            engine.NewMail += ProcessMessage;
            engine.Start();
        }

        internal static void Stop()
        {
            engine.NewMail -= ProcessMessage;
            engine.Stop();
            RulesManager.RulesSaved -= RulesManager_RulesSaved;
        }

        internal static void LoadRules()
        {
            rulesManager.LoadRules();
            Log(DebugLevel.Trace, rulesManager.Rules.Count + " rule(s) loaded from " + Settings.RulesFileName);
        }

        private static void RulesManager_RulesSaved(object sender, EventArgs e)
        {
            LoadRules();
        }

        /// <summary>
        /// Logs the message when asked to, runs the actions of each enabled rule whose conditions all hold,
        /// then marks the logged message complete
        /// </summary>
        internal static void ProcessMessage(IMailMessage message)
        {
            // A message that is already a LoggedMessage is not saved a second time.
            LoggedMessage loggedMessage = message as LoggedMessage;
            try
            {
                if (loggedMessage == null && Settings.LogMessages)
                {
                    loggedMessage = new LoggedMessage(message);
                    // The tick count in the file name gives each logged copy a distinct file. The
                    // copy is written before any rule runs.
                    loggedMessage.Save(Path.Combine(Settings.LogMessagePath, "Message" + DateTime.Now.Ticks + ".xml"));
                }
                Log(DebugLevel.Trace, "Message " + message.MessageId + " in " + message.AccountName + ": " + message.Subject);
                // Iterates over a copy, so a reload of the rules during the loop does not change
                // this message's pass.
                foreach (Rule rule in new List<Rule>(rulesManager.Rules))
                {
                    if (rule.Enabled && ConditionsHold(rule, message))
                    {
                        Log(DebugLevel.Trace, "Rule " + rule.Name + " matched");
                        foreach (Interfaces.Rules.Action action in rule.Actions)
                        {
                            action.Execute(message, factory);
                        }
                    }
                }
                // Complete is set only after every rule has run. An exception jumps to the catch,
                // so the saved copy is never re-saved as complete.
                if (loggedMessage != null && loggedMessage.FileName != null)
                {
                    loggedMessage.Complete = true;
                    loggedMessage.Save(loggedMessage.FileName);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the remaining rules for this
                // message are skipped and nothing propagates to the NewMail caller.
                Log(DebugLevel.Errors, "Message " + message.MessageId + ": " + ex);
            }
        }

        private static bool ConditionsHold(Rule rule, IMailMessage message)
        {
            // All conditions must hold; they are checked in order, stopping at the first false,
            // and an empty list holds.
            foreach (Condition condition in rule.Conditions)
            {
                if (!condition.Evaluate(message, factory))
                {
                    return false;
                }
            }
            return true;
        }

        internal static void Log(DebugLevel level, string text)
        {
            if (level != DebugLevel.Off && level <= Settings.DebugLevel)
            {
                // Creating the folder before each write lets logging resume if the folder has been
                // removed.
                Directory.CreateDirectory(Settings.LoggingPath);
                File.AppendAllText(Path.Combine(Settings.LoggingPath, "MailNotification.log"), DateTime.Now + " " + level + ": " + text + Environment.NewLine);
            }
        }
    }
}
