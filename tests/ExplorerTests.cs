/*
 * These tests drive the add-in's explorer toolbar, item context menu and add-in menu through the
 * test host, then check what each click leaves behind. Mail creates numbered test messages,
 * optionally with a category. Host.Select picks messages by their 1-based position. Each click
 * then acts on that selection. Dialogs that a click opens are answered by the handlers passed to
 * Answering. Shown records the "form type: caption" of every form that appeared, in order.
 */
namespace OutLookNewAddins.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class ExplorerTests : AddInTest
    {
        [Fact]
        public void ToolbarFollowUp_TogglesEverySelectedMail_SwappingDelegate()
        {
            // Clicking Follow Up on all four must tag the untagged one, replace Delegate, untag
            // the one already following up, and leave a message with some other category alone.
            Outlook.MailItem[] mails = { Mail("a"), Mail("b", "Delegate"), Mail("c", "Follow Up"), Mail("d", "Red Category") };
            Host.Select(1, 2, 3, 4);
            Host.ClickExplorer("Follow Up");
            Assert.Equal(new[] { "Follow Up", "Follow Up", null, "Red Category" }, mails.Select(m => m.Categories));
        }

        [Fact]
        public void ToolbarDelegate_TogglesEverySelectedMail_SwappingFollowUp()
        {
            // This mirrors the Follow Up case: an untagged message gains Delegate, Follow Up is
            // swapped for Delegate, and Delegate is removed.
            Outlook.MailItem[] mails = { Mail("a"), Mail("b", "Follow Up"), Mail("c", "Delegate") };
            Host.Select(1, 2, 3);
            Host.ClickExplorer("Delegate");
            Assert.Equal(new[] { "Delegate", "Delegate", null }, mails.Select(m => m.Categories));
        }

        [Fact]
        public void ToolbarReminder_OpensTheReminderDialogOnTheSelectedMail()
        {
            Mail("a");
            Outlook.MailItem mail = Mail("b");
            Host.Select(2);
            DateTime tomorrow = DateTime.Today.AddDays(1);
            // The answer picks tomorrow at "4:00 PM", so the expected reminder time is tomorrow
            // plus 16 hours.
            Answering(() => Host.ClickExplorer("Reminder"), Remind(tomorrow, "4:00 PM"));
            Assert.Equal(new[] { "frmReminder: Remind Me" }, Shown);
            Assert.True(mail.ReminderSet);
            Assert.Equal(tomorrow.AddHours(16), mail.ReminderTime);
        }

        [Fact]
        public void ContextMenu_TogglesTheFirstSelectedMail_AndSetReminderRunsOutlooksControl()
        {
            // The context menu acts on the first selected message only, so the second one must
            // still be uncategorised after both clicks.
            Outlook.MailItem first = Mail("a", "Delegate"), second = Mail("b");
            Host.Select(1, 2);
            Host.ClickContextMenu("Follow Up");
            Assert.Equal("Follow Up", first.Categories);
            Host.ClickContextMenu("Delegate");
            Assert.Equal("Delegate", first.Categories);
            Assert.Null(second.Categories);
            Host.ClickContextMenu("Set Reminder");
            // Set Reminder on the context menu is checked only through the add-in's myReminder
            // flag.
            Assert.True(Host.AddIn.myReminder);
        }

        [Fact]
        public void HelpMenus_OpenTheVendorsPages()
        {
            // Mono can't hand a page to xdg-open (README); it runs a program standing at the
            // page's address under the working folder instead, so one there tells what was opened.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // Each page's script appends its name to this file, so its lines record which pages
            // were opened and how many times.
            string opened = Path.Combine(folder, "opened");
            string[] pages = { "help.aspx", "report-a-bug.aspx", "privacy.aspx", "refer-a-friend.aspx" };
            // The "http:" segment makes the folder path mirror the page's address under the
            // working folder.
            Directory.CreateDirectory(Path.Combine(folder, "http:", "www.addin-support.example"));
            foreach (string page in pages)
            {
                string program = Path.Combine(folder, "http:", "www.addin-support.example", page);
                // The script is a shell script that appends its own page name to the opened file.
                File.WriteAllText(program, "#!/bin/sh\necho " + page + " >> '" + opened + "'\n");
                // The mode is changed only after the file is written, so that the script can be
                // run as a program.
                System.Diagnostics.Process.Start("chmod", "+x '" + program + "'").WaitForExit();
            }
            // The working folder is process-wide, so it is put back in finally even if a click
            // throws. Otherwise later tests would run from the temp folder.
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                foreach (string menu in new[] { "Help", "Report a Bug", "Privacy Statement", "Refer a Friend" })
                    Host.ClickExplorer(menu);
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
            // The scripts run as separate processes and may finish late. The loop polls up to 50
            // times, 100 ms apart, which is about 5 seconds, until four lines are there.
            for (int wait = 0; wait < 50 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 4); wait++)
                System.Threading.Thread.Sleep(100);
            // The scripts may finish in any order, so the lines are sorted by their place in
            // pages. The result must then equal pages exactly, with each page opened once.
            Assert.Equal(pages, File.ReadAllLines(opened).OrderBy(page => Array.IndexOf(pages, page)));
        }

        [Fact]
        public void RegisterMenu_OpensRegistration_WhereAnEmptyKeyIsRefused()
        {
            // Clicking Register with the key left empty brings up a message box, and then the
            // registration dialog again. That is why three answers are needed here.
            Answering(() => Host.ClickExplorer("Register"), Click("btnRegister"), Close, Close);
            Answering(() => Host.ClickExplorer("Register"), Close);
            Assert.Equal(new[] { "frmRegister: Register", "MessageBoxForm: Register", "frmRegister: Register", "frmRegister: Register" }, Shown);
        }

        [Fact]
        public void AboutMenu_ShowsTheAddInsTitleAndVersion()
        {
            string title = null, version = null;
            Answering(() => Host.ClickExplorer("About"), form =>
            {
                title = Find<Label>(form, "lblTitle").Text;
                version = Find<Label>(form, "lblVersion").Text;
                form.Close();
            });
            // These are the texts of the About dialog's title and version labels.
            Assert.Equal("OutLookNewAddins", title);
            Assert.Equal("Version 1.0.0.0", version);
        }
    }
}
