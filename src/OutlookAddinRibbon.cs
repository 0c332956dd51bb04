/*
 * Supplies the ribbon XML and the callbacks for three toggle-style buttons (delegate, follow up,
 * reminder) that Outlook shows in contact, compose and read windows. GetCustomUI picks an embedded
 * XML resource by ribbon id, and Outlook then calls the image, pressed-state and action callbacks
 * by the names that XML gives. Each action first checks registration or trial, then finds the
 * inspector for the clicked control's window and changes its mail item's Categories or opens the
 * reminder dialog. After a change it invalidates the matching controls so that Office calls
 * GetPressed again and the button shows the new state. Ribbon_OnLoad must have stored the
 * IRibbonUI before Refresh can invalidate anything.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using OutLookNewAddins.Properties;
using stdole;

namespace OutLookNewAddins
{
    /// <summary>
    /// COM-visible so that Office can reach IRibbonExtensibility and call the public callbacks by
    /// name through late binding.
    /// </summary>
    [ComVisible(true)]
    public class OutlookAddinRibbon : IRibbonExtensibility
    {
        private Microsoft.Office.Interop.Outlook.Application Application;
        /// <summary>
        /// Set only by Ribbon_OnLoad; Refresh and RibbonUI depend on it.
        /// </summary>
        private IRibbonUI ribbon;

        public OutlookAddinRibbon(Microsoft.Office.Interop.Outlook.Application outlookApplication)
        {
            Application = outlookApplication;
        }

        /// <summary>
        /// Outlook calls this once per ribbon type and uses the returned markup for every window of
        /// that type.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            if (ribbonID == "Microsoft.Outlook.Contact")
            {
                return GetResourceText("Outlook Track-It.OutlookRibbonXCS.xml");

            }
            else if (ribbonID == "Microsoft.Outlook.Mail.Compose")
            {
                // oMailType is a single static shared by all windows, and it is set only when the
                // ribbon XML is loaded. The ribbon's own refresh and pressed-state callbacks judge
                // the item instead, since another window may have loaded its ribbon since.
                ThisAddIn.oMailType = "Compose";
                return GetResourceText("OutLookNewAddins.OutlookAddinNew.xml");
            }
            else if (ribbonID == "Microsoft.Outlook.Mail.Read")
            {
                ThisAddIn.oMailType = "Read";
                return GetResourceText("OutLookNewAddins.OutlookAddinRead.xml");
            }
            else
            {
                // An empty string tells Office to add no custom UI for that window type.
                return String.Empty;
            }
        }
        /// <summary>
        /// Compares the requested name against every manifest resource name, ignoring case, and
        /// returns the first match read to the end as text; with no match the result is null.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (String.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Delegate toggle. If the product is neither registered nor on trial, a modal register
        /// dialog is shown and the click goes on only if IsRegistered reads true once the dialog
        /// closes.
        /// </summary>
        public void DelegateButton_Action(IRibbonControl control, bool isPressed)
        {
            Registration reg = new Registration();
            if (!reg.IsRegistered && !reg.IsOnTrial())
            {
                OutLookNewAddins.frmRegister register = new frmRegister();
                register.ShowDialog();
                if (!reg.IsRegistered)
                    return;
            }

            // Any COM or item error is swallowed here, so a failed click leaves the item and the
            // button as they were.
            try
            {

                OutlookInspectorNew outlookInspector = ThisAddIn.FindOutlookInspector(control.Context);
                if (outlookInspector != null)
                {
                    MailItem mailItem = outlookInspector.CurrentItem;
                    if (mailItem != null)
                    {

                        // Categories act as a small state machine: null becomes "Delegate",
                        // "Delegate" becomes null, and "Follow Up" is replaced by "Delegate", so
                        // the two buttons exclude each other. Equals is exact, so any other value,
                        // such as "Delegate, Follow Up", is left unchanged, though the ribbon is
                        // still refreshed.
                        if (mailItem.Categories == null)
                            mailItem.Categories = "Delegate";
                        else if (mailItem.Categories.Equals("Delegate"))
                            mailItem.Categories = null;
                        else if (mailItem.Categories.Equals("Follow Up"))
                        {
                            mailItem.Categories = null;
                            mailItem.Categories = "Delegate";
                        }
                        // Invalidation makes Office call GetPressed again, so the toggle follows
                        // the category just written.
                        RefreshRibbonControls(mailItem);

                    }
                }
            }
            catch (System.Exception)
            { }
        }
        private void RefreshRibbonControls(MailItem mailItem)
        {
            // Compose and read ribbons use different control ids (with and without the "1"
            // suffix), so only the set that belongs to the item's window is invalidated: a message
            // not yet sent is in a compose window.
            if (!mailItem.Sent)
            {
                Globals.ThisAddIn.ribbon.Refresh("FollowUp1");
                Globals.ThisAddIn.ribbon.Refresh("Delegate1");
                Globals.ThisAddIn.ribbon.Refresh("SetReminder1");
            }
            else
            {
                // Only an item that has been sent is saved here; a compose item keeps the change
                // unsaved in its open window.
                mailItem.Save(); Globals.ThisAddIn.ribbon.Refresh("SetReminder");
                Globals.ThisAddIn.ribbon.Refresh("FollowUp");
                Globals.ThisAddIn.ribbon.Refresh("Delegate");
            }
        }
        /// <summary>
        /// Opens the reminder dialog modally for the current item. Errors from reading the item or
        /// from the dialog are caught by the inner handler, so the outer one only covers finding
        /// the inspector.
        /// </summary>
        public void Setremider_Action(IRibbonControl control, bool isPressed)
        {
            Registration reg = new Registration();
            if (!reg.IsRegistered && !reg.IsOnTrial())
            {
                OutLookNewAddins.frmRegister register = new frmRegister();
                register.ShowDialog();
                if (!reg.IsRegistered)
                    return;
            }
            try
            {

                OutlookInspectorNew outlookInspector = ThisAddIn.FindOutlookInspector(control.Context);
                if (outlookInspector != null)
                {
                    try
                    {

                        MailItem mailItem = outlookInspector.CurrentItem;
                        if (mailItem != null)
                        {
                            frmReminder frm = new frmReminder(outlookInspector.CurrentItem, false);
                            frm.ShowDialog();
                            frm.BringToFront();
                        }
                    }
                    catch
                    { }


                }
            }
            catch (System.Exception)
            { }
        }
        /// <summary>
        /// Follow-up toggle, the mirror of DelegateButton_Action: null becomes "Follow Up", "Follow
        /// Up" becomes null, and "Delegate" is replaced by "Follow Up"; any other value is left
        /// unchanged.
        /// </summary>
        public void folloupButton_Action(IRibbonControl control, bool isPressed)
        {
            Registration reg = new Registration();

            if (!reg.IsRegistered && !reg.IsOnTrial())
            {
                OutLookNewAddins.frmRegister register = new frmRegister();
                register.ShowDialog();
                if (!reg.IsRegistered)
                    return;
            }

            try
            {

                OutlookInspectorNew outlookInspector = ThisAddIn.FindOutlookInspector(control.Context);
                if (outlookInspector != null)
                {
                    MailItem mailItem = outlookInspector.CurrentItem;
                    if (mailItem != null)
                    {

                        if (mailItem.Categories == null)
                            mailItem.Categories = "Follow Up";
                        else if (mailItem.Categories.Equals("Follow Up"))
                            mailItem.Categories = null;
                        else if (mailItem.Categories.Equals("Delegate"))
                        {
                            mailItem.Categories = null;
                            mailItem.Categories = "Follow Up";
                        }
                        RefreshRibbonControls(mailItem);

                    }
                }
            }
            catch (System.Exception)
            { }
        }
        /// <summary>
        /// Compose ids (with the "1" suffix) and read ids share one icon file per button.
        /// ConvertImage turns the bitmap into the IPictureDisp that Office expects, and an unknown
        /// id returns null, so that control gets no image.
        /// </summary>
        public IPictureDisp GetImage(IRibbonControl control)
        {
            IPictureDisp pict = null;
            switch (control.Id)
            {

                case "Delegate1":
                case "Delegate":
                    pict = ConvertImage.Convert(ConvertImage.GetResourceBitmap("delegate_icon_32x32.ico"));

                    break;
                case "FollowUp1":
                case "FollowUp":
                    pict = ConvertImage.Convert(ConvertImage.GetResourceBitmap("followup_icon_32x32.ico"));

                    break;
                case "SetReminder1":
                case "SetReminder":
                    pict = ConvertImage.Convert(ConvertImage.GetResourceBitmap("reminder_icon_32x32.ico"));

                    break;

            }
            return pict;
        }
        /// <summary>
        /// Outlook calls this when the ribbon loads; the handle kept here is the one needed later
        /// to invalidate controls.
        /// </summary>
        public void Ribbon_OnLoad(IRibbonUI ribbonUI)
        {
            this.ribbon = ribbonUI;

        }
        /// <summary>
        /// Asks Office to call this control's callbacks, such as getImage and getPressed, again.
        /// Any failure, for example a null ribbon before load, is ignored.
        /// </summary>
        public void Refresh(string controlID)
        {
            try
            {
                this.ribbon.InvalidateControl(controlID);
            }
            catch
            {
            }
        }
        public IRibbonUI RibbonUI
        {
            get { return this.ribbon; }
        }
        /// <summary>
        /// A button shows as pressed only when Categories equals its category exactly; C# string ==
        /// is ordinal. For example, "Delegate" presses Delegate and Delegate1, while "delegate" or
        /// "Delegate, Follow Up" presses neither.
        /// </summary>
        public bool GetPressed(IRibbonControl control)
        {

            OutlookInspectorNew outlookInspector = ThisAddIn.FindOutlookInspector(control.Context);
            bool isPressed = false;
            if (outlookInspector != null)
            {
                MailItem currentItem = outlookInspector.CurrentItem;

                switch (control.Id)
                {
                    case "Delegate":
                    case "Delegate1":
                        if (currentItem.Categories == "Delegate")
                            isPressed = true;
                        break;
                    case "FollowUp1":
                    case "FollowUp":
                        if (currentItem.Categories == "Follow Up")
                            isPressed = true;
                        break;


                    default:
                        isPressed = false;
                        break;
                }
            }
            return isPressed;
        }
        public bool GetPressedReminder(IRibbonControl control)
        {

            OutlookInspectorNew outlookInspector = ThisAddIn.FindOutlookInspector(control.Context);
            bool isPressed = false;
            if (outlookInspector != null)
            {
                MailItem currentItem = outlookInspector.CurrentItem;

                switch (control.Id)
                {
                    case "SetReminder1":
                    case "SetReminder":

                        // A compose item (one not yet sent) also counts as reminded when a flag
                        // request exists or the shared oMailRemindMe flag is set. This flag is
                        // static and is not tied to this particular item.
                        if (!currentItem.Sent)
                        {
                            isPressed = false;
                            if (currentItem.ReminderSet || !string.IsNullOrEmpty(currentItem.FlagRequest) || ThisAddIn.oMailRemindMe)
                                isPressed = true;
                        }
                        else
                        {
                            // A sent item counts as reminded only through ReminderSet. For
                            // example, an item with FlagRequest "Follow up" and no reminder shows
                            // pressed while being composed but not pressed once sent.
                            if (currentItem.ReminderSet)
                                isPressed = true;
                        }
                        break;


                    default:
                        isPressed = false;
                        break;
                }
            }
            return isPressed;
        }

    }
}
