/*
 * These tests check what the add-in sets up when it starts: the explorer toolbar, a menu placed
 * before Help, two coloured categories, two favourite search folders, and a view read from an
 * embedded resource. The base class starts the add-in on Host before each test. Tests that need
 * their own setup build a new Host and call Start on it. OutOfTrial runs code with the trial over,
 * so that each action meets the registration dialog instead.
 */
namespace OutLookNewAddins.Tests
{
    using System.IO;
    using System.Linq;
    using Microsoft.Office.Core;
    using OutlookHost;
    using Xunit;
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class StartTests : AddInTest
    {
        [Fact]
        public void StartJoinsTheToolbarAndTheMenuBeforeHelp_AndShowsNothingInTheTrial()
        {
            CommandBars bars = Host.Application.ActiveExplorer().CommandBars;
            CommandBar toolbar = bars["Add-Ins"];
            // Only the first three controls are checked, since the toolbar can hold more after
            // them.
            Assert.Equal(new[] { "Follow Up", "Delegate", "Reminder" },
                toolbar.Controls.Cast<CommandBarControl>().Take(3).Select(c => c.Caption));
            // The last argument makes FindControl search inside popups as well as at the top
            // level.
            Assert.NotNull(toolbar.FindControl(System.Type.Missing, 7578, System.Type.Missing, System.Type.Missing, true));
            CommandBarControls menus = bars.ActiveMenuBar.Controls;
            // Command bar controls are indexed from 1, so Help's Index - 1 is the control just
            // before it, which must be the add-in's popup.
            CommandBarPopup addInMenu = (CommandBarPopup)menus[menus["Help"].Index - 1];
            Assert.Equal(new[] { "Help", "Report a Bug", "Privacy Statement", "Register", "Refer a Friend", "About" },
                addInMenu.Controls.Cast<CommandBarControl>().Select(c => c.Caption));
            // While still in the trial, starting must leave no form open.
            Assert.Empty(System.Windows.Forms.Application.OpenForms);
        }

        [Fact]
        public void StartOutOfTheTrial_OpensTheRegistrationDialog()
        {
            // Starting a fresh host with the trial over opens the registration dialog straight
            // away. Its answer closes it.
            OutOfTrial(() => Answering(() => Start(new Host()), Close));
            Assert.Equal(new[] { "frmRegister: Register" }, Shown);
        }

        [Fact]
        public void StartMakesTheCategoriesAndTheSearchFoldersBeforeSentItems()
        {
            Outlook.Categories categories = Host.Application.GetNamespace("MAPI").Categories;
            Assert.Equal(Outlook.OlCategoryColor.olCategoryColorDarkRed, categories["Follow Up"].Color);
            Assert.Equal(Outlook.OlCategoryColor.olCategoryColorDarkBlue, categories["Delegate"].Color);
            Assert.Equal(new[] { "Inbox", "Follow Up", "Delegate", "Sent Items" },
                Host.Favorites.Cast<Outlook.NavigationFolder>().Select(f => f.DisplayName));
            // Favourites are 1-based, so positions 2 and 3 are the two search folders, which carry
            // the add-in's view.
            Assert.Equal(AddInView(), Host.Favorites[2].Folder.CurrentView.XML);
            Assert.Equal(AddInView(), Host.Favorites[3].Folder.CurrentView.XML);
        }

        [Fact]
        public void StartMakesTheCategoriesAfresh_KeepingTheUsersOwn()
        {
            Host host = new Host();
            Outlook.Categories categories = host.Application.GetNamespace("MAPI").Categories;
            // A category of the user's own is added, and another with the add-in's name but the
            // wrong colour, before starting.
            categories.Add("Team", Outlook.OlCategoryColor.olCategoryColorDarkBlue, null);
            categories.Add("Follow Up", Outlook.OlCategoryColor.olCategoryColorGreen, null);
            Start(host);
            Assert.Equal(Outlook.OlCategoryColor.olCategoryColorDarkBlue, categories["Team"].Color);
            // Single also proves the add-in leaves no duplicate "Follow Up" behind, and that its
            // colour is back to dark red.
            Assert.Equal(Outlook.OlCategoryColor.olCategoryColorDarkRed,
                categories.Cast<Outlook.Category>().Single(c => c.Name == "Follow Up").Color);
        }

        [Fact]
        public void SwitchingToASearchFolderAppliesTheAddInsView_OtherFoldersKeepTheirs()
        {
            Outlook.MAPIFolder followUp = Host.Favorites[2].Folder;
            // The folder's view is overwritten first, so the check after switching shows the
            // add-in applying its view again.
            followUp.CurrentView.XML = "<view type=\"table\"/>";
            Host.SwitchTo("Follow Up");
            Assert.Equal(AddInView(), ((Outlook.View)Host.Application.ActiveExplorer().CurrentView).XML);
            Host.SwitchTo("Inbox");
            Assert.NotEqual(AddInView(), Host.Inbox.CurrentView.XML);
        }

        [Fact]
        public void OutOfTheTrial_EachActionStopsAtTheRegistrationDialog()
        {
            Outlook.MailItem mail = Mail("Invoice");
            Host.Select(1);
            Host.Open(mail);
            OutOfTrial(() => Answering(() =>
            {
                Host.ClickExplorer("Follow Up");
                Host.ClickContextMenu("Delegate");
                Host.ClickRibbon("FollowUp");
            }, Close, Close, Close));
            // Each of the three actions stops at its own registration dialog, and none of them
            // tags the message.
            Assert.Equal(3, Shown.Count(s => s == "frmRegister: Register"));
            Assert.Null(mail.Categories);
        }

        private static string AddInView()
        {
            // The expected view is the same XML the add-in ships as an embedded resource, read in
            // whole.
            using (StreamReader reader = new StreamReader(typeof(ThisAddIn).Assembly.GetManifestResourceStream("OutLookNewAddins.DefaultView.xml.xml")))
                return reader.ReadToEnd();
        }
    }
}
