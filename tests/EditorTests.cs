/*
 * Opens each rule item's editor, answers its dialog by setting controls and clicking buttons, and
 * then checks the item's text, validity and values. The answers are set up in the order the edits
 * open their dialogs, and the edits themselves run inside Run. Covered are word lists, a time
 * range, checked lists for days, importance and accounts, and address picking from the store's
 * contacts with a text filter. Wherever a dialog is cancelled, the item is expected to keep its
 * earlier values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quadarix.MailNotification;
using Quadarix.MailNotification.Editors;
using Quadarix.MailNotification.Editors.Address;
using Quadarix.MailNotification.Editors.BetweenTime;
using Quadarix.MailNotification.Interfaces.Messages;
using Quadarix.MailNotification.RuleItems.Conditions;
using Xunit;

namespace MailNotification.Tests
{
    public class EditorTests : TestBase
    {
        [Fact]
        public void WordsAreEditedSemicolonSeparatedAndClearingThemMakesTheItemInvalid()
        {
            BodyContainsWord item = new BodyContainsWord();
            // Spaces around words and the empty part after the trailing semicolon are dropped: the
            // next dialog shows the words joined by a semicolon and a space.
            Answer<InputForm>(delegate(InputForm input) { input.Input = " urgent ;invoice;"; Click(input, "btnOK"); });
            // Clearing the words leaves an item that fails validation.
            Answer<InputForm>(delegate(InputForm input) { Assert.Equal("urgent; invoice", input.Input); input.Input = ""; Click(input, "btnOK"); });
            Run(delegate
            {
                Edit(item);
                Assert.Equal("with urgent or invoice in the body", MailNotificationUtils.GetItemText(item));
                Assert.True(item.ValidateItem());
                Edit(item);
            });
            Assert.False(item.ValidateItem());
        }

        [Fact]
        public void TimesAreSetOnOkAndKeptOnCancel()
        {
            BetweenTimeCondition item = new BetweenTimeCondition();
            // The range runs from 22:00 to 06:00, an end earlier than the start that spans
            // midnight and still validates.
            Answer<BetweenTimeForm>(delegate(BetweenTimeForm form)
            {
                Find<DateTimePicker>(form, "dtpStartTime").Value = DateTime.Today.AddHours(22);
                Find<DateTimePicker>(form, "dtpEndTime").Value = DateTime.Today.AddHours(6);
                Click(form, "btnOK");
            });
            // The second dialog opens with the stored start; Cancel discards its changed end, so
            // 06:00 stays.
            Answer<BetweenTimeForm>(delegate(BetweenTimeForm form)
            {
                Assert.Equal(TimeSpan.FromHours(22), form.StartTime.TimeOfDay);
                form.EndTime = DateTime.Today.AddHours(7);
                Click(form, "btnCancel");
            });
            Run(delegate { Edit(item); Edit(item); });
            Assert.Equal(TimeSpan.FromHours(6), item.EndTime.TimeOfDay);
            Assert.True(item.ValidateItem());
            // The times are formatted with ToShortTimeString, so the expected text follows the
            // current culture.
            Assert.Equal("between " + item.StartTime.ToShortTimeString() + " and " + item.EndTime.ToShortTimeString() + " times", MailNotificationUtils.GetItemText(item));
        }

        [Fact]
        public void DaysImportanceAndAccountsAreTickedInTheList()
        {
            DayOfWeekCondition days = new DayOfWeekCondition();
            MessageImportanceCondition importance = new MessageImportanceCondition();
            MessageStoreCondition accounts = new MessageStoreCondition();
            Answer<CheckedListForm>(delegate(CheckedListForm form)
            {
                CheckedListBox list = Find<CheckedListBox>(form, "clbItems");
                // Days are found by value rather than by position in the list.
                list.SetItemChecked(list.Items.IndexOf(DayOfWeek.Monday), true);
                list.SetItemChecked(list.Items.IndexOf(DayOfWeek.Friday), true);
                Click(form, "btnOK");
            });
            // Unticking the first entry and then cancelling leaves the days unchanged, still
            // Monday and Friday.
            Answer<CheckedListForm>(delegate(CheckedListForm form)
            {
                Find<CheckedListBox>(form, "clbItems").SetItemChecked(0, false);
                Click(form, "btnCancel");
            });
            Answer<CheckedListForm>(delegate(CheckedListForm form)
            {
                CheckedListBox list = Find<CheckedListBox>(form, "clbItems");
                list.SetItemChecked(0, true);
                list.SetItemChecked(2, true);
                Assert.Equal(new object[] { Importance.High }, ToArray(list.CheckedItems));
                Click(form, "btnOK");
            });
            // Accounts are listed by name as Work, Home and SMS; ticking the last two gives the
            // text Home or SMS.
            Answer<CheckedListForm>(delegate(CheckedListForm form)
            {
                CheckedListBox list = Find<CheckedListBox>(form, "clbItems");
                Assert.Equal(new object[] { "Work", "Home", "SMS" }, ToArray(list.Items));
                list.SetItemChecked(1, true);
                list.SetItemChecked(2, true);
                Click(form, "btnOK");
            });
            Run(delegate { Edit(days); Edit(days); Edit(importance); Edit(accounts); });
            Assert.Equal("On Monday, Friday", MailNotificationUtils.GetItemText(days));
            Assert.Equal("marked as High", MailNotificationUtils.GetItemText(importance));
            Assert.Equal("specified Home or SMS", MailNotificationUtils.GetItemText(accounts));
        }

        /// <summary>
        /// Copies a non-generic collection into an array so Assert.Equal compares it element by
        /// element.
        /// </summary>
        private static object[] ToArray(System.Collections.ICollection items)
        {
            object[] array = new object[items.Count];
            items.CopyTo(array, 0);
            return array;
        }

        [Fact]
        public void AddressesArePickedFromTheFilteredContactsOrTyped()
        {
            // The typed address must survive the edit and stay ahead of the contact added from the
            // list.
            FromAddressCondition from = new FromAddressCondition { Addresses = new List<string> { "typed@example.com" } };
            ToAddressCondition to = new ToAddressCondition();
            Answer<RulesAddressForm>(delegate(RulesAddressForm form)
            {
                Assert.Equal("From", form.AddressField);
                // The contact grid is bound to a DataView, so filtering shows up in its Count and
                // rows.
                DataView contacts = (DataView)Find<DataGrid>(form, "dgContacts").DataSource;
                Assert.Equal(3, contacts.Count);
                TextBox filter = Find<TextBox>(form, "txtFilter");
                // Typing into the filter must not take focus away from the box.
                filter.Focus();
                // A filter containing an apostrophe still works and leaves only Bob's address.
                filter.Text = "o'b";
                Assert.True(filter.Focused);
                Assert.Equal("bob@example.com", contacts[0]["E-mail/Phone"]);
                Assert.Single(contacts);
                // An asterisk is matched literally, so no row is left.
                filter.Text = "*";
                Assert.Empty(contacts);
                filter.Text = "ANNA";
                Find<DataGrid>(form, "dgContacts").CurrentRowIndex = 1;
                Click(form, "btnAdd");
                Click(form, "btnOK");
            });
            Answer<RulesAddressForm>(delegate(RulesAddressForm form)
            {
                // The To editor lists two contact rows, where the From editor listed three.
                Assert.Equal(2, ((DataView)Find<DataGrid>(form, "dgContacts").DataSource).Count);
                // The address typed here is dropped by Cancel, so the To item stays empty and
                // fails validation.
                Find<TextBox>(form, "txtAddresses").Text = "x@example.com";
                Click(form, "btnCancel");
            });
            Run(delegate { Edit(from); Edit(to); });
            Assert.Equal(new List<string> { "typed@example.com", "anna@example.com" }, from.Addresses);
            Assert.False(to.ValidateItem());
        }
    }
}
