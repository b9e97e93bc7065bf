/*
 * Tests the rules engine end to end and then each condition type on its own. The first test saves
 * two rules, starts the engine and drops messages into the store's Inbox. It then pumps the
 * message loop until a single notification form holds the matches, and steps through them with its
 * keys. The other tests build one fixed message and ask each condition whether it holds for it,
 * using the factory that TestBase installs. Every test relies on TestBase having reset the store,
 * registry and rules folder first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Quadarix.MailNotification;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.Interfaces.Rules;
using Quadarix.MailNotification.RuleItems.Conditions;
using Xunit;

namespace MailNotification.Tests
{
    public class EngineTests : TestBase
    {
        [Fact]
        public void EnabledRulesNotifyOfMatchingMailAndSeveralNotificationsAreSteppedThrough()
        {
            // The disabled rule would match the first message, so a count of two notifications
            // shows that a disabled rule notifies of nothing.
            Rule disabled = SubjectRule("Invoices", "invoice");
            disabled.Enabled = false;
            SaveRules(disabled, SubjectRule("Lunch", "lunch"));
            // Start is paired with Stop in the finally block, so the engine is stopped even when
            // an assertion fails.
            RulesEngine.Start();
            try
            {
                // Only the second and fourth messages match an enabled rule. The first matches
                // only the disabled rule and the third matches none, which gives the two
                // notifications counted below.
                Deliver("1.xml", "Invoice due", "");
                Deliver("2.xml", "Lunch?", "");
                Deliver("3.xml", "Coffee?", "");
                Deliver("4.xml", "lunch at one", "");
                // Delivery is not seen at once, so the loop is pumped until one form exists whose
                // right key reads Next (2/2), meaning both matches have reached that single form.
                Pump(delegate { return Notifications().Count == 1 && Find<Button>(Notifications()[0], "btnRightKey").Text == "Next (2/2)"; });
                Form notification = Notifications()[0];
                // The later matching message is shown first.
                Assert.Contains("lunch at one", Find<Label>(notification, "lblText").Text);
                // The right key steps to the other notification, the earlier Lunch? message.
                Click(notification, "btnRightKey");
                Assert.Contains("Lunch?", Find<Label>(notification, "lblText").Text);
                // After the left key the test expects the later message back with the right key
                // hidden, so only one notification is left.
                Click(notification, "btnLeftKey");
                Assert.Contains("lunch at one", Find<Label>(notification, "lblText").Text);
                Assert.False(Find<Button>(notification, "btnRightKey").Visible);
                // A second press of the left key leaves no notification form open.
                Click(notification, "btnLeftKey");
                Assert.Empty(Notifications());
            }
            finally
            {
                RulesEngine.Stop();
            }
        }

        /// <summary>
        /// Every condition test evaluates this message. Its sender, account and subject differ in
        /// case from the values the tests look for, so each match also shows that case is ignored.
        /// </summary>
        private static LoggedMessage Message()
        {
            return new LoggedMessage
            {
                Subject = "Quarterly INVOICE",
                FromAddress = "Anna@Example.com",
                ToAddresses = new List<string> { "me@example.com", "team@example.com" },
                AccountName = "work",
                Importance = Importance.High
            };
        }

        /// <summary>
        /// Evaluates the condition against a fresh copy of the message with the factory that the
        /// TestBase constructor set.
        /// </summary>
        private static bool Holds(Condition condition)
        {
            return condition.Evaluate(Message(), RulesEngine.factory);
        }

        [Fact]
        public void WordConditionsLookForAnyWordIgnoringCase()
        {
            Assert.True(Holds(new SubjectContainsWord { Words = new List<string> { "lunch", "invoice" } }));
            Assert.False(Holds(new SubjectContainsWord { Words = new List<string> { "lunch" } }));
            // The message has no body, so a body condition cannot find a word that only the
            // subject holds.
            Assert.False(Holds(new BodyContainsWord { Words = new List<string> { "invoice" } }));
            Assert.True(Holds(new SubjectOrBodyContainsWord { Words = new List<string> { "quarterly" } }));
        }

        [Fact]
        public void AddressConditionsMatchTheSenderOrAnyRecipientIgnoringCase()
        {
            Assert.True(Holds(new FromAddressCondition { Addresses = new List<string> { "anna@example.com" } }));
            Assert.False(Holds(new FromAddressCondition { Addresses = new List<string> { "me@example.com" } }));
            Assert.True(Holds(new ToAddressCondition { Addresses = new List<string> { "bob@example.com", "TEAM@example.com" } }));
            Assert.False(Holds(new ToAddressCondition { Addresses = new List<string> { "anna@example.com" } }));
        }

        [Fact]
        public void AccountAndImportanceConditionsMatchTheirValue()
        {
            // The message's account is work, which matches Work in the list.
            Assert.True(Holds(new MessageStoreCondition { MessageStoreNames = new List<string> { "Home", "Work" } }));
            Assert.False(Holds(new MessageStoreCondition { MessageStoreNames = new List<string> { "Home" } }));
            Assert.True(Holds(new MessageImportanceCondition { Importance = Importance.High }));
            Assert.False(Holds(new MessageImportanceCondition { Importance = Importance.Low }));
            // A condition whose importance is left unset does not match a High message.
            Assert.False(Holds(new MessageImportanceCondition()));
        }

        [Fact]
        public void DayAndTimeConditionsFollowTheClockAcrossMidnight()
        {
            Assert.True(Holds(new DayOfWeekCondition { ValidDays = new List<DayOfWeek> { DateTime.Now.DayOfWeek } }));
            // Tomorrow's weekday is never today's, so this list cannot match.
            Assert.False(Holds(new DayOfWeekCondition { ValidDays = new List<DayOfWeek> { DateTime.Now.AddDays(1).DayOfWeek } }));
            // Builds a window from offsets in hours around now, keeping only the time of day, so
            // the window may wrap past midnight. At 23:30, for instance, offsets -1 and 1 give
            // 22:30 to 00:30, which must still hold.
            Func<int, int, bool> between = delegate(int startHours, int endHours)
            {
                return Holds(new BetweenTimeCondition { StartTime = DateTime.Today + DateTime.Now.AddHours(startHours).TimeOfDay, EndTime = DateTime.Today + DateTime.Now.AddHours(endHours).TimeOfDay });
            };
            Assert.True(between(-1, 1));
            Assert.False(between(1, 2));
            // A start later than the end is read as a window across midnight. With -1 and -2 the
            // window covers everything except the hour from two hours ago to one hour ago, so now
            // is inside. With 1 and -1 it runs from one hour ahead round to one hour back, which
            // leaves now out.
            Assert.True(between(-1, -2));
            Assert.False(between(1, -1));
        }

        [Fact]
        public void MeetingConditionsFollowTheCalendar()
        {
            // The fresh store has no Appointments.xml, so there is no meeting now.
            Assert.False(Holds(new InAppointmentCondition()));
            Assert.True(Holds(new NotInAppointmentCondition()));
            // Writes one meeting from an hour ago to an hour ahead, with times in the sortable s
            // format, which puts now inside it.
            File.WriteAllText(Path.Combine(Store, "Appointments.xml"), "<ArrayOfAppointment><Appointment><Start>" + DateTime.Now.AddHours(-1).ToString("s") +
                "</Start><End>" + DateTime.Now.AddHours(1).ToString("s") + "</End><MeetingStatus>Meeting</MeetingStatus></Appointment></ArrayOfAppointment>");
            Assert.True(Holds(new InAppointmentCondition()));
            Assert.False(Holds(new NotInAppointmentCondition()));
        }
    }
}
