using System;
using System.IO;

namespace OnlineInstaller
{
    /// <summary>
    /// The choices of this run, shared by the pages and the install through the static Settings
    /// instance.
    /// </summary>
    public class InstallSettings
    {
        /// <summary>
        /// The one shared instance. The pages and the install read and write it, so a value set
        /// here is seen by all of them for the rest of the run.
        /// </summary>
        public static InstallSettings Settings = new InstallSettings();

        /// <summary>
        /// Only the two folders start from defaults. Language, country and every file path stay
        /// null until something sets them.
        /// </summary>
        public InstallSettings()
        {
            _setupFolder = StringVariables.DefaultSetupFolder;
            _shortcutsFolder = StringVariables.DefaultShortcutsFolder;
        }

        protected string _language;
        protected string _country;
        /// <summary>
        /// Express mode and all three offer choices start as true, so the offer is taken unless the
        /// user changes them.
        /// </summary>
        protected bool _expressInstall = true;
        protected bool _installSearchToolbar = true;
        protected bool _setDefaultSearch = true;
        protected bool _setHomePage = true;
        protected bool _isToolbarInstalled;
        protected bool _isToolbarChecked;
        protected bool _installHamsterFreeZipArchiver;
        protected string _setupFolder;
        protected string _shortcutsFolder;
        protected string _programFilePath;
        protected string _zipArchiverFilePath;
        protected string _toolbarProgramFilePath;
        protected string _toolbarCheckFilePath;
        protected string _toolbarCheckDllFilePath;
        protected string _exceptionMessage;
        protected bool _installComplete;

        /// <summary>
        /// Setting the language loads its texts and raises StringVariables.LanguageChanged.
        /// </summary>
        public virtual string Language
        {
            get { return _language; }
            set
            {
                // The field is assigned before ApplyLanguage runs, so anything it reads from
                // Language already sees the new value.
                _language = value;
                StringVariables.ApplyLanguage();
            }
        }

        public virtual string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        public virtual string Geo
        {
            // Same value as Country, exposed read-only.
            get { return _country; }
        }

        public virtual bool IsInstallYandex
        {
            // Exact, case-sensitive match: only "ru" selects Yandex, and null, "RU" or any other
            // value selects Ask.
            get { return _country == "ru"; }
        }

        public virtual bool IsInstallAsk
        {
            // Always the opposite of IsInstallYandex, so exactly one provider's texts and links
            // are used.
            get { return !IsInstallYandex; }
        }

        public virtual bool ExpressInstall
        {
            get { return _expressInstall; }
            set { _expressInstall = value; }
        }

        public virtual bool InstallSearchToolbar
        {
            get { return _installSearchToolbar; }
            set { _installSearchToolbar = value; }
        }

        public virtual bool SetDefaultSearch
        {
            get { return _setDefaultSearch; }
            set { _setDefaultSearch = value; }
        }

        public virtual bool SetHomePage
        {
            get { return _setHomePage; }
            set { _setHomePage = value; }
        }

        /// <summary>
        /// The toolbar offer is taken unless the toolbar is already installed: in express mode, or
        /// with any of the customization boxes checked.
        /// </summary>
        public virtual bool InstallOffer
        {
            get { return !_isToolbarInstalled && (_expressInstall || _installSearchToolbar || _setHomePage); }
        }

        public virtual bool IsToolbarInstalled
        {
            get { return _isToolbarInstalled; }
            set { _isToolbarInstalled = value; }
        }

        public virtual bool IsToolbarChecked
        {
            get { return _isToolbarChecked; }
            set { _isToolbarChecked = value; }
        }

        public virtual bool InstallHamsterFreeZipArchiver
        {
            get { return _installHamsterFreeZipArchiver; }
            set { _installHamsterFreeZipArchiver = value; }
        }

        public virtual bool OfferInstallHamsterFreeZipArchiver
        {
            // Whether the archiver is offered comes from StringVariables, not from a choice stored
            // in this class.
            get { return StringVariables.OfferInstallSelleTecZipArchiver; }
        }

        public virtual string SetupFolder
        {
            get { return _setupFolder; }
            set { _setupFolder = value; }
        }

        public virtual string ShortcutsFolder
        {
            get { return _shortcutsFolder; }
            set { _shortcutsFolder = value; }
        }

        public virtual string ProgramFilePath
        {
            get { return _programFilePath; }
            set { _programFilePath = value; }
        }

        public virtual string ZipArchiverFilePath
        {
            get { return _zipArchiverFilePath; }
            set { _zipArchiverFilePath = value; }
        }

        public virtual string ToolbarProgramFilePath
        {
            get { return _toolbarProgramFilePath; }
            set { _toolbarProgramFilePath = value; }
        }

        public virtual string ToolbarCheckFilePath
        {
            get { return _toolbarCheckFilePath; }
            set { _toolbarCheckFilePath = value; }
        }

        public virtual string ToolbarCheckDllFilePath
        {
            get { return _toolbarCheckDllFilePath; }
            set { _toolbarCheckDllFilePath = value; }
        }

        public virtual string ExceptionMessage
        {
            get { return _exceptionMessage; }
            set { _exceptionMessage = value; }
        }

        public virtual bool InstallComplete
        {
            get { return _installComplete; }
            set { _installComplete = value; }
        }

        public virtual string StartPages
        {
            // Read from UserInfo on every access; nothing is cached.
            get { return UserInfo.GetHomePages(); }
        }

        /// <summary>
        /// Any line other than 1 gets the second, bulleted text, whose bullets are separated by
        /// CRLF.
        /// </summary>
        public string GetInstallToolbarInfo(int line)
        {
            if (IsInstallYandex)
                return line == 1
                    ? "Установите Яндекс.Бар. Лучшее в сети - в один клик!"
                    : "- Быстрый доступ к почте, новостям и погоде прямо с панели\r\n- Поиск Яндекса из любого окна браузера\r\n- Удобные инструменты для работы в сети";

            return line == 1
                ? "Include the Ask Toolbar. The best of the Web is just a click away!"
                : "- Get quik access to top content like CNN, YouTube and Facebook directly in the toolbar\r\n- Keep up to date on the latest news and weaather\r\n- Use convenient tools to enhance your browsing";
        }

        public string GetExpressInstallToolbarString()
        {
            return IsInstallYandex
                ? "Установить Яндекс.Бар, сделать Яндекс поиском по умолчанию и домашней страницей"
                : "Include the Ask Toolbar, make Ask my default search provider and set Ask.com as my home page";
        }

        public string GetInstallSearchToolbarString()
        {
            return IsInstallYandex
                ? "Установить Яндекс.Бар и сделать Яндекс поиском по умолчанию"
                : "Include the Ask Toolbar and make Ask my default search provider";
        }

        public string GetSetHomePageString()
        {
            return IsInstallYandex ? "Сделать Яндекс домашней страницей" : "Set Ask.com as my home page";
        }

        public string GetSetupSelleTecZipArchiverString()
        {
            return IsInstallYandex ? "Установить бесплатный архиватор" : "Install the free zip archiver";
        }

        public string GetTermsAndConditionsUrl()
        {
            return IsInstallYandex ? StringVariables.AgreementLinkYandex : StringVariables.AgreementLinkAsk;
        }

        public string GetRunProgramFileName()
        {
            // SetupFolder must be non-null here, since Path.Combine throws ArgumentNullException
            // on a null part.
            return Path.Combine(_setupFolder, StringVariables.RunProgramFileName);
        }

        public string GetInstallProgramCommLineArgs()
        {
            return GetSilentInstallCommLineArgs(_setupFolder, _shortcutsFolder);
        }

        public string GetInstallHamsterFreeZipArchiverCommLineArgs()
        {
            // The archiver always goes to its own default folders, whatever folders the user chose
            // for the main program.
            return GetSilentInstallCommLineArgs(StringVariables.DefaultSetupSelleTecZipArchiverFolder, StringVariables.DefaultShortcutsSelleTecZipArchiverFolder);
        }

        static string GetSilentInstallCommLineArgs(string setupFolder, string shortcutsFolder)
        {
            // Both paths are quoted so folders with spaces stay one argument. With setupFolder
            // C:\Program Files\App and shortcutsFolder App this gives /VERYSILENT /DIR="C:\Program
            // Files\App" /GROUP="App".
            return string.Format("/VERYSILENT /DIR=\"{0}\" /GROUP=\"{1}\"", setupFolder, shortcutsFolder);
        }

        public string GetInstallToolbarCommLineArgs()
        {
            // Express mode forces all three flags to 1; otherwise each follows its own field. In
            // custom mode, with toolbar and default search false and home page true, this gives
            // "/tb=HET /toolbar=0 /defaultsearch=0 /homepage=1".
            return string.Format("/tb=HET /toolbar={0} /defaultsearch={1} /homepage={2}",
                _expressInstall || _installSearchToolbar ? 1 : 0,
                _expressInstall || _setDefaultSearch ? 1 : 0,
                _expressInstall || _setHomePage ? 1 : 0);
        }
    }
}
