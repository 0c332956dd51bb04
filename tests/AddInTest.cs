namespace OutLookNewAddins.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using OutlookHost;
    using Xunit;
    using Outlook = Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// Each test starts Outlook's stand-in and loads the add-in through the host, as the start does.
    /// The add-in keeps static state, so the tests run one at a time.
    /// </summary>
    [Collection("add-in")]
    public abstract class AddInTest : IDisposable
    {
        protected Host Host;

        /// <summary>What each dialog that opened showed: its type and its caption.</summary>
        protected readonly List<string> Shown = new List<string>();

        protected AddInTest()
        {
            Host = Start(new Host());
        }

        /// <summary>The windows left open are closed, so that the next test starts with none.</summary>
        public void Dispose()
        {
            while (Host.Application.ActiveInspector() != null)
                Host.CloseWindow();
        }

        /// <summary>
        /// Globals.ThisAddIn can be set once, as Outlook loads an add-in once a session; a test
        /// loads its own.
        /// </summary>
        protected static Host Start(Host host)
        {
            typeof(ThisAddIn).Assembly.GetType("OutLookNewAddins.Globals")
                .GetField("_ThisAddIn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            host.Start();
            return host;
        }

        protected Outlook.MailItem Mail(string subject, string categories = null)
        {
            Outlook.MailItem mail = Host.Application.Deliver(subject);
            mail.Categories = categories;
            return mail;
        }

        /// <summary>
        /// Runs an action, handing each dialog that comes to the top while it runs to the next
        /// answer, as a user would answer it.
        /// </summary>
        protected void Answering(Action action, params Action<Form>[] answers)
        {
            int next = 0;
            Form last = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Visible);
                if (top == null || top == last || next == answers.Length)
                    return;
                last = top;
                Shown.Add(top.GetType().Name + ": " + top.Text);
                // Answered outside Tick, which doesn't come again until it returns: an answer may
                // open another dialog.
                top.BeginInvoke(answers[next++], top);
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Equal(answers.Length, next);
        }

        protected static void Close(Form form)
        {
            form.Close();
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Answers the reminder dialog: a date, a typed time, then OK.</summary>
        protected static Action<Form> Remind(DateTime date, string time)
        {
            return form =>
            {
                Find<DateTimePicker>(form, "dtpReminderDate").Value = date;
                Find<ComboBox>(form, "cmbReminderTime").Text = time;
                Find<Button>(form, "btnSubmit").PerformClick();
            };
        }

        protected static Action<Form> Click(string button)
        {
            return form => Find<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// The trial runs 15 days from the add-in's build: its file made older takes a test out
        /// of it, and back in afterwards.
        /// </summary>
        protected static void OutOfTrial(Action action)
        {
            string addIn = typeof(ThisAddIn).Assembly.Location;
            DateTime built = File.GetLastWriteTime(addIn);
            File.SetLastWriteTime(addIn, DateTime.Now.AddDays(-20));
            try
            {
                action();
            }
            finally
            {
                File.SetLastWriteTime(addIn, built);
            }
        }
    }
}
