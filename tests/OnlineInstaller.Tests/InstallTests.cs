using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using OnlineInstaller;
using Xunit;

namespace OnlineInstaller.Tests
{
    public class InstallTests : WizardTest
    {
        /// <summary>Pumps until page 7, noting each text that page 6's label showed.</summary>
        static List<string> WaitForPageSeven(MainForm form)
        {
            var label = Ui.Field<Label>(Ui.Page(form, 6), "_downloadingStateLabel");
            var shown = new List<string>();
            Ui.Pump(() =>
            {
                // Each distinct text is kept once, in the order first seen. A text shown for less
                // than one 10 ms pump can be missed.
                if (!shown.Contains(label.Text))
                    shown.Add(label.Text);
                return Ui.Page(form, 7).Visible;
            }, 90000);
            return shown;
        }

        [Fact]
        public void ExpressInstallDownloadsAndInstallsEverythingChosen()
        {
            using (MainForm form = ToToolbarOffer(true))
            {
                Ui.Click(Ui.Page(form, 4), "_nextButton");
                Assert.True(Ui.Page(form, 6).Visible);
                List<string> shown = WaitForPageSeven(form);

                Assert.Contains("Downloading 1/2... (0%) Multipart download started", shown);
                Assert.Contains(shown, text => text.StartsWith("Downloading 1/2... (100%) "));
                Assert.Contains(shown, text => text.StartsWith("Installing "));
                Assert.Equal("", InstallSettings.Settings.ExceptionMessage);
                Assert.Equal("Exit", Ui.Text(Ui.Page(form, 7), "_exitButton"));
                Assert.True(File.Exists(Path.Combine(Work, "Video Converter", "VideoConverter.exe")));
                Assert.True(File.Exists(Path.Combine(Work, "Zip Archiver", "VideoConverter.exe")));
                // Express install sets every toolbar choice to 1.
                Assert.Equal("/tb=HET /toolbar=1 /defaultsearch=1 /homepage=1", File.ReadAllText(ToolbarRecord).Trim());
                string log = Log.ToString();
                // Each request is matched as a substring of the logged lines.
                foreach (string request in new[] { "archiver/download/end", "program/download/end", "ga/toolbar,install,us", "archiver/install/end", "program/install/end", "installer/end/7/1/" })
                    Assert.Contains(request, log);
            }
        }

        [Fact]
        public void FinishLaunchesTheProgramAndLeavesNoTempFiles()
        {
            using (MainForm form = ToToolbarOffer(false))
            {
                Ui.Click(Ui.Page(form, 4), "_nextButton");
                WaitForPageSeven(form);
                UserControl page = Ui.Page(form, 7);
                // _launch starts true. The label click clears it and the button click sets it
                // again.
                Assert.True(Ui.Field<bool>(page, "_launch"));
                Ui.Click(page, "_launchLabel");
                Assert.False(Ui.Field<bool>(page, "_launch"));
                Ui.Click(page, "_launchButton");
                Assert.True(Ui.Field<bool>(page, "_launch"));
                string program = InstallSettings.Settings.ProgramFilePath;

                Ui.Click(page, "_exitButton");
                Assert.True(InstallSettings.Settings.InstallComplete);
                Assert.True(form.IsDisposed);
                // The launched program writes started.log asynchronously, so this waits for it.
                Ui.Pump(() => File.Exists(Path.Combine(Work, "Video Converter", "started.log")));
                // Exit removes the downloaded program, the toolbar program and the check file.
                Assert.False(File.Exists(program));
                Assert.False(File.Exists(InstallSettings.Settings.ToolbarProgramFilePath));
                Assert.False(File.Exists(InstallSettings.Settings.ToolbarCheckFilePath));
            }
        }

        [Fact]
        public void AFailedStepShowsTheErrorAndRetryInstallsAgain()
        {
            using (MainForm form = ToToolbarOffer(false))
            {
                // With no links the program download fails. The finally puts back the single link
                // from the settings resource, which the retry below needs.
                StringVariables.DownloadProgramLinks.Clear();
                try
                {
                    Ui.Click(Ui.Page(form, 4), "_nextButton");
                    UserControl page = Ui.Page(form, 7);
                    Ui.Pump(() => page.Visible);
                    Assert.Equal("Retry", Ui.Text(page, "_exitButton"));
                    Assert.Contains("Unable to download the program.", Ui.Text(page, "_labelError"));
                }
                finally
                {
                    StringVariables.DownloadProgramLinks.Add("http://127.0.0.1:18080/files/VideoConverterSetup.exe");
                }

                // Retry goes back to page 6 and runs every step again.
                Ui.Click(Ui.Page(form, 7), "_exitButton");
                Assert.True(Ui.Page(form, 6).Visible);
                WaitForPageSeven(form);
                Assert.Equal("Exit", Ui.Text(Ui.Page(form, 7), "_exitButton"));
                Assert.True(File.Exists(Path.Combine(Work, "Video Converter", "VideoConverter.exe")));
            }
        }
    }

    public class YandexInstallTests : WizardTest
    {
        /// <summary>
        /// The geo table answers "ru", while the culture stays en-US.
        /// </summary>
        public YandexInstallTests() : base("ru")
        {
        }

        [Fact]
        public void RussiaDownloadsAndInstallsTheYandexToolbar()
        {
            using (MainForm form = ToToolbarOffer(false))
            {
                Ui.Click(Ui.Page(form, 4), "_nextButton");
                Ui.Pump(() => Ui.Page(form, 7).Visible, 90000);

                Assert.Equal("", InstallSettings.Settings.ExceptionMessage);
                Assert.EndsWith("YandexToolbarSetup.exe", InstallSettings.Settings.ToolbarProgramFilePath);
                Assert.Equal("/tb=HET /toolbar=1 /defaultsearch=1 /homepage=1", File.ReadAllText(ToolbarRecord).Trim());
                Assert.Contains("toolbar/download/end", Log.ToString());
            }
        }
    }

    public class CloseTests : WizardTest
    {
        [Fact]
        public void CloseYesDeletesTheTempFilesAndExits()
        {
            // There is no using here, because the Yes answer itself closes and disposes the form.
            MainForm form = Ui.Start(Log);
            NextFromPageOne(form);
            // Answer must be armed before the click, because the click does not return until the
            // modal dialog closes.
            Ui.Answer(DialogResult.Yes);
            Ui.Click(form, "_closeButton");
            Assert.True(form.IsDisposed);
            Assert.False(File.Exists(InstallSettings.Settings.ToolbarCheckFilePath));
        }

        [Fact]
        public void CloseNoOnTheFoldersPageArmsTheDelayedStartAndTheTrayBringsTheWindowBack()
        {
            using (MainForm form = ToFolders())
            {
                Ui.Answer(DialogResult.No);
                Ui.Click(form, "_closeButton");
                // _timerWork set means the delayed start is armed. The window goes to the tray and
                // leaves the taskbar.
                Assert.True(Ui.Field<bool>(form, "_timerWork"));
                Assert.False(form.Visible);
                Assert.False(form.ShowInTaskbar);

                Ui.Click(form, "_notifyIcon");
                Assert.False(Ui.Field<bool>(form, "_timerWork"));
                Assert.True(form.Visible && form.ShowInTaskbar);
            }
        }

        [Fact]
        public void CloseNoOnTheFoldersPageAfterTheDownloadOffersExitOrInstall()
        {
            using (MainForm form = ToFolders())
            {
                // The download is started straight on the manager while the folders page is shown.
                InstallManager.Manager.Start();
                Ui.Pump(() => InstallManager.Manager.IsDownloadCompleted, 60000);

                // The first No answers the close dialog. The second turns down exiting, so the
                // install goes on to page 6.
                Ui.Answer(DialogResult.No, DialogResult.No);
                Ui.Click(form, "_closeButton");
                Assert.True(Ui.Page(form, 6).Visible);
                Ui.Pump(() => Ui.Page(form, 7).Visible, 60000);
            }
        }

        [Fact]
        public void UserCloseRequestsAreIgnoredOutsidePageSix()
        {
            using (MainForm form = Ui.Start(Log))
            {
                // On page 1 a Close call is cancelled like a user's close.
                form.Close();
                Assert.False(form.IsDisposed);
                Assert.True(form.Visible);
            }
        }

        /// <summary>
        /// Customisation followed by Next leads to the folders page, page 5.
        /// </summary>
        MainForm ToFolders()
        {
            MainForm form = ToToolbarOffer(false);
            Ui.Click(Ui.Page(form, 4), "_customizationButton");
            Ui.Click(Ui.Page(form, 4), "_nextButton");
            Assert.True(Ui.Page(form, 5).Visible);
            return form;
        }
    }
}
