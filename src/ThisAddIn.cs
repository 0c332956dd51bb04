/*
 * Joins an Outlook add-in to Outlook and gives users a "Follow Up" / "Delegate" workflow on mail.
 * The VSTO runtime first calls the constructor, then Initialize, FinishInitialization and
 * InitializeDataBindings. FinishInitialization wires Startup, and Startup runs InitializeApp.
 * InitializeApp hooks the Outlook events, recreates the two categories and saved search folders
 * filtered on them, and builds an explorer toolbar and a top menu. Toolbar buttons and
 * context-menu entries toggle a single category on selected mail or start a reminder, each behind
 * the same registration check. Shared state ties the handlers together: ContextClicked links a
 * context menu display to its click, newMail and objSelectedItem steer the reminder handlers, and
 * oMailType picks which ribbon controls are refreshed.
 */
namespace OutLookNewAddins
{
    using System;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using Office = Microsoft.Office.Core;
    using Microsoft.Office.Core;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Outlook;
    using System.Reflection;
    using System.IO;
    using System.Xml;
    using System.Collections.Generic;
    using System.Text;

    [System.Runtime.InteropServices.ComVisible(false)]
    [StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddIn, IStartup
    {
        public const string USER_PROP_PREFIX =
     "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}";
        /// <summary>
        /// Caption of the existing menu-bar control that the add-in's popup menu is inserted in
        /// front of; InitializeApp looks it up by this caption, so the menu placement depends on a
        /// control with exactly this caption being on the active menu bar.
        /// </summary>
        const string _MENU_BEFORE = "Help";
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private IRuntimeServiceProvider RuntimeCallback;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private IHostItemProvider HostItemHost;
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private ICachedDataProvider DataHost;
        internal Outlook.Application Application;
        /// <summary>
        /// Held in a field so the collection whose NewInspector event is subscribed stays
        /// referenced for the add-in's lifetime, as Outlook interop event sources must be; explr,
        /// oSent and the command bar fields are kept the same way.
        /// </summary>
        private Outlook.Inspectors m_Inspectors;
        private object missing = Type.Missing;
        internal static Microsoft.Office.Core.IRibbonUI m_Ribbon;
        /// <summary>
        /// One wrapper per open mail inspector: m_Inspectors_NewInspector adds it after
        /// FindOutlookInspector finds no existing one, and windownew_Close removes it, so a window
        /// is never wrapped twice.
        /// </summary>
        internal static List<OutlookInspectorNew> m_WindowsNew = new List<OutlookInspectorNew>();
        /// <summary>
        /// Set to an empty string when a mail inspector opens and to null when an item is sent;
        /// RefreshRibbonControls compares it with "Compose" to choose between the two sets of
        /// ribbon control IDs.
        /// </summary>
        public static string oMailType;
        public static bool oMailRemindMe = false;
        public static bool oSelectFollowUp = false;
        /// <summary>
        /// Items_ItemAdd acts on a newly sent item only while this is 1 or more, and sets it back
        /// to 0 once it has flagged one item.
        /// </summary>
        public static int oNewMailTasktype;
        /// <summary>
        /// Filled from the embedded view resource in CreateSearchFolders and reapplied by
        /// SetCurrentView on each switch to a Follow Up or Delegate folder; it stays null until
        /// CreateSearchFolders reaches that point.
        /// </summary>
        private string viewXml;
        private Outlook.View folderView;
        private Outlook.NameSpace oMyNamespace;
        private Outlook.Categories oCategories;
        /// <summary>
        /// Set when an item context menu is shown; each context-menu click handler acts only while
        /// it is true and clears it first, so one menu display allows at most one action.
        /// </summary>
        private bool ContextClicked = false;
        private bool g_CustomTBItemsClicked = false;

        public bool myReminder = false;
        /// <summary>
        /// Chooses the reminder path: false uses the explorer selection, true reuses
        /// objSelectedItem as stored. Within this file it is only ever set back to false after a
        /// dialog.
        /// </summary>
        public bool newMail = false;
        private object objSelectedItem;
        public static string reminderDate;
        public static string reminderTime;
        public static bool myReminderMe = false;
        /// <summary>
        /// Created on first request in RequestService; RefreshRibbonControls reaches it through
        /// Globals.ThisAddIn, so it must exist before any toolbar reminder click.
        /// </summary>
        public OutlookAddinRibbon ribbon;
        private CommandBar _menuBar;
        private object _helpMenuIndex;
        private CommandBarPopup _topMenu;
        private CommandBarButton _helpMenuItem;
        private CommandBarButton _reportMenuItem;

        private CommandBarButton _privacyMenuItem;
        private CommandBarButton _registerMenuItem;
        private CommandBarButton _referMenuItem;
        private CommandBarButton _aboutMenuItem;

        private XmlDocument doc = new XmlDocument();
        private Folder oSent;
        private Outlook.Explorer explr;
        /// <summary>
        /// The add-in's explorer toolbar; setReminderButton_Click searches it for control 7578, so
        /// that control has to be added here.
        /// </summary>
        private CommandBar cBar;
        private CommandBarButton followUpToolbarButton;
        private CommandBarButton delegateToolbarButton;
        private CommandBarButton reminderToolbarButton;

        protected override object RequestService(Guid serviceGuid)
        {
            // The Office host asks for the ribbon through this service GUID. A single
            // OutlookAddinRibbon is created lazily and then reused, so every later request gets the
            // same instance that RefreshRibbonControls refreshes through Globals.
            if (serviceGuid == typeof(Microsoft.Office.Core.IRibbonExtensibility).GUID)
            {
                if (ribbon == null)
                    ribbon = new OutlookAddinRibbon(Application);
                return ribbon;
            }
            // Any service other than ribbon extensibility is resolved by the base add-in class.
            return base.RequestService(serviceGuid);
        }

        /// <summary>
        /// Supplies the caption of the add-in's top menu. With no non-empty title attribute, the
        /// file name of CodeBase without its extension is used, e.g. a CodeBase ending in
        /// "/OutLookNewAddins.DLL" gives "OutLookNewAddins".
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes =
                    Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }
        public string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
        /// <summary>
        /// This getter and the three below share one pattern: read the first matching assembly
        /// attribute, or "" when the attribute is absent.
        /// </summary>
        public string AssemblyDescription
        {
            get
            {
                // Get all Description attributes on this assembly
                object[] attributes =
                    Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Description attribute, return its value
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }
        public string AssemblyProduct
        {
            get
            {
                // Get all Product attributes on this assembly
                object[] attributes =
                    Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // If there aren't any Product attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Product attribute, return its value
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }
        public string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                object[] attributes =
                    Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Copyright attribute, return its value
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }
        public string AssemblyCompany
        {
            get
            {
                // Get all Company attributes on this assembly
                object[] attributes =
                    Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // If there aren't any Company attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Company attribute, return its value
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }

/// <summary>
/// Calls the constructor for the base class
/// </summary>
/// <param name="RuntimeCallback">Pass the RuntimeCallback parameter received
/// in your add-in's constructor to the base class constructor</param>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
public ThisAddIn(IRuntimeServiceProvider RuntimeCallback)
    : 
    base((IHostItemProvider)RuntimeCallback.GetService(typeof(IHostItemProvider)), RuntimeCallback, "AddIn", null, "ThisAddIn")
{
    // Kept so Initialize can fetch the host-item and cached-data services through it.
    this.RuntimeCallback = RuntimeCallback;
}
/// <summary>
/// Called by the Visual Studio Tools for Office runtime when initializing the add-in.
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
public void Initialize()
{
    HostItemHost = (IHostItemProvider)this.RuntimeCallback.GetService(typeof(IHostItemProvider));
    DataHost = (ICachedDataProvider)RuntimeCallback.GetService(typeof(ICachedDataProvider));
    object obj = null;
    // The Outlook Application comes from the host by name; InitializeApp and every handler depend
    // on this object.
    HostItemHost.GetHostObject("Microsoft.Office.Interop.Outlook.Application", "Application", out obj);
    Application = ((Outlook.Application)(obj));
    // Published before any start-up work so RefreshRibbonControls can reach the ribbon through
    // Globals.
    Globals.ThisAddIn = this;
    System.Windows.Forms.Application.EnableVisualStyles();
    InitializeCachedData();
    this.InitializeControls();
    this.InitializeComponents();
    this.InitializeData();
    // Opens the BeginInit that EndInitialization closes from InitializeDataBindings, so the
    // runtime has to call Initialize before InitializeDataBindings.
    this.BeginInitialization();
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
public void FinishInitialization()
{
    // The Startup and Shutdown handlers are wired before OnStartup raises Startup; in the other
    // order ThisAddIn_Startup would not run.
    InternalStartup();
    this.OnStartup();
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
public void InitializeDataBindings()
{
    this.BindToData();
    this.EndInitialization();
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
public override void OnShutdown()
{
    // Task panes are disposed before the base shutdown runs.
    this.CustomTaskPanes.Dispose();
    base.OnShutdown();
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
private void InitializeCachedData()
{
    // With no cached-data provider there is nothing to restore; filling happens only once the
    // provider reports its cache as initialized.
    if (this.DataHost == null)
    {
        return;
    }
    if (this.DataHost.IsCacheInitialized)
    {
        this.DataHost.FillCachedData(this);
    }
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
private void InitializeData()
{
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
private void BindToData()
{
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Diagnostics.DebuggerNonUserCode]
private void StartCaching(string MemberName)
{
    // Unlike InitializeCachedData, this and the other caching helpers below assume DataHost is set
    // and do not test it for null.
    this.DataHost.StartCaching(this, MemberName);
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Diagnostics.DebuggerNonUserCode]
private void StopCaching(string MemberName)
{
    this.DataHost.StopCaching(this, MemberName);
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Diagnostics.DebuggerNonUserCode]
private bool IsCached(string MemberName)
{
    return this.DataHost.IsCached(this, MemberName);
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
private void BeginInitialization()
{
    this.BeginInit();
    this.CustomTaskPanes.BeginInit();
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
private void EndInitialization()
{
    this.CustomTaskPanes.EndInit();
    this.EndInit();
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
private void InitializeControls()
{
    // Must run before BeginInitialization and OnShutdown, which both use CustomTaskPanes.
    this.CustomTaskPanes = new Microsoft.Office.Tools.CustomTaskPaneCollection(this.HostItemHost, this.RuntimeCallback, "CustomTaskPanes", this, "CustomTaskPanes");
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
private void InitializeComponents()
{
}

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
[System.Diagnostics.DebuggerNonUserCode]
private bool NeedsFill(string MemberName)
{
    return this.DataHost.NeedsFill(this, MemberName);
}

private void ThisAddIn_Startup(object sender, System.EventArgs e)
{
    // The Outlook UI and event hooks are set up before the licence check, so they exist even while
    // the registration dialog is open; ShowDialog is modal, so start-up waits until it closes.
    InitializeApp();
    Registration reg = new Registration();
    // Check for licensing
    if (reg.IsRegistered == false && reg.IsOnTrial() == false)
    {
        frmRegister registration = new frmRegister();
        registration.ShowDialog();
    }
}

private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
{
}

/// <summary>
/// Joins the add-in to Outlook: its events, the categories and search folders, the explorer
/// toolbar and the add-in's menu before Help.
/// </summary>
private void InitializeApp()
{
    m_Inspectors = Application.Inspectors;
    // Each new inspector gets a chance to be wrapped; only mail items are, in
    // m_Inspectors_NewInspector.
    m_Inspectors.NewInspector += new InspectorsEvents_NewInspectorEventHandler(m_Inspectors_NewInspector);
    Application.ItemSend += new ApplicationEvents_11_ItemSendEventHandler(Application_ItemSend);
    Application.NewMailEx += new ApplicationEvents_11_NewMailExEventHandler(Application_NewMailEx);
    Application.ItemContextMenuDisplay += new ApplicationEvents_11_ItemContextMenuDisplayEventHandler(Application_ItemContextMenuDisplay);
    // The toolbar and folder-switch hook attach to the explorer active at start-up only.
    explr = Application.ActiveExplorer();
    explr.FolderSwitch += new ExplorerEvents_10_FolderSwitchEventHandler(ThisAddIn_FolderSwitch);
    // Also creates the search folders, which need the categories and oMyNamespace it sets.
    CreateCategories();

    // Outlook's built-in control 7578 goes on the toolbar too: the context menu's Set Reminder
    // finds it there.
    cBar = explr.CommandBars.Add(OutLookNewAddins.Properties.Resources.CommandBarName, MsoBarPosition.msoBarTop, false, true);
    // Each toolbar button carries a tag, and its handler acts only when Ctrl.Tag matches that tag.
    followUpToolbarButton = AddButton(cBar.Controls, "Follow Up", "btnFollowUp", followUpToolbarButton_Click);
    delegateToolbarButton = AddButton(cBar.Controls, "Delegate", "btnDelegate", delegateToolbarButton_Click);
    reminderToolbarButton = AddButton(cBar.Controls, "Reminder", "btnReminder", reminderToolbarButton_Click);
    cBar.Controls.Add(MsoControlType.msoControlButton, 7578, missing, missing, true);
    cBar.Visible = true;

    _menuBar = explr.CommandBars.ActiveMenuBar;
    // Passing the Help control's index as the Before argument puts the add-in's popup directly in
    // front of Help.
    _helpMenuIndex = _menuBar.Controls[_MENU_BEFORE].Index;
    _topMenu = (CommandBarPopup)_menuBar.Controls.Add(MsoControlType.msoControlPopup, missing, missing, _helpMenuIndex, true);
    _topMenu.Caption = AssemblyTitle;
    _topMenu.Visible = true;
    // Menu items get a null tag; their handlers do not check it.
    _helpMenuItem = AddButton(_topMenu.Controls, "Help", null, _helpMenu_Click);
    _reportMenuItem = AddButton(_topMenu.Controls, "Report a Bug", null, _reportBugMenu_Click);
    _privacyMenuItem = AddButton(_topMenu.Controls, "Privacy Statement", null, _privacyStatementMenu_Click);
    _registerMenuItem = AddButton(_topMenu.Controls, "Register", null, _registerMenu_Click);
    _referMenuItem = AddButton(_topMenu.Controls, "Refer a Friend", null, _referAFriendMenu_Click);
    _aboutMenuItem = AddButton(_topMenu.Controls, "About", null, _aboutMenu_Click);
}

/// <summary>
/// Adds a caption-only button; the final true marks it temporary, so Office does not keep it after
/// Outlook closes. Callers that store the returned button in a field keep it referenced, which
/// keeps its Click subscription alive.
/// </summary>
internal static CommandBarButton AddButton(CommandBarControls controls, string caption, string tag,
    _CommandBarButtonEvents_ClickEventHandler click)
{
    CommandBarButton button = (CommandBarButton)controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
    button.Style = MsoButtonStyle.msoButtonCaption;
    button.Caption = caption;
    button.Tag = tag;
    button.Click += click;
    return button;
}

/// <summary>
/// Sent Items' ItemAdd flags a sent follow-up (Items_ItemAdd); it is joined once.
/// </summary>
private void GetSentItemsFolder()
{
    // Called for every new mail inspector; the null check makes sure ItemAdd is subscribed only
    // once.
    if (oSent == null)
    {
        oSent = (Folder)Application.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
        oSent.Items.ItemAdd += new ItemsEvents_ItemAddEventHandler(Items_ItemAdd);
    }
}

void _helpMenu_Click(CommandBarButton Ctrl,
  ref bool CancelDefault)
{
    // Process.Start with a web address opens it in the default browser; the next three menu
    // handlers that do this work the same way.
    System.Diagnostics.Process.Start("http://www.addin-support.example/help.aspx");
}
void _reportBugMenu_Click(CommandBarButton Ctrl,
  ref bool CancelDefault)
{
    System.Diagnostics.Process.Start("http://www.addin-support.example/report-a-bug.aspx");
}
void _privacyStatementMenu_Click(CommandBarButton Ctrl,
  ref bool CancelDefault)
{
    System.Diagnostics.Process.Start("http://www.addin-support.example/privacy.aspx");
}
void _registerMenu_Click(CommandBarButton Ctrl,
  ref bool CancelDefault)
{
    Registration reg = new Registration();
    // Registered users see the registration details form; everyone else sees the registration
    // form.
    if (reg.IsRegistered)
    {
        //Registartion page
        frmRegistered registered = new frmRegistered();
        registered.ShowDialog();
    }
    else
    {
        frmRegister registration = new frmRegister();
        registration.ShowDialog();
    }
}
void _referAFriendMenu_Click(CommandBarButton Ctrl,
  ref bool CancelDefault)
{
    System.Diagnostics.Process.Start("http://www.addin-support.example/refer-a-friend.aspx");
}
void _aboutMenu_Click(CommandBarButton Ctrl,
  ref bool CancelDefault)
{
    frmAboutBox about = new frmAboutBox();
    about.ShowDialog();
}
private void Application_NewMailEx(string EntryIDCollection)
{
    // Outlook passes the entry IDs of the arrived items as one comma-separated string, so "A,B"
    // splits into two IDs.
    string[] Ids = EntryIDCollection.Split(',');
    foreach (string Id in Ids)
    {
    };
}
private void SetCurrentView()
{
    // Applies the stored view XML to the explorer's current view; any failure, such as viewXml
    // still being null, is ignored and the view stays as it was.
    try{        
        folderView = (Outlook.View)explr.CurrentView;
        folderView.XML = viewXml;
        folderView.Apply();
    }
    catch{}
}
/// <summary>
/// Finds an embedded resource by name, ignoring case, and reads it to the end as text; it returns
/// null when no name matches, e.g. for anything other than "OutLookNewAddins.DefaultView.xml.xml"
/// when that is the only resource.
/// </summary>
private static string GetResourceText(string resourceName)
{
    Assembly asm = Assembly.GetExecutingAssembly();
    string[] resourceNames = asm.GetManifestResourceNames();
    for (int i = 0; i < resourceNames.Length; ++i)
    {
        if (String.Compare(resourceName, resourceNames[i],
             StringComparison.OrdinalIgnoreCase) == 0)
        {
            using (StreamReader resourceReader = new StreamReader(
                       asm.GetManifestResourceStream(resourceNames[i])))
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

private void Application_ItemContextMenuDisplay(CommandBar CommandBar, Selection Selection)
{
    // The three entries are added every time the menu is shown; they are not stored, and
    // ContextClicked then arms one click.
    AddButton(CommandBar.Controls, "Follow Up", null, setFollowUpButton_Click);
    AddButton(CommandBar.Controls, "Set Reminder", null, setReminderButton_Click);
    AddButton(CommandBar.Controls, "Delegate", null, delegateButton_Click);
    ContextClicked = true;
}

private void setFollowUpButton_Click(CommandBarButton Ctrl,
ref bool CancelDefault)
{
    Registration reg = new Registration();
    // Check for licensing
    if (reg.IsRegistered == false && reg.IsOnTrial() == false)
    {
        frmRegister registration = new frmRegister();
        registration.ShowDialog();
        if (reg.IsRegistered == false)
        {
            return;
        }
    }
    try
    {
        if (ContextClicked == true)
        {
            ContextClicked = false;
            {
                // Only the first MailItem in the selection is changed, because of the break after
                // Save.
                foreach (var selectedItem
                    in Application.ActiveExplorer().Selection)
                {
                    var mailItem
                        = selectedItem as Outlook.MailItem;
                    if (mailItem != null)
                    {
                        // Toggle rules compare the whole Categories string: null becomes "Follow
                        // Up", "Follow Up" is cleared, and "Delegate" is replaced. Any other
                        // value, e.g. "Follow Up, Work", is left as it is but still saved.
                        if (mailItem.Categories == null)
                        {
                            mailItem.Categories = "Follow Up";
                        }
                        else if
                            (mailItem.Categories.Equals("Follow Up"))
                        {
                            mailItem.Categories = null;
                        }
                        else if
                           (mailItem.Categories.Equals("Delegate"))
                        {
                            mailItem.Categories = null;
                            mailItem.Categories = "Follow Up";
                        }
                        mailItem.Save();
                        break;

                    }
                }
            }
        }
    }
    catch
    {
    }
}
private void setReminderButton_Click(CommandBarButton Ctrl,
ref bool CancelDefault)
{
    Registration reg = new Registration();
    // Check for licensing
    if (reg.IsRegistered == false && reg.IsOnTrial() == false)
    {
        frmRegister registration = new frmRegister();
        registration.ShowDialog();
        if (reg.IsRegistered == false)
        {
            return;
        }
    }
    try
    {
        if (ContextClicked == true)
        {
            ContextClicked = false;

            if (!newMail)
            {
                // With an empty selection the loop never runs, so objSelectedItem keeps the
                // Selection collection itself, which is non-null, and the built-in control is
                // still executed. Otherwise the last non-null selected item wins.
                object selectedItem = Application.ActiveExplorer().Selection;
                foreach (var item
                    in Application.ActiveExplorer().Selection)
                {
                    if (item != null)
                    {
                        selectedItem = item;
                    }
                }

                objSelectedItem = selectedItem;

                if (objSelectedItem != null)
                {

                    // Searches the toolbar recursively for control 7578 and runs it, instead of
                    // opening the add-in's own reminder form.
                    CommandBarControl controlPluginPopup = cBar.FindControl(
                       missing, 7578, missing, missing, true);

                    controlPluginPopup.Execute();
                    newMail = false;
                }
            }
            else
            {
                // When newMail is set, the form gets whatever objSelectedItem holds from earlier;
                // it is not read from the selection here.
                frmReminder oFrmReminder = new frmReminder(objSelectedItem, newMail);
                oFrmReminder.ShowDialog();
                oFrmReminder.BringToFront();
                newMail = false;
            }
            // Set true whenever the context path completes without an exception, whichever branch
            // ran.
            myReminder = true;
        }
    }
    catch
    {
    }
}
private void delegateButton_Click(CommandBarButton Ctrl,
ref bool CancelDefault)
{
    Registration reg = new Registration();
    // Check for licensing
    if (reg.IsRegistered == false && reg.IsOnTrial() == false)
    {
        frmRegister registration = new frmRegister();
        registration.ShowDialog();
        if (reg.IsRegistered == false)
        {
            return;
        }
    }
    try
    {
        if (ContextClicked == true)
        {
            ContextClicked = false;
            {
                // Same single-item toggle as Follow Up with the two names swapped: null becomes
                // "Delegate", "Delegate" is cleared, and "Follow Up" is replaced.
                foreach (var selectedItem
                    in Application.ActiveExplorer().Selection)
                {
                    var mailItem
                        = selectedItem as Outlook.MailItem;
                    if (mailItem != null)
                    {
                        if (mailItem.Categories == null)
                        {
                            mailItem.Categories = "Delegate";
                        }
                        else if
                            (mailItem.Categories.Equals("Delegate"))
                        {
                            mailItem.Categories = null;
                        }
                        else if
                           (mailItem.Categories.Equals("Follow Up"))
                        {
                            mailItem.Categories = null;
                            mailItem.Categories = "Delegate";
                        }
                        mailItem.Save();
                        break;
                    }
                }
            }
        }
    }
    catch
    {
    }
}

#region categories

/// <summary>
/// Recreates the two categories with fixed colours on each start-up. Category indexes are 1-based,
/// and each loop stops after one Remove, so the shifted indexes are never walked. Together the two
/// loops for a name remove at most two existing entries of that name.
/// </summary>
private void CreateCategories()
{
    try
    {
        // Get Outlook NameSpace
        oMyNamespace
            = Application.GetNamespace("MAPI");
        oCategories
            = oMyNamespace.Categories;
        // If a lookup or Remove throws, the Adds below are skipped, but CreateSearchFolders still
        // runs because it sits outside this inner try.
        try
        {
            for (int i = 1; i <= oCategories.Count; i++)
            {
                // The first dark-blue "Delegate" is removed; a user's own dark-blue category stays.
                if (oCategories[i].Color ==
                  OlCategoryColor.olCategoryColorDarkBlue && oCategories[i].Name == "Delegate")
                {
                    oCategories.Remove(i);
                    break;
                }
            }
            //Remove Delegate flag
            for (int i = 1; i <= oCategories.Count; i++)
            {
                if (oCategories[i].Name == "Delegate")
                {
                    oCategories.Remove(i);
                    break;
                }
            }
            for (int i = 1; i <= oCategories.Count; i++)
            {
                // The same applies to a dark-red "Follow Up".
                if (oCategories[i].Color ==
                    OlCategoryColor.olCategoryColorDarkRed && oCategories[i].Name == "Follow Up")
                {
                    oCategories.Remove(i);
                    break;
                }
            }

            for (int i = 1; i <= oCategories.Count; i++)
            {
                if (oCategories[i].Name ==
                   "Follow Up")
                {
                    oCategories.Remove(i);
                    break;
                }
            }

            // Adding after the removals lets the category take the add-in's colour even if a
            // same-named category had another colour before.
            oCategories.Add("Follow Up",
                       OlCategoryColor.olCategoryColorDarkRed,
                       null);
            oCategories.Add("Delegate",
                       OlCategoryColor.olCategoryColorDarkBlue,
                       null);
        }
        catch { }
        CreateSearchFolders();
    }
    catch
    {
    }
}

#endregion

void Items_ItemAdd(object Item)
{
    try
    {
        // A sent item that is not a MailItem fails this cast, and the exception is swallowed.
        Outlook.MailItem oNotificationItem = (Outlook.MailItem)Item;

        if (oNewMailTasktype >= 1)
        {
            Outlook.UserProperty oProp;
            // The time the reminder dialog stored on the message is used for the reminder time,
            // the start date and the due date. An item without it is left alone.
            oProp = oNotificationItem.UserProperties.Find("MyFollwUpTime", missing);
            oNotificationItem.ReminderTime
                = Convert.ToDateTime(oProp.Value);
            oNotificationItem.MarkAsTask
                (Outlook.OlMarkInterval.olMarkNoDate);
            oNotificationItem.ReminderSet = true;
            oNotificationItem.FlagRequest = "Remind Me:";
            oNotificationItem.TaskStartDate
                = Convert.ToDateTime(oProp.Value);
            oNotificationItem.TaskDueDate
                = Convert.ToDateTime(oProp.Value);
            oNotificationItem.Save();
            // Skipped when anything above throws, such as a missing user property;
            // oNewMailTasktype then stays armed for the next item added to Sent Items.
            oNewMailTasktype = 0;
        }
    }
    catch
    {
    }
}

/// <summary>
/// Gives objFolder the Position of the first navigation folder whose display name contains "Sent
/// Items", with a case-sensitive match, so the new folder takes that slot ahead of it. Positions
/// run from 1 to Count; if nothing matches, the position is left unchanged.
/// </summary>
private void SortFolderBeforeSentItems
    (Outlook.NavigationFolder objFolder,
    Outlook.NavigationFolders objFolders)
{
    int indx;
    for (indx = 1; indx <= objFolders.Count; indx++)
    {
        NavigationFolder objTempFolder = objFolders[indx];
        if (objTempFolder.DisplayName.IndexOf("Sent Items") > -1)
        {
            objFolder.Position = objTempFolder.Position;
            return;
        }
    }
}

private void CreateSearchFolders()
{
    // The navigation group is resolved outside the try block, so an exception from the explorer or
    // navigation pane escapes to the caller. That caller is CreateCategories, whose catch
    // swallows it.
    Microsoft.Office.Interop.Outlook.NavigationPane navPane
        = Application.ActiveExplorer().NavigationPane;

    Microsoft.Office.Interop.Outlook.MailModule mailModule
        = (Microsoft.Office.Interop.Outlook.MailModule)
        navPane.Modules.GetNavigationModule(
        Microsoft.Office.Interop.Outlook.OlNavigationModuleType.
        olModuleMail);

    Microsoft.Office.Interop.Outlook.NavigationGroup foldersGroup
        = mailModule.NavigationGroups.GetDefaultNavigationGroup
        (Microsoft.Office.Interop.Outlook.OlGroupType.
         olFavoriteFoldersGroup);

    try
    {
        // The scope is the whole store above the Inbox and the filter matches one category name;
        // the third AdvancedSearch argument, true, includes subfolders.
        String scopeString = BuildScopeString();
        String strSearch = BuildFromString("Follow Up");
        Outlook.Search searchRead;
        try
        {
            searchRead = Application.AdvancedSearch
              (scopeString, strSearch, true, null);
        }
        catch
        {
            searchRead = null;
        }

        // The search is saved as a search folder named after the category, which is the name
        // ThisAddIn_FolderSwitch later matches.
        Outlook.MAPIFolder searchFolder = searchRead.Save("Follow Up");

        // The same view XML is kept in viewXml so SetCurrentView can reapply it on folder
        // switches.
        viewXml = GetResourceText("OutLookNewAddins.DefaultView.xml.xml");

        searchFolder.CurrentView.XML = viewXml;
        searchFolder.CurrentView.Apply();
        searchFolder.CurrentView.Save();
        // The folder is added to the Favorites group and then moved in front of Sent Items.
        NavigationFolder outlookFolder = foldersGroup.NavigationFolders.Add(searchFolder);

        
        SortFolderBeforeSentItems(outlookFolder, foldersGroup.NavigationFolders);


        searchFolder.ShowItemCount = Microsoft.Office.Interop.Outlook.OlShowItemCount.olShowTotalItemCount;

        // The second pass repeats the steps for "Delegate", but sets ShowItemCount before adding
        // the folder to Favorites.
        string strSearch1 = BuildFromString("Delegate");

        try
        {
            searchRead = Application.AdvancedSearch(scopeString,
            strSearch1, true, null);
        }
        catch
        {
            searchRead = null;
        }

        searchFolder = searchRead.Save("Delegate");

        viewXml = GetResourceText("OutLookNewAddins.DefaultView.xml.xml");

        searchFolder.CurrentView.XML = viewXml;
        searchFolder.CurrentView.Apply();
        searchFolder.CurrentView.Save();

        searchFolder.ShowItemCount 
            = Microsoft.Office.Interop.Outlook.OlShowItemCount.olShowTotalItemCount;
        outlookFolder = foldersGroup.NavigationFolders.Add(searchFolder);

        SortFolderBeforeSentItems(outlookFolder, foldersGroup.NavigationFolders);

    }
    catch
    {
    }
}

/// <summary>
/// Builds a DASL filter on the Keywords property, which holds an item's categories; "Follow Up"
/// gives (("urn:schemas-microsoft-com:office:office#Keywords" = 'Follow Up')), and any other name
/// gives an empty string.
/// </summary>
private string BuildFromString(string searchFolder)
{
    StringBuilder strBuilder = new StringBuilder();

    switch (searchFolder)
    {
        case "Delegate":
            strBuilder.AppendFormat("(({0}",
                Quote("urn:schemas-microsoft-com:office:office#Keywords"));
            strBuilder.AppendFormat(" = 'Delegate'))");
            break;
        case "Follow Up":
            strBuilder.AppendFormat("(({0}",
                Quote("urn:schemas-microsoft-com:office:office#Keywords"));
            strBuilder.AppendFormat(" = 'Follow Up'))");
            break;

        default:
            break;
    }

    return strBuilder.ToString();
}

/// <summary>
/// The Inbox's parent is the root of the default store. This needs oMyNamespace, which
/// CreateCategories sets before it calls CreateSearchFolders.
/// </summary>
private string BuildScopeString()
{
    Outlook.MAPIFolder inbox
        = oMyNamespace.GetDefaultFolder
        (Microsoft.Office.Interop.
         Outlook.OlDefaultFolders.olFolderInbox);

    Outlook.MAPIFolder parentFolder
        = (Outlook.MAPIFolder)inbox.Parent;
    // The folder path is wrapped in single quotes as AdvancedSearch expects for scope; a quote
    // inside the path is doubled.
    return SQLQuote(parentFolder.FolderPath);
}

#region searchconst

/// <summary>
/// Wraps a value in double quotes without escaping; it is used for DASL property names, which
/// contain no quotes.
/// </summary>
private string Quote(string Data)
{
    StringBuilder sb = new StringBuilder();

    sb.Append('"');
    sb.Append(Data);
    sb.Append('"');

    return sb.ToString();
}
private string SQLQuote(string Data)
{
    StringBuilder sb = new StringBuilder();

    sb.Append("'");
    sb.Append(Data.Replace("'", "''"));
    sb.Append("'");

    return sb.ToString();
}
#endregion

/// <summary>
/// Matches by folder name alone, so any folder named "Delegate" or "Follow Up" gets the stored
/// view, not only the saved search folders.
/// </summary>
private void ThisAddIn_FolderSwitch()
{
    Outlook.MAPIFolder oFolderIn
        = Application.ActiveExplorer().CurrentFolder;

    if (
        (oFolderIn.Name == "Delegate") ||
        (oFolderIn.Name == "Follow Up")
        )
        SetCurrentView();
    oFolderIn = null;
}
private void m_Inspectors_NewInspector
    (Microsoft.Office.Interop.Outlook.Inspector Inspector)
{
    // The item wrapper supplies Class, so non-mail inspectors such as appointments are ignored.
    OutlookItem outlookItem = new OutlookItem
        (Inspector.CurrentItem);
    if (outlookItem.Class
        == Microsoft.Office.Interop.Outlook.OlObjectClass.olMail)
    {
        OutlookInspectorNew oi = FindOutlookInspector(Inspector);

        if (oi == null)
        {
            // A new mail window starts with oMailType empty and the remind-me flag cleared, so
            // earlier settings do not carry over.
            oMailType = string.Empty;
            oMailRemindMe = false;
            OutlookInspectorNew windownew = new OutlookInspectorNew(Inspector);
            windownew.Close += new EventHandler(windownew_Close);
            windownew.InvalidateControl += new EventHandler<OutlookInspectorNew.InvalidateEventArgs>
                (windownew_InvalidateControl);
            m_WindowsNew.Add(windownew);
            // Sent Items is hooked only after a mail window first opens, since Items_ItemAdd
            // handles sent mail.
            GetSentItemsFolder();
        }



    }
}
private void Application_ItemSend(object Item, ref bool Cancel)
{
    // Clearing oMailType means later ribbon refreshes use the IDs without the "1" suffix.
    oMailType = null;
}

void windownew_InvalidateControl(object sender, OutlookInspectorNew.InvalidateEventArgs e)
{
    // Forwards a wrapper's request to redraw a ribbon control by ID; when m_Ribbon is null,
    // nothing is done.
    if (m_Ribbon != null) m_Ribbon.InvalidateControl(e.ControlID);
    
}
void windownew_Close(object sender, EventArgs e)
{
    try
    {
        // A sender that is not a wrapper fails the cast, and the exception is swallowed.
        OutlookInspectorNew windownew = (OutlookInspectorNew)sender;
        windownew.Close -= new EventHandler(windownew_Close);
        m_WindowsNew.Remove(windownew);
    }
    catch { }
}

/// <summary>
/// Same licence gate as the context handlers. RefreshRibbonControls at the end runs on every path
/// except the early licence return.
/// </summary>
void reminderToolbarButton_Click(Microsoft.Office.Core.CommandBarButton Ctrl,
ref bool CancelDefault)
{
    Registration reg = new Registration();
    // Check for licensing
    if (reg.IsRegistered == false && reg.IsOnTrial() == false)
    {
        frmRegister registration = new frmRegister();
        registration.ShowDialog();
        if (reg.IsRegistered == false)
        {
            return;
        }
    }

    if (Ctrl.Tag == "btnReminder")
    {
        if (!newMail)
        {
            // Unlike the context-menu version, this starts from null, so an empty selection opens
            // no form; otherwise the last non-null selected item is used.
            object selectedItem = null;
            foreach (var item
                in Application.ActiveExplorer().Selection)
            {
                if (item != null)
                {
                    selectedItem = item;
                }
            }

            objSelectedItem = selectedItem;

            if (objSelectedItem != null)
            {
                frmReminder oFrmReminder = new frmReminder(objSelectedItem, newMail);
                oFrmReminder.ShowDialog();
                oFrmReminder.BringToFront();
                newMail = false;
            }
        }
        else
        {
            frmReminder oFrmReminder = new frmReminder(objSelectedItem, newMail);
            oFrmReminder.ShowDialog();
            oFrmReminder.BringToFront();
            newMail = false;
        }
        myReminder = true;

    }
    RefreshRibbonControls();
}

/// <summary>
/// "Compose" selects the control IDs ending in "1", and any other value, null included, selects the
/// plain IDs. It needs Globals.ThisAddIn.ribbon, which exists only after the host has requested the
/// ribbon.
/// </summary>
private void RefreshRibbonControls()
{
    if (oMailType == "Compose")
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


void delegateToolbarButton_Click(Microsoft.Office.Core.CommandBarButton Ctrl,
ref bool CancelDefault)
{
    Registration reg = new Registration();
    // Check for licensing
    if (reg.IsRegistered == false && reg.IsOnTrial() == false)
    {
        frmRegister registration = new frmRegister();
        registration.ShowDialog();
        if (reg.IsRegistered == false)
        {
            return;
        }
    }
    if (Ctrl.Tag == "btnDelegate")
    {
        // Unlike delegateButton_Click there is no break, so every selected MailItem is toggled;
        // there is also no try/catch, so a COM error leaves this handler.
        foreach (var selectedItem
            in Application.ActiveExplorer().Selection)
        {
            var mailItem = selectedItem
                as Microsoft.Office.Interop.Outlook.MailItem;

            if (mailItem != null)
            {
                if (mailItem.Categories == null)
                {
                    mailItem.Categories = "Delegate";
                }
                else if
                    (mailItem.Categories.Equals("Delegate"))
                {
                    mailItem.Categories = null;
                }
                else if
                   (mailItem.Categories.Equals("Follow Up"))
                {
                    mailItem.Categories = null;
                    mailItem.Categories = "Delegate";
                }
                mailItem.Save();
            }
        }
    }
}
/// <summary>
/// Acts only for the button tagged "btnFollowUp", after the same licence gate as the other
/// handlers.
/// </summary>
void followUpToolbarButton_Click(Microsoft.Office.Core.CommandBarButton Ctrl,
ref bool CancelDefault)
{
    Registration reg = new Registration();
    // Check for licensing
    if (reg.IsRegistered == false && reg.IsOnTrial() == false)
    {
        frmRegister registration = new frmRegister();
        registration.ShowDialog();
        if (reg.IsRegistered == false)
        {
            return;
        }
    }
    if (Ctrl.Tag == "btnFollowUp")
    {
        // This also toggles every selected MailItem, using the same rules as
        // setFollowUpButton_Click.
        foreach (var selectedItem
            in Application.ActiveExplorer().Selection)
        {
            var mailItem = selectedItem
                as Microsoft.Office.Interop.Outlook.MailItem;

            if (mailItem != null)
            {
                if (mailItem.Categories == null)
                {
                    mailItem.Categories = "Follow Up";
                }
                else if
                    (mailItem.Categories.Equals("Follow Up"))
                {
                    mailItem.Categories = null;
                }
                else if
                   (mailItem.Categories.Equals("Delegate"))
                {
                    mailItem.Categories = null;
                    mailItem.Categories = "Follow Up";
                }
                mailItem.Save();
            }
        }
    }
}


/// <summary>
/// Returns the first wrapper whose Window equals the given window by ==, or null when none matches;
/// the caller treats null as not yet wrapped.
/// </summary>
internal static OutlookInspectorNew FindOutlookInspector(object window)
{
    foreach (OutlookInspectorNew windownew in m_WindowsNew)
    {
        if (windownew.Window == window)
        {
            return windownew;
        }
    }
    return null;
}
#region VSTO Generated Code

/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method with the code editor.
/// </summary>
private void InternalStartup()
{
    // Runs from FinishInitialization just before OnStartup, so Startup is subscribed in time to
    // call ThisAddIn_Startup.
    this.Startup += new System.EventHandler(ThisAddIn_Startup);
    this.Shutdown += new System.EventHandler(this.ThisAddIn_Shutdown);
}

#endregion

}
}
