using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace OnlineInstaller
{
    /// <summary>
    /// Static holder for the addresses built from the built-in settings and for the screen texts of
    /// the current language. The static constructor fills the addresses once. ApplyLanguage must
    /// run before any text property is read, or those properties return null.
    /// </summary>
    public static class StringVariables
    {
        /// <summary>
        /// Raised with a null sender, only at the end of ApplyLanguage. By then every text field
        /// has been reassigned, so handlers read the new texts.
        /// </summary>
        public static event EventHandler LanguageChanged;

        #region Links
        private static string _agreementLinkAsk = "";
        private static string _agreementLinkYandex = "";
        /// <summary>
        /// SetLinks adds one entry to each list and runs only from the static constructor. The
        /// Get...Link methods therefore use index 0 and fall back to "" while a list is still
        /// empty, for example when the settings failed to load.
        /// </summary>
        private static readonly List<string> _downloadLinksAsk = new List<string>();
        private static readonly List<string> _downloadLinksYandex = new List<string>();
        private static readonly List<string> _downloadLinksProgram = new List<string>();
        private static readonly List<string> _downloadSelleTecZipArchiverLinks = new List<string>();

        private static string _defaultSetupFolder = "";
        private static string _defaultShortcutsFolder = "";
		
		private static string _defaultSetupSelleTecZipArchiverFolder = "";
        private static string _defaultShortcutsSelleTecZipArchiverFolder = "";
		
        private static string _channel;
        private static string _runProgramFileName;
        #endregion

        #region Signatures
        private static string _mainFormCaption;
        private static string _noInternetAccess;
        private static string _notifyIconText;
        private static string _notifyIconBalloonTipTitle;
        private static string _notifyIconBalloonTipText;

        // mainForm signatures
        private static string _nextText;
        private static string _productLabelText;
        private static string _productDescriptionLabelText;
        private static string _backText;

        // agreementPanel signatures
        private static string _iAcceptTheAgreement;
        private static string _clickHereIfYouAgree;

        // modeSelectingPanel signatures
        private static string _customizationText;
        private static string _expressInstallationText;
        private static string _recommendedText;

        // termsAndConditionsPanel signatures
        private static string _termsAndConditionsText;
        private static string _termsAndConditionsLabel1Text;
        private static string _termsAndConditionsLabel2Text;

        // customInstallationPanel signatures
        private static string _installText;
        private static string _browseText;
        private static string _setupFolderLabelText;
        private static string _browseCommentLabelText;
        private static string _shortcutsFolderLabelText;
        private static string _chooseSetupFolderDescription;
        private static string _chooseShortcutsFolderDescription;

        // mediaDownloadPanel signatures
        private static string _lastVideoContent;
        private static string _showContent;

        // installationPanel signatures
        private static string _downloadingText;

        // toolbarDownloadPanel signatures
        private static string _installingText;

        // successfulDownloadedPanel signatures
        private static string _wasSuccessfullyDownloaded;
        private static string _exitText;
        private static string _retryText;
        private static string _someErrorsText;

        // successfullyInstalledPanel signatures
        private static string _launchLabelText;
        private static string _successfulCommentLabelText;

        // statistical requests
        private static string _requestStartPages;
        private static string _requestInstallerStart;
        private static string _requestInstallerStartForGa;
        private static string _requestInstallerEnd;
        private static string _requestInstallerEndForGa;
        private static string _requestProgramDownloadBegin;
        private static string _requestProgramDownloadEnd;
        private static string _requestProgramInstallBegin;
        private static string _requestProgramInstallEnd;
        private static string _requestToolbarAskInstalled;
        private static string _requestToolbarAskNotInstalled;
        private static string _requestToolbarAskInstalledForGa;
        private static string _requestToolbarAskNotInstalledForGa;
        private static string _requestToolbarDownloadBegin;
        private static string _requestToolbarDownloadBeginForGa;
        private static string _requestToolbarDownloadEnd;
        private static string _requestToolbarInstallBegin;
        private static string _requestToolbarInstallEnd;
        private static string _requestToolbarInstallEndForGa;
        private static string _requestToolbarFalseForGa;
		
		private static string _requestZipArchiverDownloadBegin;
        private static string _requestZipArchiverDownloadBeginForGa;
        private static string _requestZipArchiverDownloadEnd;
        private static string _requestZipArchiverInstallBegin;
        private static string _requestZipArchiverInstallEnd;
        private static string _requestZipArchiverInstallEndForGa;

        // stats server
        private static string _linkBegin = "";
        private static string _linkStatisticForGa = "";

        /// <summary>
        /// Unpacked language file, cached for the life of the process. Later ApplyLanguage calls
        /// reparse this text instead of unpacking the resource again.
        /// </summary>
        private static string _languageFileContent;
        /// <summary>
        /// Key/value pairs of the selected language block only. ParseLanguageFile clears and
        /// refills it.
        /// </summary>
        private static Dictionary<string, string> _signatures = new Dictionary<string, string>();
        #endregion

        /// <summary>
        /// Runs once, before the class is first used. A failure while deserialising or inside
        /// SetLinks is only written to the console. That leaves the addresses at their initial
        /// values ("", null or empty lists) and the archiver offer at true.
        /// </summary>
        static StringVariables()
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(OnlineInstallerSettings));
                OnlineInstallerSettings.Settings = (OnlineInstallerSettings)xs.Deserialize(new StringReader(ImagesResources.settings));
                // The field initialiser of _offerInstallSelleTecZipArchiver runs before this
                // constructor body, so the value assigned here is not overwritten.
                _offerInstallSelleTecZipArchiver = OnlineInstallerSettings.Settings.Product.OfferInstallSelleTecZipArchiver;
                SetLinks();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Loads the texts for InstallSettings.Settings.Language, or "en" when no install settings
        /// exist, then notifies listeners. If the language block is missing on the first call,
        /// _signatures is still empty and SetSignatures throws KeyNotFoundException. On a later
        /// call the previous language's texts are kept.
        /// </summary>
        public static void ApplyLanguage()
        {
            if (String.IsNullOrEmpty(_languageFileContent))
            {
                byte[] buffer = new byte[2048];
                // GetTempFileName creates an empty file. FileMode.Create below truncates and
                // reuses it.
                string pathLanguageFile = Path.GetTempFileName();

                using (FileStream Unzip = new FileStream(pathLanguageFile, FileMode.Create))
                {
                    MemoryStream resourceDataStream = new MemoryStream();
                    resourceDataStream.Write(ImagesResources.languages, 0, ImagesResources.languages.Length);
                    // Write leaves the position at the end of the stream. Without rewinding,
                    // GZipStream would read nothing.
                    resourceDataStream.Position =0;
                    GZipStream Zip = new GZipStream(resourceDataStream, CompressionMode.Decompress);

                    int numRead;

                    // Copies in 2048-byte chunks until Read returns 0 at the end of the
                    // decompressed data.
                    while ((numRead = Zip.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        Unzip.Write(buffer, 0, numRead);
                    }
                    Zip.Close();
                    resourceDataStream.Close();
                }
                // Read after the using block, so the file stream has been flushed and closed.
                // ReadAllText honours a byte-order mark and otherwise decodes as UTF-8.
                _languageFileContent = File.ReadAllText(pathLanguageFile);
                File.Delete(pathLanguageFile);
            }

            // Order matters: parsing fills _signatures, SetSignatures copies from it, and only
            // then are listeners told.
            ParseLanguageFile();
            SetSignatures();
            RaiseLanguageChangedEvent();
        }

        private static void RaiseLanguageChangedEvent()
        {
            if (LanguageChanged != null)
                LanguageChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Expected layout: each block starts with "Language = xx", followed by CRLF-separated
        /// lines of the form key = "value". A block ends at the next "Language = " or at the end of
        /// the file.
        /// </summary>
        private static void ParseLanguageFile()
        {
            // берем только нужный язык из файла строковых переменных
            string languageFile = _languageFileContent;
		    string language = "en";

            if (InstallSettings.Settings != null)
            {
                language = InstallSettings.Settings.Language;
            }
			
            language = "Language = " + language;
            // The first occurrence wins. If one language code is the prefix of another and the
            // longer block comes first, the search matches the longer block.
            int beginIndex = languageFile.IndexOf(language);
            
            // Returns without touching _signatures, so the texts of the previous language stay in
            // place.
            if (beginIndex == -1)
                return;
            
            // Moves past the header so the search for the next block cannot find this one.
            beginIndex += language.Length;

            int endIndex = languageFile.IndexOf("Language = ", beginIndex);

            if (endIndex == -1)
                endIndex = languageFile.Length;

            languageFile = languageFile.Substring(beginIndex, endIndex - beginIndex);

            // Only CRLF separates entries. With LF-only line endings the whole block becomes one
            // entry, and only its first " = " is used.
            string[] picks = languageFile.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            // и заполняем структуру данных
            _signatures.Clear();

            for (int i = 0; i < picks.Length; ++i)
            {
                string text = picks[i];
                // Splits at the first " = ", so a value may itself contain " = ".
                int index = text.IndexOf(" = ");
                
                if (index != -1)
                {
                    string var = text.Substring(0, index);
                    index += " = ".Length;
                    string value = text.Substring(index, text.Length - index);
                    // Every leading and trailing quote is removed, so a value cannot start or end
                    // with a quote character. Example: the line nextText = "Next >" gives the key
                    // "nextText" and the value Next >.
                    value = value.TrimStart('"');
                    value = value.TrimEnd('"');
                    // The two-character sequences \r\n written literally in the file become real
                    // line breaks.
                    value = value.Replace("\\r\\n", "\r\n");
                    // Throws ArgumentException if the same key appears twice in one block.
                    _signatures.Add(var, value);
                }
            }
        }

        /// <summary>
        /// Every key read here must exist in the selected block. A missing key throws
        /// KeyNotFoundException. Fields assigned before that key already hold the new language;
        /// those after it keep the old text.
        /// </summary>
        private static void SetSignatures()
        {
            _mainFormCaption = _signatures["mainFormCaption"];
            _noInternetAccess = _signatures["noInternetAccess"];
            _notifyIconText = _signatures["notifyIconText"];
            _notifyIconBalloonTipTitle = _signatures["notifyIconBalloonTipTitle"];
            _notifyIconBalloonTipText = _signatures["notifyIconBalloonTipText"];

            // mainForm signatures
            _nextText = _signatures["nextText"];
            _productLabelText = _signatures["productLabelText"];
            _productDescriptionLabelText = _signatures["productDescriptionLabelText"];
            _backText = _signatures["backText"];

            // agreementPanel signatures
            _iAcceptTheAgreement = _signatures["iAcceptTheAgreement"];
            _clickHereIfYouAgree = _signatures["clickHereIfYouAgree"];

            // modeSelectingPanel signatures
            _customizationText = _signatures["customizationText"];
            _expressInstallationText = _signatures["expressInstallationText"];
            _recommendedText = _signatures["recommendedText"];

            // termsAndConditionsPanel signatures
            _termsAndConditionsLabel1Text = _signatures["termsAndConditionsLabel1Text"];
            _termsAndConditionsText = _signatures["termsAndConditionsText"];
            _termsAndConditionsLabel2Text = _signatures["termsAndConditionsLabel2Text"];

            // customInstallationPanel signatures
            _installText = _signatures["installText"];
            _browseText = _signatures["browseText"];
            _setupFolderLabelText = _signatures["setupFolderLabelText"];
            _browseCommentLabelText = _signatures["browseCommentLabelText"];
            _shortcutsFolderLabelText = _signatures["shortcutsFolderLabelText"];
            _chooseSetupFolderDescription = _signatures["chooseSetupFolderDescription"];
            _chooseShortcutsFolderDescription = _signatures["chooseShortcutsFolderDescription"];

            // mediaDownloadPanel signatures
            _downloadingText = _signatures["downloadingText"];

            // toolbarDownloadPanel signatures
            _installingText = _signatures["installingText"];

            // successfulDownloadedPanel signatures
            _wasSuccessfullyDownloaded = _signatures["wasSuccessfullyDownloaded"];
            _exitText = _signatures["exitText"];
            _retryText = _signatures["retryText"];
            _someErrorsText = _signatures["someErrorsText"];

            // successfullyInstalledPanel signatures
            _launchLabelText = _signatures["launchLabelText"];
            _successfulCommentLabelText = _signatures["successfulCommentLabelText"];
        }

        /// <summary>
        /// Needs Settings and its HamsterFreeZipArchiver, Product, Channel, WebSite and Requests parts
        /// to be non-null. A null part throws NullReferenceException, which the static constructor
        /// catches, leaving every later field unset.
        /// </summary>
        private static void SetLinks()
        {
            OnlineInstallerSettings settings = OnlineInstallerSettings.Settings;

            // ProgramFiles follows the process bitness. A 32-bit process on 64-bit Windows gets
            // the x86 folder. A rooted folder from the settings replaces the base entirely.
            _defaultSetupSelleTecZipArchiverFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), settings.HamsterFreeZipArchiver.DefaultSetupFolder);
            _defaultShortcutsSelleTecZipArchiverFolder = settings.HamsterFreeZipArchiver.DefaultShortcutsFolder;
			
            _defaultSetupFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), settings.Product.DefaultSetupFolder);
            _defaultShortcutsFolder = settings.Product.DefaultShortcutsFolder;	
				
            // Example: a product code "vc", a channel code "7" and a site link "site" give
            // "vc_7-site".
            _channel = string.Format("{0}_{1}-{2}", settings.Product.Code, settings.Channel.Code, settings.WebSite.Link);
            _runProgramFileName = settings.Product.RunProgramFileName;
            _showContent = settings.Product.ShowContent;
            _lastVideoContent = settings.Product.LastVideoContent;

            _agreementLinkAsk = settings.Product.AgreementLinkAsk;
            _agreementLinkYandex = settings.Product.AgreementLinkYandex;
            _downloadLinksAsk.Add(settings.Product.DownloadLinkAsk);
            _downloadLinksYandex.Add(settings.Product.DownloadLinkYandex);
            _downloadLinksProgram.Add(settings.Product.DownloadLinkProgram);
            _downloadSelleTecZipArchiverLinks.Add(settings.HamsterFreeZipArchiver.DownloadLinkProgram);

            _linkBegin = settings.Product.StatisticsServer;
            _linkStatisticForGa = settings.Product.StatisticsServerForGA;

            // The start-page report goes to the GA statistics server, not to _linkBegin.
            _requestStartPages = _linkStatisticForGa + settings.Requests.StartPages;
            _requestInstallerStart = _linkBegin + settings.Requests.InstallerStart;
            _requestInstallerStartForGa = _linkStatisticForGa + settings.Requests.InstallerStartForGA;
            _requestInstallerEnd = _linkBegin + settings.Requests.InstallerEnd;
            _requestInstallerEndForGa = _linkStatisticForGa + settings.Requests.InstallerEndforGA;
            _requestProgramDownloadBegin = _linkBegin + settings.Requests.ProgramDownloadBegin;
            _requestProgramDownloadEnd = _linkBegin + settings.Requests.ProgramDownloadEnd;
            _requestProgramInstallBegin = _linkBegin + settings.Requests.ProgramInstallBegin;
            _requestProgramInstallEnd = _linkBegin + settings.Requests.ProgramInstallEnd;
            _requestToolbarAskInstalledForGa = _linkStatisticForGa + "askinstalled,true";
            _requestToolbarAskNotInstalledForGa = _linkStatisticForGa + "askinstalled,false";
            // These two are format templates. The caller fills {0} and {1} with string.Format. The
            // other requests are a plain server prefix plus the request path.
            _requestToolbarAskInstalled = _linkBegin + "{0}/4103224/{1}";
            _requestToolbarAskNotInstalled = _linkBegin + "{0}/4103225/{1}";
            _requestToolbarFalseForGa = _linkStatisticForGa + settings.Requests.ToolbarFalseForGA;
            _requestToolbarDownloadBegin = _linkBegin + settings.Requests.ToolbarDownloadBegin;
            _requestToolbarDownloadBeginForGa = _linkStatisticForGa + settings.Requests.ToolbarDownloadBeginForGA;
            _requestToolbarDownloadEnd = _linkBegin + settings.Requests.ToolbarDownloadEnd;
            _requestToolbarInstallBegin = _linkBegin + settings.Requests.ToolbarInstallBegin;
            _requestToolbarInstallEnd = _linkBegin + settings.Requests.ToolbarInstallEnd;
            _requestToolbarInstallEndForGa = _linkStatisticForGa + settings.Requests.ToolbarInstallEndForGA;

            _requestZipArchiverDownloadBegin = _linkBegin + settings.Requests.ZipArchiverDownloadBegin;
            _requestZipArchiverDownloadBeginForGa = _linkStatisticForGa + settings.Requests.ZipArchiverDownloadBeginForGA;
            _requestZipArchiverDownloadEnd = _linkBegin + settings.Requests.ZipArchiverDownloadEnd;
            _requestZipArchiverInstallBegin = _linkBegin + settings.Requests.ZipArchiverInstallBegin;
            _requestZipArchiverInstallEnd = _linkBegin + settings.Requests.ZipArchiverInstallEnd;
            _requestZipArchiverInstallEndForGa = _linkStatisticForGa + settings.Requests.ZipArchiverInstallEndForGA;
        }



        /// <summary>
        /// Country "ru" selects the Yandex link. Any other value, including null or "", selects the
        /// Ask link. Throws NullReferenceException if InstallSettings.Settings is null.
        /// </summary>
        public static string GetDownloadToolbarLink()
        {
            if (InstallSettings.Settings.Country == "ru")
            {
                if (_downloadLinksYandex.Count > 0)
                {
                    return _downloadLinksYandex[0];
                }
                else
                {
                    return "";
                }
            }
            else
            {
                if (_downloadLinksAsk.Count > 0)
                {
                    return _downloadLinksAsk[0];
                }
                else
                {
                    return "";
                }
            }
        }

        public static string GetDownloadProgramLink()
        {
            if (_downloadLinksProgram.Count > 0)
                return _downloadLinksProgram[0];
            else
                return "";
        }

        public static string GetDownloadSelleTecZipArchiverLink()
        {
            if (_downloadSelleTecZipArchiverLinks.Count > 0)
                return _downloadSelleTecZipArchiverLinks[0];
            else
                return "";
        }

        private static bool _offerInstallSelleTecZipArchiver = true;

        public static bool OfferInstallSelleTecZipArchiver
        {
            get { return _offerInstallSelleTecZipArchiver; }
            set { _offerInstallSelleTecZipArchiver = value; }
        }

        public static string AgreementLinkYandex
        {
            get { return _agreementLinkYandex; }
        }

        public static string AgreementLinkAsk
        {
            get { return _agreementLinkAsk; }
        }

        /// <summary>
        /// Always returns the Ask list, whatever the country, and hands out the list itself. An
        /// entry added or removed here changes what GetDownloadToolbarLink returns outside "ru".
        /// </summary>
        public static List<string> DownloadToolbarLinks
        {
            get { return _downloadLinksAsk; }
        }

        public static List<string> DownloadProgramLinks
        {
            get { return _downloadLinksProgram; }
        }

        public static List<string> DownloadSelleTecZipArchiverLinks
        {
            get { return _downloadSelleTecZipArchiverLinks; }
        }

        public static string DefaultSetupFolder
        {
            get { return _defaultSetupFolder; }
        }

        public static string DefaultShortcutsFolder
        {
            get { return _defaultShortcutsFolder; }
        }
		
        public static string DefaultSetupSelleTecZipArchiverFolder
        {
            get { return _defaultSetupSelleTecZipArchiverFolder; }
        }
        
		public static string DefaultShortcutsSelleTecZipArchiverFolder
        {
            get { return _defaultShortcutsSelleTecZipArchiverFolder; }
        }

        public static string Channel
        {
            get { return _channel; }
        }

        public static string RunProgramFileName
        {
            get { return _runProgramFileName; }
        }

        public static string MainFormCaption
        {
            get { return _mainFormCaption; }
        }

        public static string NoInternetAccess
        {
            get { return _noInternetAccess; }
        }

        public static string NotifyIconText
        {
            get { return _notifyIconText; }
        }

        public static string NotifyIconBalloonTipTitle
        {
            get { return _notifyIconBalloonTipTitle; }
        }

        public static string NotifyIconBalloonTipText
        {
            get { return _notifyIconBalloonTipText; }
        }

        public static string NextText
        {
            get { return _nextText; }
        }

        public static string ProductLabelText
        {
            get { return _productLabelText; }
        }

        public static string ProductDescriptionLabelText
        {
            get { return _productDescriptionLabelText; }
        }

        public static string BackText
        {
            get { return _backText; }
        }

        public static string IAcceptTheAgreement
        {
            get { return _iAcceptTheAgreement; }
        }

        public static string ClickHereIfYouAgree
        {
            get { return _clickHereIfYouAgree; }
        }

        public static string CustomizationText
        {
            get { return _customizationText; }
        }

        public static string ExpressInstallationText
        {
            get { return _expressInstallationText; }
        }

        public static string RecommendedText
        {
            get { return _recommendedText; }
        }

        public static string TermsAndConditionsText
        {
            get { return _termsAndConditionsText; }
        }

        public static string TermsAndConditionsLabel1Text
        {
            get { return _termsAndConditionsLabel1Text; }
        }

        public static string TermsAndConditionsLabel2Text
        {
            get { return _termsAndConditionsLabel2Text; }
        }

        public static string InstallText
        {
            get { return _installText; }
        }

        public static string BrowseText
        {
            get { return _browseText; }
        }

        public static string SetupFolderLabelText
        {
            get { return _setupFolderLabelText; }
        }

        public static string BrowseCommentLabelText
        {
            get { return _browseCommentLabelText; }
        }

        public static string ShortcutsFolderLabelText
        {
            get { return _shortcutsFolderLabelText; }
        }

        public static string ChooseSetupFolderDescription
        {
            get { return _chooseSetupFolderDescription; }
        }

        public static string ChooseShortcutsFolderDescription
        {
            get { return _chooseShortcutsFolderDescription; }
        }

        public static string ShowContent
        {
            get { return _showContent; }
        }

        public static string LastVideoContent
        {
            get { return _lastVideoContent; }
        }

        public static string DownloadingText
        {
            get { return _downloadingText; }
        }

        public static string InstallingText
        {
            get { return _installingText; }
        }

        public static string WasSuccessfullyDownloaded
        {
            get { return _wasSuccessfullyDownloaded; }
        }

        public static string ExitText
        {
            get { return _exitText; }
        }

        public static string RetryText
        {
            get { return _retryText; }
        }

        public static string SomeErrorsText
        {
            get { return _someErrorsText; }
        }

        public static string LaunchLabelText
        {
            get { return _launchLabelText; }
        }

        public static string SuccessfulCommentLabelText
        {
            get { return _successfulCommentLabelText; }
        }

        public static string RequestStartPages
        {
            get { return _requestStartPages; }
        }

        public static string RequestInstallerStart
        {
            get { return _requestInstallerStart; }
        }

        public static string RequestInstallerStartForGA
        {
            get { return _requestInstallerStartForGa; }
        }

        public static string RequestInstallerEnd
        {
            get { return _requestInstallerEnd; }
        }

        public static string RequestInstallerEndForGA
        {
            get { return _requestInstallerEndForGa; }
        }

        public static string RequestProgramDownloadBegin
        {
            get { return _requestProgramDownloadBegin; }
        }

        public static string RequestProgramDownloadEnd
        {
            get { return _requestProgramDownloadEnd; }
        }

        public static string RequestProgramInstallBegin
        {
            get { return _requestProgramInstallBegin; }
        }

        public static string RequestProgramInstallEnd
        {
            get { return _requestProgramInstallEnd; }
        }

        public static string RequestToolbarDownloadBegin
        {
            get { return _requestToolbarDownloadBegin; }
        }

        public static string RequestToolbarDownloadBeginForGA
        {
            get { return _requestToolbarDownloadBeginForGa; }
        }

        public static string RequestToolbarDownloadEnd
        {
            get { return _requestToolbarDownloadEnd; }
        }

        public static string RequestToolbarInstallBegin
        {
            get { return _requestToolbarInstallBegin; }
        }

        public static string RequestToolbarInstallEnd
        {
            get { return _requestToolbarInstallEnd; }
        }

        public static string RequestToolbarInstallEndForGA
        {
            get { return _requestToolbarInstallEndForGa; }
        }

        public static string RequestToolbarFalseForGA
        {
            get { return _requestToolbarFalseForGa; }
        }

        public static string RequestToolbarAskInstalled
        {
            get { return _requestToolbarAskInstalled; }
        }

        public static string RequestToolbarAskNotInstalled
        {
            get { return _requestToolbarAskNotInstalled; }
        }

        public static string RequestToolbarAskInstalledForGa
        {
            get { return _requestToolbarAskInstalledForGa; }
        }

        public static string RequestToolbarAskNotInstalledForGa
        {
            get { return _requestToolbarAskNotInstalledForGa; }
        }

        public static string RequestZipArchiverDownloadBegin
        {
            get { return _requestZipArchiverDownloadBegin; }
        }

        public static string RequestZipArchiverDownloadBeginForGA
        {
            get { return _requestZipArchiverDownloadBeginForGa; }
        }

        public static string RequestZipArchiverDownloadEnd
        {
            get { return _requestZipArchiverDownloadEnd; }
        }

        public static string RequestZipArchiverInstallBegin
        {
            get { return _requestZipArchiverInstallBegin; }
        }

        public static string RequestZipArchiverInstallEnd
        {
            get { return _requestZipArchiverInstallEnd; }
        }

        public static string RequestZipArchiverInstallEndForGA
        {
            get { return _requestZipArchiverInstallEndForGa; }
        }
    }
}
