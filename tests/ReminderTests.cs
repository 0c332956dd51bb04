/*
 * These tests cover the reminder dialog. They check how typed times are read, how unreadable times
 * are refused, and what Cancel and Clear Reminder do. They also check the options the dialog has
 * for a new message. A good time sets the reminder, marks the message as a task and stores the
 * time in the MyFollwUpTime user property. The dialog shows that stored date and time when it is
 * opened again.
 */
namespace OutLookNewAddins.Tests
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class ReminderTests : AddInTest
    {
        private static readonly DateTime Tomorrow = DateTime.Today.AddDays(1);

        /// <summary>
        /// In these cases, "930pm" gives 21:30 and "9.30 pm" gives 21:30. "14" gives 14:00, and
        /// "130pm" gives 13:30. "14:30 am" stays 14:30, because "am" does not move an hour already
        /// past 12.
        /// </summary>
        [Theory]
        [InlineData("4:00 PM", 16, 0)]
        [InlineData("930pm", 21, 30)]
        [InlineData("14", 14, 0)]
        [InlineData("9.30 pm", 21, 30)]
        [InlineData("14:30 am", 14, 30)]
        [InlineData("130pm", 13, 30)]
        public void ATypedTime_SetsTheReminderAndATask_AndIsShownAgain(string typed, int hour, int minute)
        {
            Outlook.MailItem mail = Mail("a");
            Host.Select(1);
            DateTime at = Tomorrow.AddHours(hour).AddMinutes(minute);
            Answering(() => Host.ClickExplorer("Reminder"), Remind(Tomorrow, typed));
            Assert.True(mail.ReminderSet);
            Assert.True(mail.IsMarkedAsTask);
            Assert.Equal(at, mail.ReminderTime);
            // The same time is kept in the MyFollwUpTime user property, which the dialog reads
            // back on its next opening.
            Assert.Equal(at, mail.UserProperties.Find("MyFollwUpTime", null).Value);
            DateTime date = DateTime.MinValue;
            string time = null;
            Answering(() => Host.ClickExplorer("Reminder"), form =>
            {
                date = Find<DateTimePicker>(form, "dtpReminderDate").Value.Date;
                time = Find<ComboBox>(form, "cmbReminderTime").Text;
                form.Close();
            });
            Assert.Equal(Tomorrow, date);
            // The time box shows the stored time formatted as "h:mm tt", not the text that was
            // typed.
            Assert.Equal(at.ToString("h:mm tt"), time);
        }

        [Theory]
        [InlineData("abc")]
        [InlineData("25:00")]
        [InlineData("")]
        public void ATimeItCantRead_IsRefusedWithAMessage(string typed)
        {
            Outlook.MailItem mail = Mail("a");
            Host.Select(1);
            // Each refusal shows a message box, after which the reminder dialog is shown again.
            // Three answers are needed: the entry, closing the message, and cancelling the dialog
            // that returns.
            Answering(() => Host.ClickExplorer("Reminder"), Remind(Tomorrow, typed), Close, Click("btnCancel"));
            Assert.Equal(new[] { "frmReminder: Remind Me", "MessageBoxForm: Microsoft Office Outlook", "frmReminder: Remind Me" }, Shown);
            Assert.False(mail.ReminderSet);
        }

        [Fact]
        public void AfterATimeItCantRead_TheNextGoodTimeIsTaken()
        {
            Outlook.MailItem mail = Mail("a");
            Host.Select(1);
            // "noon" is refused. The dialog then comes back and takes "14" as 14:00.
            Answering(() => Host.ClickExplorer("Reminder"), Remind(Tomorrow, "noon"), Close, Remind(Tomorrow, "14"));
            Assert.True(mail.ReminderSet);
            Assert.Equal(Tomorrow.AddHours(14), mail.ReminderTime);
        }

        [Fact]
        public void CancelChangesNothing_ClearReminderClearsIt()
        {
            Outlook.MailItem mail = Mail("a");
            Host.Select(1);
            Answering(() => Host.ClickExplorer("Reminder"), Remind(Tomorrow, "4:00 PM"));
            Answering(() => Host.ClickExplorer("Reminder"), form =>
            {
                Find<ComboBox>(form, "cmbReminderTime").Text = "9:00 AM";
                // Cancel is pressed after the time box has been edited. The earlier 16:00 reminder
                // must stay as it was.
                Find<Button>(form, "btnCancel").PerformClick();
            });
            Assert.True(mail.ReminderSet);
            Assert.Equal(Tomorrow.AddHours(16), mail.ReminderTime);
            Answering(() => Host.ClickExplorer("Reminder"), Click("btnClearReminder"));
            Assert.False(mail.ReminderSet);
            Assert.False(mail.IsMarkedAsTask);
            // Clear Reminder removes the reminder, the task mark and the add-in's user property,
            // leaving no user properties here.
            Assert.Equal(0, mail.UserProperties.Count);
            // A user property of another name is added so the test can check that Clear Reminder
            // removes only its own property.
            mail.UserProperties.Add("Billed", Outlook.OlUserPropertyType.olDateTime, false, null);
            Answering(() => Host.ClickExplorer("Reminder"), Remind(Tomorrow, "4:00 PM"));
            Answering(() => Host.ClickExplorer("Reminder"), Click("btnClearReminder"));
            Assert.Equal(new[] { "Billed" }, mail.UserProperties.Cast<Outlook.UserProperty>().Select(p => p.Name));
        }

        [Fact]
        public void OnANewMessage_RemindMeAndRemindAllRecipients_SetWhatTheCodeNames()
        {
            DateTime at = Tomorrow.AddHours(16);
            Outlook.MailItem me = RemindNewMessage(true, false);
            // With Remind Me only, oNewMailTasktype is 1, the time goes to the task start and the
            // user property, and no flag request is set.
            Assert.Equal(1, ThisAddIn.oNewMailTasktype);
            Assert.Equal(at, me.TaskStartDate);
            Assert.Equal(at, me.UserProperties.Find("MyFollwUpTime", null).Value);
            Assert.Null(me.FlagRequest);
            Outlook.MailItem both = RemindNewMessage(true, true);
            // With both boxes checked, the type is 2 and the flag request is just "Reminder:".
            Assert.Equal(2, ThisAddIn.oNewMailTasktype);
            Assert.Equal("Reminder:", both.FlagRequest);
            Assert.True(both.ReminderSet);
            Assert.Equal(at, both.ReminderTime);
            Outlook.MailItem all = RemindNewMessage(false, true);
            Assert.Equal(0, ThisAddIn.oNewMailTasktype);
            // With all recipients only, the type is 0, and the flag request carries the long date
            // and the time text after "Reminder: ".
            Assert.Equal("Reminder: " + at.ToLongDateString() + " 4:00 PM", all.FlagRequest);
            Assert.True(all.ReminderSet);
            Outlook.MailItem none = (Outlook.MailItem)Host.Application.CreateItem(Outlook.OlItemType.olMailItem);
            // Outlook gives a message without a flag request an empty text.
            none.FlagRequest = "";
            Host.Open(none);
            bool allRecipients = true;
            Answering(() => Host.ClickRibbon("SetReminder1"), form =>
            {
                allRecipients = Find<CheckBox>(form, "chkRemindAllRecipients").Checked;
                form.Close();
            });
            // A draft whose flag request is empty opens the dialog with the all-recipients box
            // unchecked.
            Assert.False(allRecipients);
        }

        /// <summary>
        /// This helper opens a new draft and sets the two dialog checkboxes. It then answers
        /// tomorrow at 4:00 PM and closes the window, and it returns the draft for the caller to
        /// inspect.
        /// </summary>
        private Outlook.MailItem RemindNewMessage(bool me, bool allRecipients)
        {
            Outlook.MailItem draft = (Outlook.MailItem)Host.Application.CreateItem(Outlook.OlItemType.olMailItem);
            Host.Open(draft);
            Answering(() => Host.ClickRibbon("SetReminder1"), form =>
            {
                Find<CheckBox>(form, "chkReminderMe").Checked = me;
                Find<CheckBox>(form, "chkRemindAllRecipients").Checked = allRecipients;
                // Remind returns an answer for a form. Here it is applied to the same form after
                // the boxes are set, so the choice and the time go in together.
                Remind(Tomorrow, "4:00 PM")(form);
            });
            Host.CloseWindow();
            return draft;
        }
    }
}
