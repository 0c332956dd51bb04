// Stand-in for Outlook and the VSTO runtime, which can't run here: it loads the add-in as they do
// and takes a user's gestures, one a line from standard input. The tests load it the same way.
namespace OutlookHost
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using Microsoft.Office.Core;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using OutLookNewAddins;
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class Host : IRuntimeServiceProvider, IHostItemProvider, ICachedDataProvider
    {
        const string Gestures = @"Gestures, one a line:
  mail SUBJECT        a new mail arrives in the Inbox
  select N [N ...]    select Inbox mails (numbered from 1)
  toolbar CAPTION     click an explorer toolbar button: Follow Up, Delegate, Reminder
  context CAPTION     right-click the selection, then click: Follow Up, Set Reminder, Delegate
  menu CAPTION        click an entry of the add-in's menu: Help, Report a Bug, Privacy Statement,
                      Register, Refer a Friend, About
  open N              open Inbox mail N in a mail window
  new                 start a new message
  ribbon ID           click a ribbon control of the mail window: FollowUp, Delegate, SetReminder
                      (FollowUp1, Delegate1, SetReminder1 on a new message)
  button CAPTION      click the mail window's toolbar: Delegate, Set Reminder, Follow Up
  send                send the new message
  close               close the mail window
  folder NAME         switch to a Favorites folder: Inbox, Follow Up, Delegate, Sent Items
  show                show the mailbox
  quit";

        public readonly Outlook.Application Application = new Outlook.Application();
        private readonly Dictionary<Outlook.Inspector, XmlDocument> ribbons = new Dictionary<Outlook.Inspector, XmlDocument>();
        private IRibbonExtensibility ribbon;

        public ThisAddIn AddIn { get; private set; }

        [STAThread]
        public static void Main()
        {
            Host host = new Host();
            host.Start();
            Console.WriteLine(Gestures);
            Control ui = new Control();
            ui.CreateControl();
            // Standard input is read on a background thread, and each gesture runs through Invoke
            // on the thread that Application.Run pumps, so forms and timers run on that thread's
            // message loop. End of input or quit runs the add-in's OnShutdown there, then ends the
            // loop.
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                    ui.Invoke(new Action(() => Console.WriteLine(host.Do(line))));
                ui.Invoke(new Action(() =>
                {
                    host.AddIn.OnShutdown();
                    System.Windows.Forms.Application.Exit();
                }));
            });
            reader.IsBackground = true;
            reader.Start();
            System.Windows.Forms.Application.Run();
        }

        /// <summary>Loads the add-in as the VSTO runtime does, then asks it for its ribbon.</summary>
        public void Start()
        {
            AddIn = new ThisAddIn(this);
            AddIn.Initialize();
            AddIn.FinishInitialization();
            AddIn.InitializeDataBindings();
            ribbon = (IRibbonExtensibility)((IServiceProvider)AddIn).GetService(typeof(IRibbonExtensibility));
        }

        public string Do(string line)
        {
            string[] words = line.Trim().Split(new char[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (words[0])
                {
                    case "":
                        return "";
                    case "mail":
                        return "arrived: " + Application.Deliver(rest).Subject;
                    case "select":
                        Select(rest.Split(' ').Select(int.Parse).ToArray());
                        return "selected " + rest;
                    case "toolbar":
                    case "menu":
                        ClickExplorer(rest);
                        return "clicked " + rest;
                    case "context":
                        ClickContextMenu(rest);
                        return "clicked " + rest;
                    case "open":
                        return Open((Outlook.MailItem)Inbox.Items[int.Parse(rest)]);
                    case "new":
                        return Open((Outlook.MailItem)Application.CreateItem(Outlook.OlItemType.olMailItem));
                    case "ribbon":
                        ClickRibbon(rest);
                        return RibbonState(null);
                    case "button":
                        ClickWindow(rest);
                        return "clicked " + rest;
                    case "send":
                        ((Outlook.MailItem)Application.ActiveInspector().CurrentItem).Send();
                        return "sent";
                    case "close":
                        CloseWindow();
                        return "closed";
                    case "folder":
                        SwitchTo(rest);
                        XmlDocument view = new XmlDocument();
                        view.LoadXml(((Outlook.View)Application.ActiveExplorer().CurrentView).XML);
                        return "view: " + view.SelectSingleNode("//viewname").InnerText;
                    case "show":
                        return Show();
                    default:
                        return "unknown gesture: " + line + Environment.NewLine + Gestures;
                }
            }
            catch (Exception e)
            {
                // Any failing gesture, including a bad number or an unknown caption, gives one
                // line of text, so the reading loop goes on.
                return "failed: " + e.Message;
            }
        }

        public Outlook.MAPIFolder Inbox
        {
            get { return Application.GetNamespace("MAPI").GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox); }
        }

        public Outlook.NavigationFolders Favorites
        {
            get
            {
                Outlook.MailModule mail = (Outlook.MailModule)Application.ActiveExplorer().NavigationPane.Modules
                    .GetNavigationModule(Outlook.OlNavigationModuleType.olModuleMail);
                return mail.NavigationGroups.GetDefaultNavigationGroup(Outlook.OlGroupType.olFavoriteFoldersGroup).NavigationFolders;
            }
        }

        /// <summary>Selects Inbox mails by their numbers, from 1.</summary>
        public void Select(params int[] numbers)
        {
            Outlook.Explorer explorer = Application.ActiveExplorer();
            explorer.ClearSelection();
            foreach (int number in numbers)
                explorer.AddToSelection(Inbox.Items[number]);
        }

        /// <summary>Clicks the button with that caption on the explorer's toolbars or menus.</summary>
        public void ClickExplorer(string caption)
        {
            Click(Application.ActiveExplorer().CommandBars, caption);
        }

        /// <summary>A right-click on the selection, then a click on the entry with that caption.</summary>
        public void ClickContextMenu(string caption)
        {
            Click(new CommandBar[] { Application.ShowContextMenu() }, caption);
        }

        /// <summary>Clicks the button with that caption on the mail window's toolbars.</summary>
        public void ClickWindow(string caption)
        {
            Click(Application.ActiveInspector().CommandBars, caption);
        }

        /// <summary>
        /// Opens a mail window (NewInspector), loads its ribbon and tells what its images are.
        /// </summary>
        public string Open(Outlook.MailItem mail)
        {
            mail.Display();
            Outlook.Inspector window = Application.ActiveInspector();
            XmlDocument xml = new XmlDocument();
            // A sent mail gets the read ribbon and any other mail the compose ribbon. GetCustomUI
            // and onLoad run for each window opened here, whereas Outlook asks for each ribbon's
            // XML once, the first time that kind of window opens.
            xml.LoadXml(ribbon.GetCustomUI(mail.Sent ? "Microsoft.Outlook.Mail.Read" : "Microsoft.Outlook.Mail.Compose"));
            ribbons[window] = xml;
            Call(xml.DocumentElement.GetAttribute("onLoad"), new RibbonUI());
            return RibbonState("getImage");
        }

        /// <summary>Clicks a ribbon control of the mail window: onAction, with the state it goes to.</summary>
        public void ClickRibbon(string id)
        {
            Call(RibbonControl(id).GetAttribute("onAction"), new RibbonControlOf(id, Application.ActiveInspector()), !Pressed(id));
        }

        /// <summary>What the control's getPressed callback says.</summary>
        public bool Pressed(string id)
        {
            return (bool)Call(RibbonControl(id).GetAttribute("getPressed"), new RibbonControlOf(id, Application.ActiveInspector()));
        }

        public void CloseWindow()
        {
            Outlook.Inspector window = Application.ActiveInspector();
            ribbons.Remove(window);
            window.Close(Outlook.OlInspectorClose.olDiscard);
        }

        /// <summary>Switches the explorer to the Favorites folder of that name.</summary>
        public void SwitchTo(string name)
        {
            foreach (Outlook.NavigationFolder folder in Favorites)
                if (folder.DisplayName == name)
                    Application.ActiveExplorer().CurrentFolder = folder.Folder;
        }

        public string Show()
        {
            StringBuilder text = new StringBuilder();
            Outlook.NameSpace session = Application.GetNamespace("MAPI");
            foreach (Outlook.MAPIFolder folder in new Outlook.MAPIFolder[] { Inbox, session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail) })
            {
                text.AppendLine(folder.Name);
                int number = 0;
                foreach (Outlook.MailItem mail in folder.Items)
                {
                    text.AppendFormat("  {0}. {1} | categories: {2} | importance: {3} | flag: {4} | reminder: {5} | task: {6} |",
                        ++number, mail.Subject, mail.Categories, mail.Importance, mail.FlagRequest,
                        mail.ReminderSet ? mail.ReminderTime.ToString() : "none", mail.IsMarkedAsTask);
                    foreach (Outlook.UserProperty property in mail.UserProperties)
                        text.Append(" " + property.Name + "=" + property.Value);
                    text.AppendLine();
                }
            }
            text.AppendLine("Categories: " + string.Join(", ", session.Categories.Cast<Outlook.Category>().Select(c => c.Name + " (" + c.Color + ")")));
            text.AppendLine("Favorites: " + string.Join(", ", Favorites.Cast<Outlook.NavigationFolder>().Select(f => f.DisplayName)));
            text.AppendLine("Explorer: " + Bars(Application.ActiveExplorer().CommandBars));
            if (Application.ActiveInspector() != null)
                text.AppendLine("Mail window: " + Bars(Application.ActiveInspector().CommandBars));
            return text.ToString();
        }

        private static string Bars(CommandBars bars)
        {
            return string.Join("; ", bars.Cast<CommandBar>().Select(bar => bar.Name + ": " + Controls(bar.Controls)));
        }

        private static string Controls(CommandBarControls controls)
        {
            return string.Join(", ", controls.Cast<CommandBarControl>().Select(control => control is CommandBarPopup
                ? control.Caption + " (" + Controls(((CommandBarPopup)control).Controls) + ")"
                : control.Caption ?? "control " + control.Id));
        }

        /// <summary>Each ribbon control of the mail window with what getPressed, or getImage, says.</summary>
        private string RibbonState(string callback)
        {
            StringBuilder text = new StringBuilder();
            // Only controls that have a getPressed callback are listed, both for their pressed
            // state and for their images.
            foreach (XmlElement control in ribbons[Application.ActiveInspector()].SelectNodes("//*[@getPressed]"))
            {
                string id = control.GetAttribute("id");
                text.Append(id + ": ");
                try
                {
                    text.AppendLine(callback == null ? (Pressed(id) ? "pressed" : "not pressed")
                        : "image " + Call(control.GetAttribute(callback), new RibbonControlOf(id, Application.ActiveInspector())));
                }
                catch (TargetInvocationException e)
                {
                    // Reflection wraps an exception thrown inside the callback, so the inner
                    // exception is the one reported.
                    text.AppendLine("no image: " + e.InnerException.GetType().Name + " " + e.InnerException.Message);
                }
            }
            return text.ToString();
        }

        private XmlElement RibbonControl(string id)
        {
            return (XmlElement)ribbons[Application.ActiveInspector()].SelectSingleNode("//*[@id='" + id + "']");
        }

        private object Call(string callback, params object[] arguments)
        {
            // Callbacks are found by name with GetMethod on the ribbon object's own type. Only
            // public methods are reached, and a name with overloads throws
            // AmbiguousMatchException.
            return ribbon.GetType().GetMethod(callback).Invoke(ribbon, arguments);
        }

        private static void Click(IEnumerable bars, string caption)
        {
            foreach (CommandBar bar in bars)
            {
                CommandBarButton button = Find(bar.Controls, caption);
                if (button != null)
                {
                    button.Execute();
                    return;
                }
            }
            throw new ArgumentException("no button " + caption);
        }

        private static CommandBarButton Find(CommandBarControls controls, string caption)
        {
            foreach (CommandBarControl control in controls)
            {
                CommandBarPopup popup = control as CommandBarPopup;
                // Popups are searched depth first. A popup's own caption never matches, because
                // the popup stands for the first matching button inside it.
                CommandBarButton button = popup != null ? Find(popup.Controls, caption) : control as CommandBarButton;
                if (button != null && button.Caption == caption)
                    return button;
            }
            return null;
        }

        object IRuntimeServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) || serviceType == typeof(ICachedDataProvider) ? this : null;
        }

        void IHostItemProvider.GetHostObject(string primaryType, string primaryCookie, out object hostObject)
        {
            hostObject = Application;
        }

        /// <summary>The add-in caches no data.</summary>
        bool ICachedDataProvider.IsCacheInitialized
        {
            get { return false; }
        }

        void ICachedDataProvider.FillCachedData(object hostItem)
        {
        }

        void ICachedDataProvider.StartCaching(object hostItem, string memberName)
        {
        }

        void ICachedDataProvider.StopCaching(object hostItem, string memberName)
        {
        }

        bool ICachedDataProvider.IsCached(object hostItem, string memberName)
        {
            return false;
        }

        bool ICachedDataProvider.NeedsFill(object hostItem, string memberName)
        {
            return false;
        }

        /// <summary>The ribbon Office hands to onLoad; Office asks getPressed again on its own.</summary>
        private class RibbonUI : IRibbonUI
        {
            /// <summary>
            /// This does nothing, unlike Office, where it makes Office call that control's
            /// callbacks again. RibbonState asks getPressed afresh each time instead.
            /// </summary>
            public void InvalidateControl(string ControlID)
            {
            }
        }

        private class RibbonControlOf : IRibbonControl
        {
            public RibbonControlOf(string id, object context)
            {
                Id = id;
                Context = context;
            }

            public string Id { get; private set; }

            public object Context { get; private set; }
        }
    }
}
