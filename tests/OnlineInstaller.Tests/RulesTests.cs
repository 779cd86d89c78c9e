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
            InstallSettings.Settings = new InstallSettings();
            InstallSettings.Settings.Language = "ru";
            Assert.Equal("Далее", StringVariables.NextText);
            Assert.Equal("Лицензионное соглашение", StringVariables.TermsAndConditionsText);

            InstallSettings.Settings.Language = "de";
            Assert.Equal("Далее", StringVariables.NextText);

            InstallSettings.Settings.Language = "en";
            Assert.Equal("Next", StringVariables.NextText);
            Assert.Equal("Setup keeps running here. Click the icon to open it.", StringVariables.NotifyIconBalloonTipText);
        }

        [Fact]
        public void LinksAreBuiltFromTheSettingsResource()
        {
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
            Assert.NotNull(Env.Root);
            Assert.Equal("www.example.org,news.example.net,mail.example.com", UserInfo.GetHomePages());

            Environment.SetEnvironmentVariable("WINAPI_REGISTRY", "/nonexistent/registry.txt");
            try
            {
                Assert.Equal("", UserInfo.GetHomePages());
            }
            finally
            {
                Environment.SetEnvironmentVariable("WINAPI_REGISTRY", System.IO.Path.Combine(Env.Root, "stubs", "registry.txt"));
            }
        }
    }
}
