/*
 * These tests cover an opened mail window: the ribbon toggles and their pressed state, and the
 * window's own toolbar. They run for both a received message and a new draft. They also check the
 * add-in's static fields (oSelectFollowUp, oMailType, oNewMailTasktype) and its private list of
 * tracked windows. The compose ribbon's controls are the ones whose ids end in "1", such as
 * Delegate1 and SetReminder1.
 */
namespace OutLookNewAddins.Tests
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Microsoft.Office.Core;
    using Xunit;
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class MailWindowTests : AddInTest
    {
        private static readonly DateTime Tomorrow = DateTime.Today.AddDays(1);

        /// <summary>
        /// The draft is created unsent and then opened, so the compose ribbon and the compose
        /// behaviour apply to it.
        /// </summary>
        private Outlook.MailItem NewMessage()
        {
            Outlook.MailItem draft = (Outlook.MailItem)Host.Application.CreateItem(Outlook.OlItemType.olMailItem);
            Host.Open(draft);
            return draft;
        }

        [Fact]
        public void ReadRibbon_TogglesTheTagsShownPressed_AndSetReminderShowsPressedOnceSet()
        {
            Outlook.MailItem mail = Mail("a");
            Host.Open(mail);
            Host.ClickRibbon("Delegate");
            Assert.Equal("Delegate", mail.Categories);
            Assert.True(Host.Pressed("Delegate"));
            Host.ClickRibbon("FollowUp");
            Assert.Equal("Follow Up", mail.Categories);
            Assert.True(Host.Pressed("FollowUp"));
            // Follow Up replaces Delegate, so only one of the two tag buttons shows pressed at a
            // time.
            Assert.False(Host.Pressed("Delegate"));
            Assert.False(Host.Pressed("SetReminder"));
            // SetReminder turns pressed only after a reminder has been set through the dialog.
            Answering(() => Host.ClickRibbon("SetReminder"), Remind(Tomorrow, "4:00 PM"));
            Assert.True(Host.Pressed("SetReminder"));
        }

        [Fact]
        public void ComposeRibbon_TogglesTheDraftsTag_AndSetReminderShowsPressedOnceRequested()
        {
            Outlook.MailItem draft = NewMessage();
            Host.ClickRibbon("Delegate1");
            Assert.Equal("Delegate", draft.Categories);
            Assert.True(Host.Pressed("Delegate1"));
            Assert.False(Host.Pressed("SetReminder1"));
            Answering(() => Host.ClickRibbon("SetReminder1"), Remind(Tomorrow, "9:00 AM"));
            Assert.True(Host.Pressed("SetReminder1"));
        }

        [Fact]
        public void WindowToolbar_DelegateTogglesImportance_FollowUpMarksATaskForToday_SetReminderDoesNotBlock()
        {
            Outlook.MailItem mail = Mail("a");
            Host.Open(mail);
            // On the window toolbar, Delegate toggles importance between high and normal rather
            // than setting a category.
            Host.ClickWindow("Delegate");
            Assert.Equal(Outlook.OlImportance.olImportanceHigh, mail.Importance);
            Host.ClickWindow("Delegate");
            Assert.Equal(Outlook.OlImportance.olImportanceNormal, mail.Importance);
            Host.ClickWindow("Follow Up");
            Assert.True(mail.IsMarkedAsTask);
            Assert.Equal(DateTime.Today, mail.TaskDueDate);
            Host.ClickWindow("Follow Up");
            Assert.False(mail.IsMarkedAsTask);
            Host.ClickWindow("Set Reminder");
            // Set Reminder here returns without waiting for the dialog. The test closes the one
            // reminder form itself so that no form stays open after it.
            Application.OpenForms.OfType<frmReminder>().Single().Close();
        }

        [Fact]
        public void WindowToolbarFollowUpOnANewMessage_SetsTheDraftsReminderTwoDaysOn_AndClearsIt()
        {
            Outlook.MailItem draft = NewMessage();
            // The time is taken before the click and compared with the time after it. The reminder
            // must therefore fall between clicked + 2 days and now + 2 days.
            DateTime clicked = DateTime.Now;
            Host.ClickWindow("Follow Up");
            Assert.True(ThisAddIn.oSelectFollowUp);
            Assert.True(draft.ReminderSet);
            Assert.InRange(draft.ReminderTime, clicked.AddDays(2), DateTime.Now.AddDays(2));
            // A flag request is set by hand so that the second click's clearing it to null can be
            // observed.
            draft.FlagRequest = "Follow up";
            Host.ClickWindow("Follow Up");
            Assert.False(ThisAddIn.oSelectFollowUp);
            Assert.False(draft.ReminderSet);
            Assert.Null(draft.FlagRequest);
        }

        [Fact]
        public void ANewMessageSentAfterRemindMe_ComesIntoSentItemsFlaggedWithItsReminder()
        {
            Outlook.MailItem draft = NewMessage();
            // "930pm" is read as 21:30, so the sent copy's reminder is tomorrow plus 21.5 hours.
            Answering(() => Host.ClickRibbon("SetReminder1"), Remind(Tomorrow, "930pm"));
            draft.Send();
            Outlook.MailItem sent = (Outlook.MailItem)Host.Application.GetNamespace("MAPI")
                .GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail).Items[1];
            Assert.Equal("Remind Me:", sent.FlagRequest);
            Assert.True(sent.ReminderSet);
            Assert.True(sent.IsMarkedAsTask);
            Assert.Equal(Tomorrow.AddHours(21.5), sent.ReminderTime);
            // A reminder requested on a draft whose window is closed unsent must not carry over to
            // the next message that is sent.
            NewMessage();
            Answering(() => Host.ClickRibbon("SetReminder1"), Remind(Tomorrow, "930pm"));
            Host.CloseWindow();
            Outlook.MailItem other = NewMessage();
            other.Send();
            Assert.Null(other.FlagRequest);
            Assert.False(other.ReminderSet);
        }

        [Fact]
        public void ClosingAMailWindow_RemovesOnlyItsToolbar_DropsIt_AndResetsTheMailType()
        {
            // The private static m_WindowsNew list is read by reflection to count the windows the
            // add-in tracks.
            IList windows = (IList)typeof(ThisAddIn).GetField("m_WindowsNew", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Host.Open(Mail("a"));
            Outlook.Inspector window = Host.Application.ActiveInspector();
            // An opened mail window gets an "Add-Ins" toolbar next to Outlook's "Standard" one.
            // Closing it must remove only that toolbar.
            Assert.Equal(new[] { "Standard", "Add-Ins" }, window.CommandBars.Cast<CommandBar>().Select(bar => bar.Name));
            int open = windows.Count;
            Host.CloseWindow();
            Assert.Equal(new[] { "Standard" }, window.CommandBars.Cast<CommandBar>().Select(bar => bar.Name));
            Assert.Equal(open - 1, windows.Count);
            // After a close, oMailType is back to the empty string.
            Assert.Equal("", ThisAddIn.oMailType);
        }
    }
}
