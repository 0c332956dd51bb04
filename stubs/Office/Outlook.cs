// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which can't run here: a
// mailbox kept in memory that gives back what the add-in sets, and raises Outlook's events when
// the host does what a user or the mail server would.
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.Office.Core;

    public enum OlObjectClass { olMail = 43 }

    public enum OlDefaultFolders { olFolderSentMail = 5, olFolderInbox = 6 }

    public enum OlItemType { olMailItem = 0 }

    public enum OlInspectorClose { olDiscard = 1 }

    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }

    public enum OlFlagIcon { olNoFlagIcon = 0 }

    public enum OlMarkInterval { olMarkToday = 0, olMarkNoDate = 4 }

    public enum OlUserPropertyType { olDateTime = 5 }

    public enum OlShowItemCount { olShowTotalItemCount = 2 }

    public enum OlNavigationModuleType { olModuleMail = 0 }

    public enum OlGroupType { olFavoriteFoldersGroup = 4 }

    public enum OlCategoryColor
    {
        olCategoryColorNone = 0, olCategoryColorRed = 1, olCategoryColorOrange = 2, olCategoryColorYellow = 4,
        olCategoryColorGreen = 5, olCategoryColorBlue = 8, olCategoryColorPurple = 9,
        olCategoryColorDarkRed = 16, olCategoryColorDarkBlue = 23
    }

    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);
    public delegate void ApplicationEvents_11_NewMailExEventHandler(string EntryIDCollection);
    public delegate void ApplicationEvents_11_ItemContextMenuDisplayEventHandler(CommandBar CommandBar, Selection Selection);
    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
    public delegate void ItemEvents_10_OpenEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);

    public class Application
    {
        private readonly NameSpace session = new NameSpace();
        private readonly Explorer explorer;

        public Application()
        {
            explorer = new Explorer(session);
            Inspectors = new Inspectors();
        }

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        public event ApplicationEvents_11_NewMailExEventHandler NewMailEx;
        public event ApplicationEvents_11_ItemContextMenuDisplayEventHandler ItemContextMenuDisplay;

        public Inspectors Inspectors { get; private set; }

        public Explorer ActiveExplorer()
        {
            return explorer;
        }

        /// <summary>The mail window opened last, or null.</summary>
        public Inspector ActiveInspector()
        {
            return Inspectors.Open.Count > 0 ? Inspectors.Open[Inspectors.Open.Count - 1] : null;
        }

        /// <summary>
        /// The Type argument is ignored in this stub, so any string gives the one session, whereas
        /// Outlook supports only "MAPI".
        /// </summary>
        public NameSpace GetNamespace(string Type)
        {
            return session;
        }

        /// <summary>A new message, not yet saved in any folder.</summary>
        public object CreateItem(OlItemType ItemType)
        {
            // ItemType is ignored in this stub, so every item made is a MailItem, whereas Outlook
            // makes an item of the type asked for.
            return new MailItem(this, false);
        }

        /// <summary>
        /// Scope, filter and subfolder flag are ignored and no search runs, so
        /// AdvancedSearchComplete is never raised, unlike Outlook, which searches asynchronously
        /// and raises that event when done.
        /// </summary>
        public Search AdvancedSearch(string Scope, object Filter, object SearchSubFolders, object Tag)
        {
            return new Search();
        }

        /// <summary>What the mail server does: a mail comes into the Inbox, then NewMailEx.</summary>
        public MailItem Deliver(string subject)
        {
            MailItem mail = new MailItem(this, true);
            mail.Subject = subject;
            mail.Move(session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
            if (NewMailEx != null)
                NewMailEx(mail.EntryID);
            return mail;
        }

        /// <summary>A right-click on the selection: ItemContextMenuDisplay is handed the menu before it shows.</summary>
        public CommandBar ShowContextMenu()
        {
            CommandBar menu = new CommandBar(null, "Context Menu");
            if (ItemContextMenuDisplay != null)
                ItemContextMenuDisplay(menu, explorer.Selection);
            return menu;
        }

        internal bool RaiseItemSend(MailItem mail)
        {
            bool cancel = false;
            if (ItemSend != null)
                ItemSend(mail, ref cancel);
            return !cancel;
        }
    }

    public class NameSpace
    {
        private readonly Folder inbox;
        private readonly Folder sentItems;

        internal NameSpace()
        {
            Folder root = new Folder("Mailbox", null);
            inbox = new Folder("Inbox", root);
            sentItems = new Folder("Sent Items", root);
            Categories = new CategoriesClass();
        }

        public Categories Categories { get; private set; }

        /// <summary>
        /// Any folder type but olFolderInbox gives Sent Items in this stub, whereas Outlook gives
        /// the default folder of the type asked for.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return FolderType == OlDefaultFolders.olFolderInbox ? inbox : sentItems;
        }
    }

    public interface Categories : IEnumerable
    {
        int Count { get; }
        Category this[object Index] { get; }
        Category Add(string Name, object Color, object ShortcutKey);
        void Remove(object Index);
    }

    /// <summary>Outlook's default colour categories to start with.</summary>
    public class CategoriesClass : Categories
    {
        private readonly List<Category> categories = new List<Category>();

        internal CategoriesClass()
        {
            Add("Red Category", OlCategoryColor.olCategoryColorRed, null);
            Add("Orange Category", OlCategoryColor.olCategoryColorOrange, null);
            Add("Yellow Category", OlCategoryColor.olCategoryColorYellow, null);
            Add("Green Category", OlCategoryColor.olCategoryColorGreen, null);
            Add("Blue Category", OlCategoryColor.olCategoryColorBlue, null);
            Add("Purple Category", OlCategoryColor.olCategoryColorPurple, null);
        }

        public int Count { get { return categories.Count; } }

        /// <summary>A category by its position (from 1) or its name.</summary>
        public Category this[object Index]
        {
            get { return Index is int ? categories[(int)Index - 1] : categories.Find(c => c.Name == (string)Index); }
        }

        public Category Add(string Name, object Color, object ShortcutKey)
        {
            Category category = new Category(Name, Color == null ? OlCategoryColor.olCategoryColorNone : (OlCategoryColor)Color);
            categories.Add(category);
            return category;
        }

        public void Remove(object Index)
        {
            categories.Remove(this[Index]);
        }

        public IEnumerator GetEnumerator()
        {
            return categories.GetEnumerator();
        }
    }

    public class Category
    {
        internal Category(string name, OlCategoryColor color)
        {
            Name = name;
            Color = color;
        }

        public string Name { get; private set; }

        public OlCategoryColor Color { get; private set; }
    }

    public class MAPIFolder
    {
        internal MAPIFolder(string name, MAPIFolder parent)
        {
            Name = name;
            Parent = parent;
            Items = new Items();
            CurrentView = new View();
        }

        public string Name { get; private set; }

        public object Parent { get; private set; }

        public string FolderPath
        {
            get { return (Parent == null ? "\\\\" : ((MAPIFolder)Parent).FolderPath + "\\") + Name; }
        }

        public Items Items { get; private set; }

        public View CurrentView { get; private set; }

        public OlShowItemCount ShowItemCount { get; set; }
    }

    public class Folder : MAPIFolder
    {
        internal Folder(string name, MAPIFolder parent) : base(name, parent)
        {
        }
    }

    /// <summary>The view is shown as soon as its XML is set, so Apply and Save have nothing left to do.</summary>
    public class View
    {
        internal View()
        {
            XML = "<view type=\"table\"><viewname>Messages</viewname></view>";
        }

        public string XML { get; set; }

        public void Apply()
        {
        }

        public void Save()
        {
        }
    }

    public class Items : IEnumerable
    {
        internal readonly List<object> List = new List<object>();

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        public object this[object Index]
        {
            get { return List[(int)Index - 1]; }
        }

        internal void Add(object item)
        {
            List.Add(item);
            if (ItemAdd != null)
                ItemAdd(item);
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    /// <summary>What is found is not kept: nothing reads a search folder's items.</summary>
    public class Search
    {
        internal Search()
        {
        }

        /// <summary>Saves the search as a search folder with that name.</summary>
        public MAPIFolder Save(string Name)
        {
            return new Folder(Name, null);
        }
    }

    public class Selection : IEnumerable
    {
        internal readonly List<object> List = new List<object>();

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    /// <summary>The main window: a folder shown, a selection, the menu bar and the navigation pane.</summary>
    public class Explorer
    {
        private MAPIFolder currentFolder;

        internal Explorer(NameSpace session)
        {
            currentFolder = session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
            Selection = new Selection();
            NavigationPane = new NavigationPane();
            NavigationFolders favorites = NavigationPane.Modules.Mail.NavigationGroups.Favorites.NavigationFolders;
            favorites.Add(currentFolder);
            favorites.Add(session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
            CommandBars = new CommandBars();
            CommandBar menuBar = CommandBars.Add("Menu Bar", MsoBarPosition.msoBarTop, true, false);
            foreach (string menu in new string[] { "File", "Edit", "View", "Go", "Tools", "Actions", "Help" })
                menuBar.Controls.Add(MsoControlType.msoControlPopup, 30000, Type.Missing, Type.Missing, false).Caption = menu;
        }

        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;

        public Selection Selection { get; private set; }

        public NavigationPane NavigationPane { get; private set; }

        public CommandBars CommandBars { get; private set; }

        public object CurrentView
        {
            get { return currentFolder.CurrentView; }
        }

        public MAPIFolder CurrentFolder
        {
            get { return currentFolder; }
            set
            {
                currentFolder = value;
                Selection.List.Clear();
                if (FolderSwitch != null)
                    FolderSwitch();
            }
        }

        public void ClearSelection()
        {
            Selection.List.Clear();
        }

        public void AddToSelection(object Item)
        {
            Selection.List.Add(Item);
        }
    }

    public class Inspectors
    {
        internal readonly List<Inspector> Open = new List<Inspector>();

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        internal void Add(Inspector inspector)
        {
            Open.Add(inspector);
            if (NewInspector != null)
                NewInspector(inspector);
        }
    }

    /// <summary>A mail window.</summary>
    public class Inspector
    {
        /// <summary>
        /// The window comes with Outlook's "Standard" bar: 21 of Outlook's buttons, then at 22 the
        /// Follow Up popup of its flag commands. They are built-in commands (Id 0: the stand-in
        /// doesn't number them), there to be found and doing nothing when run.
        /// </summary>
        internal Inspector(MailItem item)
        {
            CurrentItem = item;
            CommandBars = new CommandBars();
            CommandBar standard = CommandBars.Add("Standard", MsoBarPosition.msoBarTop, false, false);
            for (int button = 1; button < 22; button++)
                standard.Controls.Add(MsoControlType.msoControlButton, 0, Type.Missing, Type.Missing, false);
            CommandBarPopup followUp = (CommandBarPopup)standard.Controls.Add(MsoControlType.msoControlPopup, 0, Type.Missing, Type.Missing, false);
            followUp.Caption = "Follow &Up";
            foreach (string flag in new string[] { "&Today", "To&morrow", "This &Week", "&Next Week", "No D&ate", "&Custom...", "Add &Reminder...", "Mark Co&mplete", "&Clear Flag" })
                followUp.Controls.Add(MsoControlType.msoControlButton, 0, Type.Missing, Type.Missing, false).Caption = flag;
        }

        public object CurrentItem { get; private set; }

        public CommandBars CommandBars { get; private set; }

        /// <summary>The item's Close event, then the window is gone.</summary>
        public void Close(OlInspectorClose SaveMode)
        {
            ((MailItem)CurrentItem).CloseWindow(this);
        }
    }

    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_OpenEventHandler Open;
        event ItemEvents_10_CloseEventHandler Close;
    }

    public class MailItem : ItemEvents_10_Event
    {
        /// <summary>The date Outlook gives a date that isn't set.</summary>
        internal static readonly DateTime None = new DateTime(4501, 1, 1);
        private static int lastEntryID;
        private readonly Application application;
        private MAPIFolder folder;
        private Inspector inspector;
        private ItemEvents_10_OpenEventHandler open;
        private ItemEvents_10_CloseEventHandler close;

        internal MailItem(Application application, bool sent)
        {
            this.application = application;
            Sent = sent;
            // Entry IDs here are a running count shared by every MailItem in the process, unlike
            // Outlook's long hexadecimal store IDs.
            EntryID = (++lastEntryID).ToString();
            Importance = OlImportance.olImportanceNormal;
            ReminderTime = TaskStartDate = TaskDueDate = FlagDueBy = None;
            UserProperties = new UserProperties();
        }

        event ItemEvents_10_OpenEventHandler ItemEvents_10_Event.Open
        {
            add { open += value; }
            remove { open -= value; }
        }

        event ItemEvents_10_CloseEventHandler ItemEvents_10_Event.Close
        {
            add { close += value; }
            remove { close -= value; }
        }

        public OlObjectClass Class { get { return OlObjectClass.olMail; } }

        public string EntryID { get; private set; }

        public string Subject { get; set; }

        /// <summary>True for a received or sent mail, false for a new message.</summary>
        public bool Sent { get; private set; }

        public string Categories { get; set; }

        public OlImportance Importance { get; set; }

        public OlFlagIcon FlagIcon { get; set; }

        public string FlagRequest { get; set; }

        public DateTime FlagDueBy { get; set; }

        public bool IsMarkedAsTask { get; private set; }

        public DateTime TaskStartDate { get; set; }

        public DateTime TaskDueDate { get; set; }

        public bool ReminderSet { get; set; }

        public DateTime ReminderTime { get; set; }

        public UserProperties UserProperties { get; private set; }

        /// <summary>The item's window; one is made (not shown) when it has none.</summary>
        public Inspector GetInspector
        {
            get { return inspector ?? (inspector = new Inspector(this)); }
        }

        public void MarkAsTask(OlMarkInterval MarkInterval)
        {
            IsMarkedAsTask = true;
            TaskStartDate = TaskDueDate = MarkInterval == OlMarkInterval.olMarkToday ? DateTime.Today : None;
        }

        /// <summary>Clearing the flag takes the reminder that goes with it.</summary>
        public void ClearTaskFlag()
        {
            IsMarkedAsTask = false;
            ReminderSet = false;
            TaskStartDate = TaskDueDate = None;
        }

        /// <summary>The stand-in keeps every change at once, so there is nothing left to write.</summary>
        public void Save()
        {
        }

        /// <summary>Opens the item's window: NewInspector, then the item's Open.</summary>
        public void Display()
        {
            bool cancel = false;
            application.Inspectors.Add(GetInspector);
            if (open != null)
                open(ref cancel);
        }

        /// <summary>ItemSend; unless cancelled the window closes and the mail goes into Sent Items.</summary>
        public void Send()
        {
            if (!application.RaiseItemSend(this))
                return;
            if (inspector != null)
                inspector.Close(OlInspectorClose.olDiscard);
            Sent = true;
            Move(application.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
        }

        public object Move(MAPIFolder DestFldr)
        {
            if (folder != null)
                folder.Items.List.Remove(this);
            folder = DestFldr;
            DestFldr.Items.Add(this);
            return this;
        }

        internal void CloseWindow(Inspector window)
        {
            bool cancel = false;
            if (close != null)
                close(ref cancel);
            application.Inspectors.Open.Remove(window);
            inspector = null;
        }
    }

    public class UserProperties : IEnumerable
    {
        private readonly List<UserProperty> properties = new List<UserProperty>();

        public int Count { get { return properties.Count; } }

        /// <summary>A name the item already has hands back that property.</summary>
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat)
        {
            UserProperty property = Find(Name, null);
            if (property == null)
            {
                property = new UserProperty(properties, Name, Type == OlUserPropertyType.olDateTime ? (object)MailItem.None : null);
                properties.Add(property);
            }
            return property;
        }

        public UserProperty Find(string Name, object Custom)
        {
            return properties.Find(p => p.Name == Name);
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }
    }

    public class UserProperty
    {
        private readonly List<UserProperty> properties;

        internal UserProperty(List<UserProperty> properties, string name, object value)
        {
            this.properties = properties;
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }

        /// <summary>Takes the property off its item.</summary>
        public void Delete()
        {
            properties.Remove(this);
        }
    }

    public class NavigationPane
    {
        internal NavigationPane()
        {
            Modules = new NavigationModules();
        }

        public NavigationModules Modules { get; private set; }
    }

    /// <summary>Only the mail module is kept.</summary>
    public class NavigationModules
    {
        internal readonly MailModule Mail = new MailModule();

        /// <summary>
        /// ModuleType is ignored in this stub, so every request gives the mail module, whereas
        /// Outlook returns the module of the type asked for.
        /// </summary>
        public NavigationModule GetNavigationModule(OlNavigationModuleType ModuleType)
        {
            return Mail;
        }
    }

    public class NavigationModule
    {
    }

    public class MailModule : NavigationModule
    {
        internal MailModule()
        {
            NavigationGroups = new NavigationGroups();
        }

        public NavigationGroups NavigationGroups { get; private set; }
    }

    /// <summary>Only Favorites is kept.</summary>
    public class NavigationGroups
    {
        internal readonly NavigationGroup Favorites = new NavigationGroup();

        /// <summary>
        /// The group type is ignored in this stub, so Favorites always comes back, whereas Outlook
        /// gives the default group of the type asked for.
        /// </summary>
        public NavigationGroup GetDefaultNavigationGroup(OlGroupType DefaultFolderGroup)
        {
            return Favorites;
        }
    }

    public class NavigationGroup
    {
        internal NavigationGroup()
        {
            NavigationFolders = new NavigationFolders();
        }

        public NavigationFolders NavigationFolders { get; private set; }
    }

    public class NavigationFolders : IEnumerable
    {
        internal readonly List<NavigationFolder> List = new List<NavigationFolder>();

        public int Count { get { return List.Count; } }

        public NavigationFolder this[object Index]
        {
            get { return List[(int)Index - 1]; }
        }

        public NavigationFolder Add(MAPIFolder Folder)
        {
            NavigationFolder folder = new NavigationFolder(this, Folder);
            List.Add(folder);
            return folder;
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    public class NavigationFolder
    {
        private readonly NavigationFolders group;

        internal NavigationFolder(NavigationFolders group, MAPIFolder folder)
        {
            this.group = group;
            Folder = folder;
        }

        public MAPIFolder Folder { get; private set; }

        public string DisplayName { get { return Folder.Name; } }

        /// <summary>The place in its group, from 1; setting it moves the folder there.</summary>
        public int Position
        {
            get { return group.List.IndexOf(this) + 1; }
            set
            {
                group.List.Remove(this);
                group.List.Insert(value - 1, this);
            }
        }
    }
}
