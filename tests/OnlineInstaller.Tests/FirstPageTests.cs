using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OnlineInstaller;
using Xunit;

namespace OnlineInstaller.Tests
{
    /// <summary>
    /// WizardTest's geo table maps this machine to "us".
    /// </summary>
    public class FirstPageTests : WizardTest
    {
        [Fact]
        public void StartShowsPageOneAndSendsTheStartRequests()
        {
            using (MainForm form = Ui.Start(Log))
            {
                UserControl page = Ui.Shown(form);
                Assert.Same(Ui.Page(form, 1), page);
                Assert.Equal("Free Video Converter", Ui.Text(page, "_productLabel"));
                Assert.StartsWith("The video converter is easy to use.", Ui.Text(page, "_productDescriptionLabel"));
                Assert.Equal("Version 1.0.0.0", Ui.Text(form, "_textVersion"));
                Assert.Equal(601, form.BackgroundImage.Width);
                Assert.True(Ui.Field<Button>(form, "_hideButton").Visible && Ui.Field<Button>(form, "_closeButton").Visible);

                string log = Log.ToString();
                Assert.Contains("Ok - http://127.0.0.1:18080/ga/startpages?hosts=www.example.org,news.example.net,mail.example.com\n", log);
                Assert.Contains("Ok - http://127.0.0.1:18080/ga/installer,start,us,site,site\n", log);
                Assert.Contains("Ok - http://127.0.0.1:18080/stat/us/installer/start/7/1/" + OnlineInstallerSettings.Settings.InstallGuid + "\n", log);
                Assert.Equal("us", InstallSettings.Settings.Country);
            }
        }

        [Fact]
        public void RussianSystemLanguageOpensInRussian()
        {
            // This is set before Start so the form picks its language from it. WizardTest's
            // constructor sets en-US again before each test.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            using (MainForm form = Ui.Start())
            {
                Assert.Equal("Бесплатный видеоконвертер", Ui.Text(Ui.Page(form, 1), "_productLabel"));
                Assert.Equal("Русский", Ui.Text(Ui.Page(form, 1), "_languageLabel"));
            }
        }

        [Fact]
        public void LanguageMenuListsAllLanguagesAndSwitchesEveryPage()
        {
            using (MainForm form = Ui.Start())
            {
                UserControl page = Ui.Page(form, 1);
                var menu = Ui.Field<ContextMenuStrip>(page, "_contextMenu");
                foreach (string opener in new[] { "_languageButton", "_languageLabel", "_languagePictureBox" })
                {
                    Ui.Click(page, opener);
                    Assert.True(menu.Visible, opener);
                    menu.Close();
                }
                Assert.Equal(39, menu.Items.Count);
                // Only the current language is bold.
                Assert.Equal(new[] { "English" }, menu.Items.Cast<ToolStripItem>().Where(i => i.Font.Bold).Select(i => i.Text));

                Pick(menu, "Русский");
                Assert.Equal("Далее", Ui.Text(page, "_nextButton"));
                Assert.Equal("Назад", Ui.Text(Ui.Page(form, 2), "_backLinkLabel"));
                Assert.Equal("Обзор", Ui.Text(Ui.Page(form, 5), "_browseSetupFolderButton"));
                Assert.Equal("Установка видеоконвертера", form.Text);

                Pick(menu, "Deutsch");
                Assert.Equal("Deutsch", Ui.Text(page, "_languageLabel"));
                // German has no text block of its own, so only the label changes and the buttons
                // keep the Russian texts.
                Assert.Equal("Далее", Ui.Text(page, "_nextButton"));
            }
        }

        static void Pick(ContextMenuStrip menu, string text)
        {
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
            // Raises the menu's ItemClicked for the item without the menu being shown.
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
        }

        [Fact]
        public void HideMinimisesAndDraggingAPageMovesTheWindow()
        {
            using (MainForm form = Ui.Start())
            {
                UserControl page = Ui.Page(form, 1);
                Point start = form.Location;
                // Down at (100,100) and a move to (130,120) shift the window by (30,20). After the
                // mouse is up, the move to (200,200) must leave it where it is.
                Ui.Mouse(page, "OnMouseDown", 100, 100);
                Ui.Mouse(page, "OnMouseMove", 130, 120);
                Ui.Mouse(page, "OnMouseUp", 130, 120);
                Ui.Mouse(page, "OnMouseMove", 200, 200);
                Assert.Equal(new Point(start.X + 30, start.Y + 20), form.Location);

                Ui.Click(form, "_hideButton");
                // Minimising is waited for because it completes through the message loop.
                Ui.Pump(() => form.WindowState == FormWindowState.Minimized);
            }
        }
    }

    public class NoGeoAnswerTests
    {
        public NoGeoAnswerTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        [Fact]
        public void NoGeoAnswerShowsTheErrorAndRetryLooksTheCountryUpAgain()
        {
            using (MainForm form = Ui.Start())
            {
                UserControl error = Ui.Page(form, 7);
                Assert.Same(error, Ui.Shown(form));
                Assert.Contains(StringVariables.NoInternetAccess, Ui.Text(error, "_labelError"));
                Assert.Equal("Retry", Ui.Text(error, "_exitButton"));

                var web = Env.StartWeb("127.0.0.1 de\n");
                try
                {
                    Ui.Click(error, "_exitButton");
                    Assert.Same(Ui.Page(form, 1), Ui.Shown(form));
                    Assert.Equal("de", InstallSettings.Settings.Country);
                    // The retry must not add the languages a second time.
                    Assert.Equal(39, Ui.Field<ContextMenuStrip>(Ui.Page(form, 1), "_contextMenu").Items.Count);
                }
                finally
                {
                    Env.Stop(web);
                }
            }
        }
    }
}
