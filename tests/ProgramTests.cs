/*
 * Runs the program's main entry with one saved rule and answers the forms it shows in turn. These
 * are the rules screen, a notification for a message delivered while that screen is open, and then
 * the same rules screen again, which the last step closes so that Main returns.
 */
using System.Windows.Forms;
using Quadarix.MailNotification;
using Quadarix.MailNotification.RuleItems.Actions;
using Xunit;

namespace MailNotification.Tests
{
    public class ProgramTests : TestBase
    {
        [Fact]
        public void StartShowsTheRulesScreenAndNotifiesOfNewMail()
        {
            SaveRules(SubjectRule("Lunch", "lunch"));
            Answer<EditRulesForm>(delegate(EditRulesForm form)
            {
                Assert.Equal("Lunch", Find<ListView>(form, "lvRules").Items[0].Text);
                // Delivering from inside the step means the message arrives while Main is already
                // running.
                Deliver("1.xml", "Lunch today?", "At noon");
            });
            Answer<NotificationForm>(delegate(NotificationForm notification)
            {
                // Anna Smith comes from the message's From name. The expected newlines are swapped
                // for the platform's before comparing.
                Assert.Equal("From: Anna Smith <anna@example.com>\r\nSubject: Lunch today?\r\n\r\nAt noon".Replace("\r\n", System.Environment.NewLine), Find<Label>(notification, "lblText").Text);
                Find<Button>(notification, "btnLeftKey").PerformClick();
            });
            Answer<EditRulesForm>(delegate(EditRulesForm form) { form.Close(); });
            Run(Controller.Main);
        }
    }
}
