using System;
using OnlineInstaller;
using Xunit;

namespace OnlineInstaller.Tests
{
    public class RulesTests
    {
        [Fact]
        public void LanguageSelectsItsBlockAndAMissingBlockKeepsTheTexts()
        {
            // A fresh object keeps the language of earlier tests from carrying over.
            InstallSettings.Settings = new InstallSettings();
            InstallSettings.Settings.Language = "ru";
            Assert.Equal("Далее", StringVariables.NextText);
            Assert.Equal("Лицензионное соглашение", StringVariables.TermsAndConditionsText);

            // This depends on "ru" being set just before, because a language with no block leaves
            // the last texts in place.
            InstallSettings.Settings.Language = "de";
            Assert.Equal("Далее", StringVariables.NextText);

            InstallSettings.Settings.Language = "en";
            Assert.Equal("Next", StringVariables.NextText);
            Assert.Equal("Setup keeps running here. Click the icon to open it.", StringVariables.NotifyIconBalloonTipText);
        }

        [Fact]
        public void LinksAreBuiltFromTheSettingsResource()
        {
            // The links point at port 18080, so Env.Port must match the resource.
            Assert.Equal("vc_7-site", StringVariables.Channel);
            Assert.Equal("Video Converter", StringVariables.DefaultSetupFolder);
            Assert.Equal("http://127.0.0.1:18080/files/VideoConverterSetup.exe", StringVariables.GetDownloadProgramLink());
            Assert.Equal("http://127.0.0.1:18080/files/ZipArchiverSetup.exe", StringVariables.GetDownloadSelleTecZipArchiverLink());
            Assert.Equal("http://127.0.0.1:18080/ga/startpages?hosts={0}", StringVariables.RequestStartPages);
            Assert.Equal("http://127.0.0.1:18080/stat/{0}/installer/end/{1}/{2}/{3}", StringVariables.RequestInstallerEnd);
            Assert.Equal("http://127.0.0.1:18080/stat/{0}/4103225/{1}", StringVariables.RequestToolbarAskNotInstalled);
            Assert.True(StringVariables.OfferInstallSelleTecZipArchiver);
            Assert.Equal("Version 1.0.0.0", OnlineInstallerSettings.Settings.ProgramInfo.Version);
        }

        [Fact]
        public void HomePagesComeFromTheRegistryAndAreEmptyWithoutTheKey()
        {
            // Reading Env.Root first runs Env's static constructor, which points WINAPI_REGISTRY
            // at the registry sample.
            Assert.NotNull(Env.Root);
            Assert.Equal("www.example.org,news.example.net,mail.example.com", UserInfo.GetHomePages());

            Environment.SetEnvironmentVariable("WINAPI_REGISTRY", "/nonexistent/registry.txt");
            try
            {
                Assert.Equal("", UserInfo.GetHomePages());
            }
            finally
            {
                // This restores the same path that Env's static constructor sets.
                Environment.SetEnvironmentVariable("WINAPI_REGISTRY", System.IO.Path.Combine(Env.Root, "stubs", "registry.txt"));
            }
        }

        [Fact]
        public void ToolbarOfferIsTakenUnlessInstalledOrEveryBoxIsCleared()
        {
            var settings = new InstallSettings();
            Assert.True(settings.InstallOffer);

            // With express install off, the offer holds while either the toolbar box or the home
            // page box is set.
            settings.ExpressInstall = false;
            settings.InstallSearchToolbar = false;
            Assert.True(settings.InstallOffer);
            settings.SetHomePage = false;
            Assert.False(settings.InstallOffer);
            settings.InstallSearchToolbar = true;
            Assert.True(settings.InstallOffer);

            // An installed toolbar turns the offer off whatever the boxes say.
            settings.IsToolbarInstalled = true;
            Assert.False(settings.InstallOffer);
        }

        [Fact]
        public void OfferTextsAndTermsFollowTheCountry()
        {
            var settings = new InstallSettings { Country = "us" };
            Assert.True(settings.IsInstallAsk);
            Assert.Equal("Set Ask.com as my home page", settings.GetSetHomePageString());
            Assert.Equal("http://127.0.0.1:18080/terms/ask.html", settings.GetTermsAndConditionsUrl());
            // GetDownloadToolbarLink reads InstallSettings.Settings rather than this object, hence
            // the swap.
            Assert.Equal("http://127.0.0.1:18080/files/ToolbarSetup.exe", WithCountry(settings, StringVariables.GetDownloadToolbarLink));

            settings.Country = "ru";
            Assert.True(settings.IsInstallYandex);
            Assert.False(settings.IsInstallAsk);
            Assert.Equal("Установить Яндекс.Бар и сделать Яндекс поиском по умолчанию", settings.GetInstallSearchToolbarString());
            Assert.Equal("Установить бесплатный архиватор", settings.GetSetupSelleTecZipArchiverString());
            Assert.Equal("http://127.0.0.1:18080/terms/yandex.html", settings.GetTermsAndConditionsUrl());
            Assert.Equal("http://127.0.0.1:18080/files/YandexToolbarSetup.exe", WithCountry(settings, StringVariables.GetDownloadToolbarLink));
        }

        static string WithCountry(InstallSettings settings, Func<string> read)
        {
            // The previous settings are restored in the finally, so a throw cannot leave this
            // object in the static.
            InstallSettings saved = InstallSettings.Settings;
            InstallSettings.Settings = settings;
            try
            {
                return read();
            }
            finally
            {
                InstallSettings.Settings = saved;
            }
        }

        [Fact]
        public void CommandLinesCarryTheFoldersAndTheToolbarChoices()
        {
            var settings = new InstallSettings { SetupFolder = "/opt/Video Converter", ShortcutsFolder = "Tools" };
            Assert.Equal("/VERYSILENT /DIR=\"/opt/Video Converter\" /GROUP=\"Tools\"", settings.GetInstallProgramCommLineArgs());
            // The archiver uses the relative default "Zip Archiver" for both folder and group.
            Assert.Equal("/VERYSILENT /DIR=\"Zip Archiver\" /GROUP=\"Zip Archiver\"", settings.GetInstallHamsterFreeZipArchiverCommLineArgs());
            Assert.Equal("/opt/Video Converter/VideoConverter.exe", settings.GetRunProgramFileName());

            Assert.Equal("/tb=HET /toolbar=1 /defaultsearch=1 /homepage=1", settings.GetInstallToolbarCommLineArgs());
            settings.ExpressInstall = false;
            settings.SetHomePage = false;
            // Only /homepage drops to 0, since the toolbar box keeps its default.
            Assert.Equal("/tb=HET /toolbar=1 /defaultsearch=1 /homepage=0", settings.GetInstallToolbarCommLineArgs());
        }
    }
}
