/*
 * Lets the user pick a date and a half-hour time for a follow-up reminder on an Outlook mail item,
 * prefilled from what the item already holds. The constructor reads the item's reminder, flag and
 * "MyFollwUpTime" user property into the date picker and leaves the time text in the static
 * gTimeVal and mShowDefaultTime, which Load copies into the combo box and then resets. OK runs
 * btnSubmit_Click, then SetMyreminder, then CheckTime, which turns the typed time into
 * gSelectedTime; ReminderForNewMail or ReminderForReadMail then writes the item, chosen by
 * ThisAddIn.oMailType. Clear Reminder removes the flags, and closing the form refreshes the ribbon
 * through FormClosed.
 */
namespace OutLookNewAddins
{
    using Microsoft.Office.Core;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using System;
    using System.Windows.Forms;

    public partial class frmReminder : Form
    {
        /// <summary>
        /// Text captured from the picker and combo box in SetMyreminder; reminderDate later gets
        /// gSelectedTime appended before it is parsed.
        /// </summary>
        string reminderDate, reminderTime;
        public Outlook.Application Application = null;
        /// <summary>
        /// The item handed in by the caller; the constructor and SetMyreminder cast it with as, and
        /// btnClearReminder_Click casts it directly.
        /// </summary>
        object selectedItem;
        /// <summary>
        /// While false, SetMyreminder writes the reminder onto the item; SetMyreminder sets it to
        /// true once it has written.
        /// </summary>
        bool newMail = false;
        bool myReminder = false;
        /// <summary>
        /// Stays DateTime.MinValue unless the user property or the item's ReminderTime supplies a
        /// value; MinValue makes the constructor fall back to mailItem.ReminderTime or the current
        /// time.
        /// </summary>
        DateTime dtReminderTime;
        /// <summary>
        /// Static, so all instances share it: 1 makes Load show "4:00 PM" instead of gTimeVal. The
        /// constructor and Load both reset it to 0.
        /// </summary>
        public static int mShowDefaultTime = 0;
        /// <summary>
        /// Normalized time built by CheckTime, such as "9:30 PM", which SetMyreminder appends to
        /// the picker's date text before parsing.
        /// </summary>
        string gSelectedTime = string.Empty;
        public static string gTimeVal = string.Empty;
        /// <summary>
        /// Set by CheckTime for an hour it cannot place and by btnSubmit_Click for text that does
        /// not start with a digit; every message path resets it to false.
        /// </summary>
        bool error = false;

        /// <summary>
        /// The statics are cleared first so that only this constructor's reading of the item
        /// decides what Load shows.
        /// </summary>
        public frmReminder(object selectedItemParm, bool newMailParm)
        {
            mShowDefaultTime=0;
            gTimeVal = string.Empty;
            InitializeComponent();
            selectedItem = selectedItemParm;
            newMail = newMailParm;

            Outlook.MailItem mailItem = selectedItem as Outlook.MailItem;
            try
            {
                // SetMyreminder parses dtpReminderDate.Text, so this long format is the date text
                // that Convert.ToDateTime later receives.
                this.dtpReminderDate.Format = DateTimePickerFormat.Long;
                this.myReminder = false;
                // Cleared on each opening; ReminderForNewMail sets it to 1 or 2 only when Remind
                // Me is ticked.
                ThisAddIn.oNewMailTasktype = 0;
                // A compose item that already carries a FlagRequest pre-ticks Remind All
                // Recipients; on read mail the box is hidden because ReminderForReadMail looks
                // only at Remind Me.
                if (ThisAddIn.oMailType == "Compose")
                {
                    if (!string.IsNullOrEmpty(mailItem.FlagRequest))
                        this.chkRemindAllRecipients.Checked = true;
                }
                else
                    this.chkRemindAllRecipients.Visible = false;

            }
            catch
            {
            }

            try
            {
                // Any failure in the property lookup or conversion is swallowed and dtReminderTime
                // keeps its earlier value.
                if (mailItem.UserProperties.Count > 0)
                {
                    Outlook.UserProperty oUProp;
                    oUProp = mailItem.UserProperties.Find("MyFollwUpTime", Type.Missing);
                    dtReminderTime = Convert.ToDateTime(oUProp.Value);
                }
            }
            catch
            { }

            // The time is prefilled only when the item is flagged, has a reminder, or has any user
            // property; otherwise Load shows the default.
            if (mailItem.IsMarkedAsTask || mailItem.ReminderSet || mailItem.UserProperties.Count > 0)
            {
                // The item's own ReminderTime overrides the property value: on read mail when a
                // reminder is set, and on compose when a FlagRequest exists.
                if (ThisAddIn.oMailType!="Compose" && mailItem.ReminderSet)
                    dtReminderTime = mailItem.ReminderTime;
                if (ThisAddIn.oMailType == "Compose" && !string.IsNullOrEmpty(mailItem.FlagRequest))
                    dtReminderTime = mailItem.ReminderTime;

                string[] rt;
                if (dtReminderTime == DateTime.MinValue)
                {
                    System.DateTime replyReminderTime = mailItem.ReminderTime;
                    // When the reminder time renders as this literal, today's date is shown and
                    // mShowDefaultTime = 1 makes Load show "4:00 PM" rather than the parsed time.
                    if (replyReminderTime.ToString() == "1/1/4501 12:00:00 AM")
                    {
                        // The split expects three space-separated parts, namely date, time with
                        // seconds and AM/PM, so the code relies on a culture that formats times
                        // that way.
                        string str = System.DateTime.Now.ToString();
                        rt = str.Split(new char[] { ' ' });
                        mShowDefaultTime = 1;
                    }
                    else
                    {
                        string str = Convert.ToString(mailItem.ReminderTime);
                        rt = str.Split(new char[] { ' ' });

                    }
                }
                else
                {
                    string str = Convert.ToString(dtReminderTime);
                    rt = str.Split(new char[] { ' ' });
                }

            string outtime = rt[1];
            // Drops the seconds: "10:30:00" becomes "10:30". For "4:30:00", which is only seven
            // characters, Remove(5, 3) throws and the catch removes from index 4 to give "4:30".
            try
            {
                outtime = outtime.Remove(5, 3);
            }
            catch
            {
                outtime = outtime.Remove(4, 3);
            }
            // Combo entries have no leading zero, so "09:30" becomes "9:30".
            if (outtime.StartsWith("0"))
                outtime = outtime.Remove(0, 1);
            // Adds the designator, giving text such as "9:30 PM" in the same form as the list
            // items.
            outtime = outtime + " " + rt[2];
                this.dtpReminderDate.Value = Convert.ToDateTime(rt[0]);



            // Load sets the combo box again, from gTimeVal or from the "4:00 PM" default.
            this.cmbReminderTime.Text = outtime;
            gTimeVal = outtime;
                
            }
            else
            {
                // With no reminder data on the item, Load shows "4:00 PM".
                mShowDefaultTime = 1;
            }
        }

        /// <summary>
        /// Maps a 24-hour hour from "13" to "23" to its 12-hour form ("14" gives "2") and keeps "1"
        /// to "12". Any other text, such as "0" or "01", is returned unchanged.
        /// </summary>
        private string CheckHourFormat(string chkstring)
        {
            switch (chkstring)
            {
                case "13":
                case "1":
                    chkstring = "1";
                    break;
                case "2":
                case "14":
                    chkstring = "2";
                    break;
                case "15":
                case "3":
                    chkstring = "3";
                    break;
                case "16":
                case "4":
                    chkstring = "4";
                    break;
                case "17":
                case "5":
                    chkstring = "5";
                    break;
                case "6":
                case "18":
                    chkstring = "6";
                    break;
                case "19":
                case "7":
                    chkstring = "7";
                    break;
                case "20":
                case "8":
                    chkstring = "8";
                    break;
                case "21":
                case "9":
                    chkstring = "9";
                    break;
                case "22":
                case "10":
                    chkstring = "10";
                    break;
                case "11":
                case "23":
                    chkstring = "11";
                    break;
                case "12":
                    chkstring = "12";
                    break;
            }
            return chkstring;
        }

        /// <summary>
        /// Returns the digits among the first two characters of chkString when it passes the check
        /// for its status, and an empty string otherwise. The local error, which hides the field,
        /// here means the text was accepted. Status 1 accepts an integer below 25. Status 2 accepts
        /// an integer up to 59 or any text starting with a digit, so "75" passes while "PM" gives
        /// "".
        /// </summary>
        private string GetTimeFormat(string chkString, int status)
        {
            bool error = false;
            string time = chkString.ToUpper();
            string strTime = string.Empty;
            try
            {
                if (status == 2)
                {
                    int m = 0;
                    try
                    {
                        m = Convert.ToInt32(chkString);
                    }
                    catch
                    {
                        m = 60;
                    }
                    if (m <= 59)
                        error = true;
                    else if (char.IsDigit(chkString, 0))
                        error = true;
                }
                else
                    if (Convert.ToInt32(chkString) < 25 && status == 1)
                        error = true;
            }
            catch
            {
            }
            if (error)
            {
                int i = 0;
                // i counts every character, so only digits at positions 0 and 1 are kept: "30"
                // gives "30", and "5" gives "5".
                foreach (char c in time)
                {
                    if (char.IsDigit(c))
                    {
                        if (i >= 2)
                        {
                            break;
                        }
                        strTime = strTime + c;
                    }
                    i++;
                }
            }
            return strTime;
        }

        /// <summary>
        /// Turns the combo text into gSelectedTime and returns false for text it cannot read or
        /// whose minutes exceed 59. An hour of 24 or more sets the error field instead, and
        /// SetMyreminder checks that after a true result. Dots become colons and spaces are removed
        /// first, so "9.30 pm" becomes "9:30pm".
        /// </summary>
        private bool CheckTime()
        {
            try
            {
                this.gSelectedTime = string.Empty;
                string chkString = this.cmbReminderTime.Text.Trim();
                string[] strChk = null;
                chkString = chkString.Replace('.', ':');
                chkString = chkString.Replace(" ", "");
                if (!chkString.ToUpper().Contains("AM") && !chkString.ToUpper().Contains("PM"))
                {
                    // With no AM/PM typed, the designator of the current time is borrowed, so
                    // "930" entered in the afternoon becomes "930PM".
                    string d = System.DateTime.Now.ToString().ToUpper();
                    if (d.Contains("AM"))
                        d = d.Substring(d.IndexOf("AM"), 2);
                    if (d.Contains("PM"))
                        d = d.Substring(d.IndexOf("PM"), 2);
                    chkString = chkString + d;
                }
                // One part means no colon was typed, two parts mean hour:minutes, and three or
                // more parts fall through to the final check.
                strChk = chkString.Split(':');
                // No colon. Worked example: "930PM" leaves "930", read as hour "9" and minutes "30",
                // giving "9:30 PM".
                if (strChk.Length == 1)
                {
                    string strhour = string.Empty;
                    string strminutes = string.Empty;
                    string checkTime = string.Empty;
                    checkTime = strChk[0];
                    string strWithoutAMorPM = string.Empty;
                    if (strChk[0].ToUpper().Contains("AM"))
                        strWithoutAMorPM = strChk[0].ToUpper().Replace("AM", "");
                    else if (strChk[0].ToUpper().Contains("PM"))
                        strWithoutAMorPM = strChk[0].ToUpper().Replace("PM", "");
                    // Long no-colon text loses its designator: "930PM" becomes "930" and "1030PM"
                    // becomes "1030", while "4PM" and "14PM" stay as typed.
                    if (strChk[0].Length > 4)
                    {
                        if (strWithoutAMorPM == null)
                            checkTime = strChk[0].Substring(0, 4);
                        else if (strWithoutAMorPM.Length < 5)
                            checkTime = strWithoutAMorPM;
                    }

                    if (checkTime.Length == 1)
                    {
                        strhour = checkTime;
                        strminutes = "00";
                    }
                    if (checkTime.Length == 2)
                    {
                        strhour = this.GetTimeFormat(checkTime, 1);
                        strminutes = "00";
                    }
                    // Three characters read as a one-digit hour and two minute characters. A
                    // non-digit first character makes Convert.ToInt32 throw, and the outer catch
                    // returns false.
                    if (checkTime.Length == 3)
                    {
                        strhour = checkTime.Substring(0, 1);
                        strminutes = checkTime.Substring(1, 2);
                        
                        // For "4PM" the hour is "4" and the minutes are "PM", and that later
                        // yields "4:00 PM".
                        if (checkTime.ToUpper().Contains("AM") || checkTime.ToUpper().Contains("PM"))
                        {
                            strhour = checkTime.Substring(0, 1);
                            strminutes = checkTime.Substring(1, 2);
                        }
                        if (Convert.ToInt32(strhour) > 23)
                        {
                            strhour = checkTime.Substring(0, 1);
                            strminutes = checkTime.Substring(1, 2);
                        }
                    }
                    else if (checkTime.Length == 4)
                    {
                        // A digit in the last place means a two-digit hour and two-digit minutes:
                        // "1030" gives "10" and "30".
                        if (Char.IsDigit(checkTime, 3))
                        {
                            strhour = checkTime.Substring(0, 2);
                            strminutes = checkTime.Substring(2, 2);
                        }
                        else
                        {
                            strhour = checkTime.Substring(0, 1);
                            strminutes = checkTime.Substring(1, 2);
                        }
                        // Worked example: "14" with "PM" appended is "14PM". This gives hour "14"
                        // and minutes "PM". CheckHourFormat turns it into "2", and the >=12 branch
                        // produces "2:00 PM".
                        if (checkTime.ToUpper().Contains("AM") || checkTime.ToUpper().Contains("PM"))
                        {
                            strhour = checkTime.Substring(0, 2);
                            strminutes = checkTime.Substring(2, 2);
                        }
                    }
                    // tmpMinutes keeps the raw minutes, which may be "PM", because status 2
                    // returns "" for such text and the designator would otherwise be lost.
                    string chkHour = string.Empty;
                    string tmpMinutes = string.Empty;
                    tmpMinutes = strminutes;
                    chkHour = this.GetTimeFormat(strhour, 1);
                    strminutes = this.GetTimeFormat(strminutes, 2);
                    this.gSelectedTime = this.CheckHourFormat(chkHour);

                    // For an hour below 12 with numeric minutes, the designator comes from the raw
                    // minutes or the typed text: "930PM" gives "9:30 PM". "975PM" builds "9:75 PM"
                    // and is then rejected by the check for minutes above 59.
                    if (Convert.ToInt32(strhour) < 12 && strminutes != "")
                    {
                        if (tmpMinutes.ToUpper() == "PM" || strChk[0].ToUpper().Contains("PM"))
                            this.gSelectedTime = this.gSelectedTime + ":" + strminutes + " " + "PM";
                        else
                            this.gSelectedTime = this.gSelectedTime + ":" + strminutes + " " + "AM";
                        try
                        {
                            if (Convert.ToInt32(strminutes) > 59)
                            {
                                return false;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Hour only, below 12: "4PM" gives "4:00 PM".
                        if (Convert.ToInt32(strhour) < 12 && strminutes == "")
                        {
                            if (tmpMinutes.ToUpper() == "PM" || strChk[0].ToUpper().Contains("PM"))
                                this.gSelectedTime = this.gSelectedTime + ":" + "00" + " " + "PM";
                            else
                                this.gSelectedTime = this.gSelectedTime + ":" + "00" + " " + "AM";
                        }
                        else
                        {
                            // Hours 12 to 23 are always PM: "1430" with "AM" appended gives "14"
                            // and "30", which becomes "2:30 PM".
                            if (Convert.ToInt32(strhour) >= 12 && Convert.ToInt32(strhour) < 24 && strminutes != "")
                            {
                                this.gSelectedTime = this.gSelectedTime + ":" + strminutes + " " + "PM";
                                try
                                {
                                    if (Convert.ToInt32(strminutes) > 59)
                                    {
                                        return false;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else
                                if (Convert.ToInt32(strhour) >= 12 && Convert.ToInt32(strhour) < 24 && strminutes == "")
                                    this.gSelectedTime = this.gSelectedTime + ":" + "00" + " " + "PM";
                                else
                                    this.error = true;
                        }
                    }
                    // This returns true even when the error field was just set; SetMyreminder
                    // checks that field separately.
                    return true;
                }
                else if (strChk.Length == 2)
                {
                    // The designator is stripped from the minutes part, so "9:30PM" leaves "30"
                    // with PM.
                    string strAMorPM = string.Empty;
                    if (strChk[1].ToUpper().Contains("AM"))
                    {
                        strAMorPM = "AM";
                        strChk[1] = strChk[1].ToUpper().Replace("AM", "");
                    }
                    else if (strChk[1].ToUpper().Contains("PM"))
                    {
                        strAMorPM = "PM";
                        strChk[1] = strChk[1].ToUpper().Replace("PM", "");
                    }
                    // Empty minutes become "0": "9:" with "PM" appended yields "9:0 PM".
                    if (strChk[1] == null || strChk[1] == "")
                        strChk[1] = "0";

                    // The hour must be below 24 and the minutes at most 59; otherwise the time is
                    // rejected.
                    if (Convert.ToInt32(strChk[0]) < 24 && Convert.ToInt32(strChk[1]) <= 59)
                    {
                        this.gSelectedTime = this.CheckHourFormat(strChk[0]);
                        // A 24-hour hour from 13 to 23 is PM, whatever designator was typed or
                        // appended.
                        if (Convert.ToInt32(strChk[0]) > 12)
                            strAMorPM = "PM";
                        if (strAMorPM == "AM" || strAMorPM == "PM")
                            this.gSelectedTime = this.gSelectedTime + ":" + strChk[1] + " " + strAMorPM;
                        else
                            this.gSelectedTime = this.gSelectedTime + ":" + strChk[1];
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                // Reached only with two or more colons. True comes back only when the second part
                // is four characters ending in AM/PM, with minutes up to 59 and an hour up to 12,
                // and gSelectedTime then stays empty.
                if (strChk[1].Replace(" ", "").Trim().Length == 4)
                {
                    if (strChk[1].ToUpper().EndsWith("AM") || strChk[1].ToUpper().EndsWith("PM"))
                    {
                        strChk[1] = strChk[1].Replace(" ", "");
                        string time = strChk[1].Remove(2, 2);
                        if (Convert.ToInt32(time) <= 59 && Convert.ToInt32(strChk[0]) <= 12)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
                }
                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Reaches the "No D&amp;ate" entry of the "Follow &amp;Up" popup, which must sit at index
        /// 22 of the inspector's "Standard" command bar, and executes every match. Any failure,
        /// such as a missing inspector, a shorter bar or a different caption, is swallowed, and the
        /// item is then left without that follow-up.
        /// </summary>
        private void RunFollowUpNoDate(Outlook.MailItem mailItem)
        {
            try
            {
                foreach (Microsoft.Office.Core.CommandBar cb in mailItem.GetInspector.CommandBars)
                {
                    if (cb.Name == "Standard")
                    {
                        // CommandBar control collections are 1-based, which is why the loop below
                        // runs from 1 to Count.
                        if (cb.Controls[22].Caption == "Follow &Up")
                        {
                            Microsoft.Office.Core.CommandBarPopup barPopup = (Microsoft.Office.Core.CommandBarPopup)cb.Controls[22];

                            for (int i = 1; i <= barPopup.Controls.Count; i++)
                            {
                                string s = barPopup.Controls[i].Caption;
                                switch (s)
                                {
                                    case ("No D&ate"):
                                        try
                                        {
                                            barPopup.Controls[i].Execute();
                                        }
                                        catch
                                        {
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validates the time, publishes the choice to ThisAddIn and, for an item not yet written,
        /// rewrites its reminder, then refreshes the ribbon and closes. Both failure paths show the
        /// same message and clear error so the next OK click starts clean.
        /// </summary>
        private void SetMyreminder()
        {
            if (CheckTime())
            {
                if (error == false)
                {
                    reminderDate = dtpReminderDate.Text;
                    reminderTime = cmbReminderTime.Text.Trim();

                    if (chkReminderMe.Checked)
                        myReminder = true;
                    else
                        myReminder = false;

                    // These ThisAddIn copies are made whether or not the item itself is written
                    // below.
                    ThisAddIn.reminderDate = dtpReminderDate.Text;
                    ThisAddIn.reminderTime = cmbReminderTime.Text.Trim();
                    ThisAddIn.myReminderMe = myReminder;

                    if (!newMail)
                    {
                        Outlook.MailItem mailItem = selectedItem as Outlook.MailItem;

                        if (mailItem != null)
                        {
                            try
                            {
                                // Reminder, flag request and task flag are cleared first, so the
                                // new settings start from an unflagged item.
                                mailItem.ReminderSet = false;
                                mailItem.FlagRequest = null;
                                mailItem.ClearTaskFlag();
                            }
                            catch
                            {
                            }
                            // The long date text plus " " plus gSelectedTime is parsed, such as a
                            // date followed by "9:30 PM".
                            DateTime dt = new DateTime();
                            try
                            {
                                reminderDate = reminderDate + " " + this.gSelectedTime;
                                dt = Convert.ToDateTime(reminderDate);
                            }
                            catch
                            {
                                // An unparseable date or time falls back to this moment plus one
                                // day.
                                dt = System.DateTime.Now.AddDays(1);
                            }

                            if (ThisAddIn.oMailType == "Compose")
                                ReminderForNewMail(mailItem, dt);
                            else
                                ReminderForReadMail(mailItem, dt);
                            // Marks the item as written so that another call does not write it
                            // again.
                            this.newMail = true;

                        }
                    }

                    RefreshRibbonControls();
                    this.Close();
                    return;
                }
                else
                {
                    MessageBox.Show("You must specify a valid date and/or time." +
      "Check your entries in this dialog box to verify they represent a valid date and/or time.", "Microsoft Office Outlook");
                    error = false;
                    return;
                }
            }
            else
            {
                MessageBox.Show("You must specify a valid date and/or time." +
                                "Check your entries in this dialog box to verify they represent a valid date and/or time.", "Microsoft Office Outlook");
                error = false;
                return;
            }
        }

        private void ReminderForNewMail(Outlook.MailItem mailItem, DateTime dt)
        {

            try
            {
                // With both boxes ticked, the reminder is set and the no-date follow-up is run
                // before the start, due and reminder times are all set to dt.
                if (chkReminderMe.Checked == true && chkRemindAllRecipients.Checked == true)
                {
                    ThisAddIn.oMailRemindMe = true;
                    ThisAddIn.oNewMailTasktype = 2;
                    mailItem.ReminderSet = true;
                    RunFollowUpNoDate(mailItem);
                    mailItem.ReminderTime = dt;
                    mailItem.FlagDueBy = dt;
                    mailItem.TaskStartDate = dt;
                    mailItem.TaskDueDate = dt;
                    mailItem.FlagDueBy = dt;
                    mailItem.FlagRequest = "Reminder:";

                    Microsoft.Office.Interop.Outlook.UserProperty oUProp;
                    // Each branch that writes dt stores it in "MyFollwUpTime", and the constructor
                    // reads that property back when the dialog reopens.
                    oUProp = mailItem.UserProperties.Add("MyFollwUpTime", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime, false, Type.Missing);
                    oUProp.Value = dt;
                }
                else if (chkReminderMe.Checked == true && chkRemindAllRecipients.Checked == false)
                {
                    // Remind Me alone: oNewMailTasktype 1, the no-date follow-up, and only
                    // TaskStartDate is set; ReminderSet is not touched.
                    ThisAddIn.oMailRemindMe = true;
                    ThisAddIn.oNewMailTasktype = 1;
                    RunFollowUpNoDate(mailItem);
                    mailItem.TaskStartDate = dt;
                    Microsoft.Office.Interop.Outlook.UserProperty oUProp;
                    oUProp = mailItem.UserProperties.Add("MyFollwUpTime", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime, false, Type.Missing);
                    oUProp.Value = dt;
                }
                else if (chkReminderMe.Checked == false && chkRemindAllRecipients.Checked == true)
                {
                    ThisAddIn.oMailRemindMe = false;
                    mailItem.ReminderSet = true;
                    mailItem.TaskStartDate = dt;
                    mailItem.ReminderTime = dt;
                    // The flag text uses the picker and combo text as shown, not the normalized
                    // gSelectedTime.
                    mailItem.FlagRequest = "Reminder: " + dtpReminderDate.Text + " " + cmbReminderTime.Text;

                    Microsoft.Office.Interop.Outlook.UserProperty oUProp;
                    oUProp = mailItem.UserProperties.Add("MyFollwUpTime", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime, false, Type.Missing);
                    oUProp.Value = dt;
                }
                else
                {
                    // With neither box ticked, nothing is written to the item; only the add-in
                    // flag is cleared.
                    ThisAddIn.oMailRemindMe = false;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message.ToString()); }
        }

        private void ReminderForReadMail(Outlook.MailItem mailItem, DateTime dt)
        {

            // A ticked Remind Me flags the read item as a no-date task with reminder time dt and
            // stores the property.
            if (chkReminderMe.Checked == true)
            {
                mailItem.ClearTaskFlag();
                mailItem.ReminderTime = dt;
                mailItem.MarkAsTask(Microsoft.Office.Interop.Outlook.OlMarkInterval.olMarkNoDate);
                mailItem.ReminderSet = true;

                Microsoft.Office.Interop.Outlook.UserProperty oUProp;
                oUProp = mailItem.UserProperties.Add("MyFollwUpTime", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime, false, Type.Missing);
                oUProp.Value = dt;
                mailItem.Save();
            }
         
                // Saved in every case, so an unticked Remind Me still saves the flags that
                // SetMyreminder cleared, leaving the item without a reminder.
                mailItem.Save();
        }

        private void RefreshRibbonControls()
        {
            // Compose windows use the control ids ending in "1"; read mail uses the ids without
            // that suffix.
            if (ThisAddIn.oMailType == "Compose")
            {
                Globals.ThisAddIn.ribbon.Refresh("FollowUp1");
                Globals.ThisAddIn.ribbon.Refresh("Delegate1");
                Globals.ThisAddIn.ribbon.Refresh("SetReminder1");
            }
            else
            {
                Globals.ThisAddIn.ribbon.Refresh("SetReminder");
                Globals.ThisAddIn.ribbon.Refresh("FollowUp");
                Globals.ThisAddIn.ribbon.Refresh("Delegate");
            }
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (cmbReminderTime.Text != "")
            {
                // Text whose first character is not a digit is refused before any parsing.
                if (char.IsDigit(cmbReminderTime.Text, 0))
                    this.SetMyreminder();
                else
                    error = true;

                // SetMyreminder clears error on its own failure paths, so this is reached only for
                // the non-digit case.
                if (error)
                {
                    MessageBox.Show("You must specify a valid date and/or time." + "Check your entries in this dialog box to verify they represent a valid date and/or time.", "Microsoft Office Outlook");
                    error = false;
                    return;
                }
            }
            else
            {
                MessageBox.Show("Please select time....!!", "Microsoft Office Outlook");
                return;
            }

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // FormClosed refreshes the ribbon too, so Cancel refreshes it twice.
            Close();
            RefreshRibbonControls();
        }

        private void btnClearReminder_Click(object sender, EventArgs e)
        {
            Outlook.MailItem mailItem = (Outlook.MailItem)selectedItem;

            // In compose mode the flag, the reminder and the add-in's remind-me flag are cleared,
            // but the item is not saved and its user property stays.
            if (ThisAddIn.oMailType == "Compose")
            {
                mailItem.ClearTaskFlag();
                mailItem.ReminderSet = false;
                mailItem.FlagRequest = null;
                mailItem.ClearTaskFlag();
                ThisAddIn.oMailRemindMe = false;
            }
            else
            {
                // On read mail the dialog fields are reset, the stored follow-up time is removed,
                // and the item is saved.
                mailItem.ClearTaskFlag();
                this.dtpReminderDate.Value = System.DateTime.Now;
                this.cmbReminderTime.Text = "";
                try
                {
                    // This removes the stored follow-up time. The catch covers an item that has
                    // none.
                    mailItem.UserProperties.Find("MyFollwUpTime", Type.Missing).Delete();
                }
                catch
                {
                }
                mailItem.Save();
            }
            RefreshRibbonControls();
            Close();

        }

        private void frmReminder_Load(object sender, EventArgs e)
        {
            // Applies the time the constructor prepared: gTimeVal, or "4:00 PM" when
            // mShowDefaultTime is 1.
            if (mShowDefaultTime == 0)
                this.cmbReminderTime.Text = gTimeVal;
            else
                this.cmbReminderTime.Text = "4:00 PM";

                // Both statics are reset so that their values do not reach the next dialog opened.
                mShowDefaultTime=0;
        gTimeVal="";
        }

        /// <summary>
        /// Runs on every close, including after OK and Clear Reminder, which have already refreshed
        /// the ribbon themselves.
        /// </summary>
        private void frmReminder_FormClosed(object sender, FormClosedEventArgs e)
        {
            RefreshRibbonControls();
        }
    }
}
