using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OnlineInstaller;
using Xunit;

namespace OnlineInstaller.Tests
{
    public class WizardTests : WizardTest
    {
        [Fact]
        public void ToolbarCheckWithoutTheToolbarMovesToTheLicence()
        {
            using (MainForm form = Ui.Start(Log))
            {
                UserControl page = Ui.Page(form, 1);
                Ui.Click(page, "_nextButton");
                // The check runs in the background, so the button text is asserted before pumping
                // and page 2 only appears once the check is done.
                Assert.Equal("Next ...", Ui.Text(page, "_nextButton"));
                Ui.Pump(() => Ui.Page(form, 2).Visible);

                Assert.True(InstallSettings.Settings.IsToolbarChecked);
                Assert.False(InstallSettings.Settings.IsToolbarInstalled);
                Assert.True(File.Exists(InstallSettings.Settings.ToolbarCheckFilePath) && File.Exists(InstallSettings.Settings.ToolbarCheckDllFilePath));
                Assert.Contains("Ok - http://127.0.0.1:18080/ga/askinstalled,false\n", Log.ToString());
            }
        }

        [Fact]
        public void ToolbarCheckFindsTheToolbarAndTheWizardSkipsItsOfferAndTheFolders()
        {
            // A record saying "installed" makes the check report the toolbar as present, which
            // turns the offer off.
            Directory.CreateDirectory(Path.GetDirectoryName(ToolbarRecord));
            File.WriteAllText(ToolbarRecord, "installed");
            using (MainForm form = Ui.Start(Log))
            {
                NextFromPageOne(form);
                Assert.True(InstallSettings.Settings.IsToolbarInstalled);
                Assert.False(InstallSettings.Settings.InstallOffer);

                Ui.Click(Ui.Page(form, 2), "_nextButton");
                Assert.True(Ui.Page(form, 3).Visible);
                // With the offer off, page 3 is the last choice, so its button reads Install and
                // pages 4 and 5 are skipped.
                Assert.Equal("Install", Ui.Text(Ui.Page(form, 3), "_nextButton"));
                Ui.Click(Ui.Page(form, 3), "_nextButton");
                Assert.True(Ui.Page(form, 6).Visible);
                // This waits up to 60000 ms because the install itself runs before page 7 shows.
                Ui.Pump(() => Ui.Page(form, 7).Visible, 60000);
                // The install leaves an existing record's content unchanged.
                Assert.Equal("installed", File.ReadAllText(ToolbarRecord));
            }
        }

        [Fact]
        public void ToolbarCheckThatCannotRunShowsTheErrorAndRetryReturnsToPageOne()
        {
            // A directory at the path where the check executable would go keeps the check from
            // running; it is removed in the finally block so the retry below can succeed.
            string check = Path.Combine(Path.GetTempPath(), "ToolbarCheck.exe");
            File.Delete(check);
            Directory.CreateDirectory(check);
            using (MainForm form = Ui.Start(Log))
            {
                UserControl error = Ui.Page(form, 7);
                try
                {
                    Ui.Click(Ui.Page(form, 1), "_nextButton");
                    Ui.Pump(() => error.Visible);
                    Assert.Equal("Retry", Ui.Text(error, "_exitButton"));
                    Assert.False(InstallSettings.Settings.IsToolbarChecked);
                }
                finally
                {
                    Directory.Delete(check);
                }

                Ui.Click(error, "_exitButton");
                Assert.True(Ui.Page(form, 1).Visible);
                NextFromPageOne(form);
                Assert.True(InstallSettings.Settings.IsToolbarChecked);
            }
        }

        [Fact]
        public void LicenceAcceptanceGatesNextAndBackReturns()
        {
            using (MainForm form = Ui.Start(Log))
            {
                NextFromPageOne(form);
                UserControl page = Ui.Page(form, 2);
                Assert.StartsWith("END USER LICENSE AGREEMENT", Ui.Text(page, "_richTextBox"));

                // Acceptance starts on, so each toggle's first click turns it off. Next must then
                // stay on page 2. The second click turns it back on so the next toggle starts from
                // the same state.
                foreach (string toggle in new[] { "_acceptButton", "_acceptLabel1", "_acceptLabel2", "_acceptLabel3" })
                {
                    Ui.Click(page, toggle);
                    Assert.False(Ui.Field<bool>(page, "_accept"), toggle);
                    Ui.Click(page, "_nextButton");
                    Assert.True(page.Visible);
                    Ui.Click(page, toggle);
                    Assert.True(Ui.Field<bool>(page, "_accept"), toggle);
                }

                var thumb = Ui.Field<PictureBox>(page, "_scrollPictureBox");
                int top = thumb.Top;
                // Dragging the thumb down 40 pixels moves it by exactly 40 and scrolls the text
                // away from its first character.
                Ui.Mouse(thumb, "OnMouseDown", 4, 4);
                Ui.Mouse(thumb, "OnMouseMove", 4, 44);
                Ui.Mouse(thumb, "OnMouseUp", 4, 44);
                Assert.Equal(top + 40, thumb.Top);
                var text = Ui.Field<RichTextBox>(page, "_richTextBox");
                Assert.True(text.GetCharIndexFromPosition(new Point(0, 0)) > 0);

                // OnMouseWheel is protected, hence the reflection. A delta of 120 is one notch up,
                // which returns both the thumb and the text to the top.
                typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(text, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120) });
                Assert.Equal(top, thumb.Top);
                Assert.Equal(0, text.GetCharIndexFromPosition(new Point(0, 0)));

                // Going back and forward again keeps the acceptance, so Next passes straight to
                // page 3.
                Ui.Click(page, "_backLinkLabel");
                Assert.True(Ui.Page(form, 1).Visible);
                Ui.Click(Ui.Page(form, 1), "_nextButton");
                Assert.True(page.Visible);
                Ui.Click(page, "_nextButton");
                Assert.True(Ui.Page(form, 3).Visible);
            }
        }

        [Fact]
        public void ArchiverOfferTogglesItsChoice()
        {
            using (MainForm form = Ui.Start(Log))
            {
                NextFromPageOne(form);
                Ui.Click(Ui.Page(form, 2), "_nextButton");
                UserControl page = Ui.Page(form, 3);
                Assert.True(InstallSettings.Settings.InstallHamsterFreeZipArchiver);
                Assert.Equal("Install the free zip archiver", Ui.Text(page, "_archiverInstallationLabel"));

                Ui.Click(page, "_archiverInstallationButton");
                Assert.False(InstallSettings.Settings.InstallHamsterFreeZipArchiver);
                Ui.Click(page, "_archiverInstallationLabel");
                Assert.True(InstallSettings.Settings.InstallHamsterFreeZipArchiver);

                Ui.Click(page, "_backLinkLabel");
                Assert.True(Ui.Page(form, 2).Visible);
                Ui.Click(Ui.Page(form, 2), "_nextButton");
                // This page is page 3 again after Back and Next.
                Ui.Click(page, "_nextButton");
                Assert.True(Ui.Page(form, 4).Visible);
            }
        }

        [Fact]
        public void ToolbarOfferSwitchesBetweenExpressAndCustomization()
        {
            using (MainForm form = ToToolbarOffer(true))
            {
                UserControl page = Ui.Page(form, 4);
                Assert.True(InstallSettings.Settings.ExpressInstall);
                Assert.Equal("Install", Ui.Text(page, "_nextButton"));
                Assert.False(Ui.Field<Button>(page, "_homePageButton").Enabled);
                Assert.Equal("Include the Ask Toolbar and make Ask my default search provider", Ui.Text(page, "_searchToolbarLabel"));
                Assert.True(Ui.Field<PictureBox>(page, "_pictureBoxToolbar").Visible);

                Ui.Click(page, "_customizationLabel");
                Assert.False(InstallSettings.Settings.ExpressInstall);
                Assert.Equal("Next", Ui.Text(page, "_nextButton"));
                Assert.True(Ui.Field<Button>(page, "_homePageButton").Enabled);
                // One toggle clears both the toolbar and the default search choice.
                Ui.Click(page, "_searchToolbarButton");
                Assert.False(InstallSettings.Settings.InstallSearchToolbar || InstallSettings.Settings.SetDefaultSearch);
                Ui.Click(page, "_homePageLabel");
                Assert.False(InstallSettings.Settings.SetHomePage);
                // With the toolbar and home page both cleared, nothing from the offer is
                // installed.
                Assert.False(InstallSettings.Settings.InstallOffer);

                Ui.Click(page, "_nextButton");
                UserControl folders = Ui.Page(form, 5);
                Assert.True(folders.Visible);
                Assert.Equal("Video Converter", Ui.Text(folders, "_setupFolderTextBox"));
                Assert.Equal("Video Converter", Ui.Text(folders, "_shortcutsFolderTextBox"));
                Assert.Equal("Install", Ui.Text(folders, "_nextButton"));
                Ui.Click(folders, "_backLinkLabel");
                Assert.True(page.Visible);
                Ui.Click(page, "_backLinkLabel");
                Assert.True(Ui.Page(form, 3).Visible);
            }
        }

        [Fact]
        public void WithoutTheArchiverOfferTheWizardSkipsPageThreeBothWays()
        {
            using (MainForm form = Ui.Start(Log))
            {
                // This flag is set after the form has started and still takes effect, so it is
                // read when navigating, not at startup.
                StringVariables.OfferInstallSelleTecZipArchiver = false;
                NextFromPageOne(form);
                Ui.Click(Ui.Page(form, 2), "_nextButton");
                Assert.True(Ui.Page(form, 4).Visible);
                Ui.Click(Ui.Page(form, 4), "_backLinkLabel");
                Assert.True(Ui.Page(form, 2).Visible);
            }
        }
    }

    public class YandexWizardTests : WizardTest
    {
        /// <summary>
        /// With "ru" the check is skipped and the Yandex offer is shown.
        /// </summary>
        public YandexWizardTests() : base("ru")
        {
        }

        [Fact]
        public void RussiaSkipsTheCheckAndOffersTheYandexToolbar()
        {
            using (MainForm form = Ui.Start(Log))
            {
                // No pump is needed here because no check runs and page 2 shows at once.
                Ui.Click(Ui.Page(form, 1), "_nextButton");
                Assert.True(Ui.Page(form, 2).Visible);
                Assert.False(InstallSettings.Settings.IsToolbarChecked);
                Assert.DoesNotContain("askinstalled", Log.ToString());

                Ui.Click(Ui.Page(form, 2), "_nextButton");
                Ui.Click(Ui.Page(form, 3), "_nextButton");
                UserControl page = Ui.Page(form, 4);
                Assert.Equal("Сделать Яндекс домашней страницей", Ui.Text(page, "_homePageLabel"));
                Assert.False(Ui.Field<PictureBox>(page, "_pictureBoxToolbar").Visible);
            }
        }
    }
}
