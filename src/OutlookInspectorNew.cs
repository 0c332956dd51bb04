/*
 * Ties one Outlook inspector window to the mail item it showed when created. It also gives that
 * window a temporary toolbar with three buttons: follow-up, reminder and delegate. The constructor
 * subscribes to the mail's Open and Close and builds the toolbar, and each click reads the
 * window's current item and acts on it. The follow-up and delegate actions choose their branch by
 * the shared ThisAddIn.oMailType value, and compose-mode follow-up also toggles the shared
 * ThisAddIn.oSelectFollowUp flag. When the mail closes, the toolbar is removed, oMailType is
 * cleared and Close is raised so the owner can drop this wrapper.
 */
namespace OutLookNewAddins {
    using System;
    using Office = Microsoft.Office.Core;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using Microsoft.Win32;
    public class OutlookInspectorNew {
        private Outlook.Inspector m_Window;
        private Office.CommandBar cbToolbar;
        private string m_RibbonColor;
        private string m_CommandBarColor;
        private Outlook.MailItem m_Mail;
        private Office.CommandBarButton delegateButton;
        private Office.CommandBarButton setReminderButton;
        private Office.CommandBarButton followUpButton;
        public event System.EventHandler Close;
        public event System.EventHandler<InvalidateEventArgs> InvalidateControl;
        public event System.EventHandler MailitemCatchanged;

        /// <summary>
        /// Joins the mail window: its mail's Open and Close, and the add-in's toolbar on it.
        /// </summary>
        public OutlookInspectorNew(Outlook.Inspector inspector) {
            m_Window = inspector;
            // The explicit cast throws InvalidCastException when the inspector holds something
            // other than a mail item, so the wrapper is only built for mail windows; later
            // handlers read this stored reference.
            m_Mail = (Outlook.MailItem)inspector.CurrentItem;
            ((Outlook.ItemEvents_10_Event)m_Mail).Open += new Outlook.ItemEvents_10_OpenEventHandler(m_Mail_Open);
            ((Outlook.ItemEvents_10_Event)m_Mail).Close += new Outlook.ItemEvents_10_CloseEventHandler(m_Mail_Close);
            // The last two arguments add it as an ordinary toolbar rather than a menu bar, and as
            // temporary, so Office does not keep it once the application closes.
            cbToolbar = inspector.CommandBars.Add(OutLookNewAddins.Properties.Resources.CommandBarName, Office.MsoBarPosition.msoBarTop, false, true);
            // Each button is kept in a field for the wrapper's lifetime and is given the matching
            // click handler defined below.
            delegateButton = ThisAddIn.AddButton(cbToolbar.Controls, "Delegate", null, delegateButton_Click);
            setReminderButton = ThisAddIn.AddButton(cbToolbar.Controls, "Set Reminder", null, setReminderButton_Click);
            followUpButton = ThisAddIn.AddButton(cbToolbar.Controls, "Follow Up", null, followUpButton_Click);
            cbToolbar.Visible = true;
        }

        /// <summary>
        /// On close the toolbar is removed and the shared mail type is reset to an empty string, so
        /// a later window does not inherit "Compose"; Close lets ThisAddIn drop the window.
        /// </summary>
        private void m_Mail_Close(ref bool Cancel) {
            RemoveToolbar();
            ThisAddIn.oMailType = "";
            if (Close != null) {
                Close(this, EventArgs.Empty);
            }
        }

        private void m_Mail_Open(ref bool Cancel) {
            if (m_Mail.Categories == "Delegate") {
            }
        }
        // Check name of commandbar exists
        private bool CommandBarExists(string CommandBarName) {
            try {
                // The CommandBars indexer throws when no bar has that name, and the catch turns
                // that into false; the lookup goes through the item's inspector rather than
                // m_Window.
                Office.CommandBar commandBar = m_Mail.GetInspector.CommandBars[CommandBarName];
                return true;
            }
            catch {
                return false;
            }
        }
        private void RemoveToolbar() {
            try {
                // Deletes cbToolbar only when the named bar exists on the item's inspector, and
                // swallows any error from the delete.
                if (CommandBarExists(OutLookNewAddins.Properties.Resources.CommandBarName)) {
                    cbToolbar.Delete();
                }
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// The three click handlers only forward to the actions below and leave CancelDefault
        /// untouched.
        /// </summary>
        private void followUpButton_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault) {
            FollowUpClicked();
        }
        private void setReminderButton_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault) {
            SetReminderClicked();
        }
        private void delegateButton_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault) {
            DelegateClicked();
        }

        private void FollowUpClicked() {
            // The item is re-read from the window at click time instead of using m_Mail.
            Outlook.MailItem mail = (Outlook.MailItem)m_Window.CurrentItem;
            // In compose mode the shared oSelectFollowUp flag makes this a toggle: the first click
            // on an unflagged mail sets it and runs the toolbar scan, and a second click sees it
            // set, then clears the flag request and task flag, resets it and saves.
            if (ThisAddIn.oMailType == "Compose") {
                if ((mail != null && mail.IsMarkedAsTask == true) || ThisAddIn.oSelectFollowUp == true) {
                    mail.FlagRequest = null;
                    ThisAddIn.oSelectFollowUp = false;
                    mail.ClearTaskFlag();
                    mail.Save();
                    return;
                }
                else {
                    ThisAddIn.oSelectFollowUp = true;
                }
                // Any failure in the scan, such as a missing control at that index, is swallowed
                // by the empty catch, so the click simply does nothing more.
                try{
                    foreach (Office.CommandBar cbarBase in m_Mail.GetInspector.CommandBars) {
                        if (cbarBase.Name == "Standard") {
                            // Office command bar controls are indexed from 1; the caption is
                            // checked before the control is cast to a popup, so a bar with a
                            // different layout is skipped. For a click at 10:00 on a Monday, the
                            // reminder lands at 10:00 on Wednesday.
                            if (cbarBase.Controls[22].Caption == "Follow &Up") {
                                mail.ReminderTime = System.DateTime.Now.AddDays(2);
                                mail.ReminderSet = true;
                                Office.CommandBarPopup pop = (Office.CommandBarPopup)cbarBase.Controls[22];
                                pop.Controls[5].Execute();
                            }
                        }
                    }
                }
                catch { }
            }
            else {
                // Outside compose mode the toggle goes by the item itself: a mail already marked
                // as a task, or with FlagRequest "Follow Up", is cleared, and any other mail is
                // marked as a task for today; both paths save.
                if ((mail != null && mail.IsMarkedAsTask == true) || mail.FlagRequest == "Follow Up") {
                    mail.FlagRequest = null;
                    mail.ClearTaskFlag();
                    mail.Save();
                    return;
                }
                mail.MarkAsTask(Outlook.OlMarkInterval.olMarkToday);
                mail.Save();
            }
        }

        private void SetReminderClicked() {
            Outlook.MailItem mail = (Outlook.MailItem)m_Window.CurrentItem;
            if (mail != null) {
                // Show is non-modal, so the form stays open beside the mail, and BringToFront puts
                // it on top of the inspector.
                frmReminder rm = new frmReminder(m_Window.CurrentItem, false);
                rm.Show();
                rm.BringToFront();
            }
        }
        private void DelegateClicked() {
            Outlook.MailItem mail = (Outlook.MailItem)m_Window.CurrentItem;
            // Both branches apply the same importance toggle and save after each change.
            if (ThisAddIn.oMailType == "Compose") {
                // Anything but olImportanceHigh is raised to high;
                // high goes back to normal with its flag icon cleared.
                if ((mail != null && mail.Importance != Outlook.OlImportance.olImportanceHigh)) {
                    mail.Importance = Outlook.OlImportance.olImportanceHigh;
                    mail.Save();
                }
                else {
                    mail.Importance = Outlook.OlImportance.olImportanceNormal;
                    mail.FlagIcon = Outlook.OlFlagIcon.olNoFlagIcon;
                    mail.Save();
                }
            }
            else {
                if ((mail != null && mail.Importance != Outlook.OlImportance.olImportanceHigh)) {
                    mail.Importance = Outlook.OlImportance.olImportanceHigh;
                    mail.Save();
                }
                else {
                    mail.Importance = Outlook.OlImportance.olImportanceNormal;
                    mail.FlagIcon = Outlook.OlFlagIcon.olNoFlagIcon;
                    mail.Save();
                }
            }
        }
        /// <summary>
        /// Nothing happens when no handler is subscribed; otherwise the handler receives the
        /// control ID.
        /// </summary>
        private void RaiseInvalidateControl(string controlID) {
            if (InvalidateControl != null) {
                InvalidateControl(this, new InvalidateEventArgs(controlID));
            }
        }
        internal Outlook.Inspector Window {
            get { return m_Window; }
        }

        internal string RibbonColor {
            get { return m_RibbonColor; }
            set { m_RibbonColor = value; }
        }

        /// <summary>
        /// Returns the item captured at construction, which can differ from Window.CurrentItem as
        /// read by the click actions.
        /// </summary>
        internal Outlook.MailItem CurrentItem {
            get { return m_Mail; }
        }

        /// <summary>
        /// Carries a control ID that is fixed at construction and read-only afterwards.
        /// </summary>
        public class InvalidateEventArgs : System.EventArgs {
            private string m_ControlID;
            public InvalidateEventArgs(string controlID) {
                m_ControlID = controlID;
            }
            public string ControlID {
                get { return m_ControlID; }
            }
        }
    }
}
