using System;

namespace OnlineInstaller {
    /// <summary>
    /// This class is plain data. Each property wraps a protected field with no checks, so unset
    /// strings stay null and the bool stays false.
    /// </summary>
    [Serializable]
    public class Product {
        /// <summary>
        /// Serializers that honour [Serializable], such as BinaryFormatter, store these protected
        /// fields by name. Renaming one breaks reading data written under the old name.
        /// </summary>
        protected string _code;
        protected string _productPage;
        protected string _defaultSetupFolder;
        protected string _defaultShortcutsFolder;
        protected string _runProgramFileName;
        protected string _showContent;
        protected string _lastVideoContent;
        protected string _agreementLinkAsk;
        protected string _agreementLinkYandex;
        protected string _downloadLinkAsk;
        protected string _downloadLinkYandex;
        protected string _downloadLinkProgram;
        protected string _statisticsServer;
        protected string _statisticsServerForGA;
        protected bool _offerInstallSelleTecZipArchiver;

        public virtual string Code
        {
            get { return _code;  }
            set { _code = value; }
        }
        public virtual string ProductPage
        {
            get { return _productPage;  }
            set { _productPage = value; }
        }
        public virtual string DefaultSetupFolder
        {
            get { return _defaultSetupFolder;  }
            set { _defaultSetupFolder = value; }
        }
        public virtual string DefaultShortcutsFolder
        {
            get { return _defaultShortcutsFolder;  }
            set { _defaultShortcutsFolder = value; }
        }
        public virtual string RunProgramFileName
        {
            get { return _runProgramFileName;  }
            set { _runProgramFileName = value; }
        }
        public virtual string ShowContent
        {
            get { return _showContent;  }
            set { _showContent = value; }
        }
        public virtual string LastVideoContent
        {
            get { return _lastVideoContent;  }
            set { _lastVideoContent = value; }
        }
        public virtual string AgreementLinkAsk
        {
            get { return _agreementLinkAsk;  }
            set { _agreementLinkAsk = value; }
        }
        public virtual string AgreementLinkYandex
        {
            get { return _agreementLinkYandex;  }
            set { _agreementLinkYandex = value; }
        }
        public virtual string DownloadLinkAsk
        {
            get { return _downloadLinkAsk;  }
            set { _downloadLinkAsk = value; }
        }
        public virtual string DownloadLinkYandex
        {
            get { return _downloadLinkYandex;  }
            set { _downloadLinkYandex = value; }
        }
        public virtual string DownloadLinkProgram
        {
            get { return _downloadLinkProgram;  }
            set { _downloadLinkProgram = value; }
        }
        public virtual string StatisticsServer
        {
            get { return _statisticsServer;  }
            set { _statisticsServer = value; }
        }
        public virtual string StatisticsServerForGA
        {
            get { return _statisticsServerForGA;  }
            set { _statisticsServerForGA = value; }
        }
        /// <summary>
        /// The value defaults to false, so this offer stays off unless it is set.
        /// </summary>
        public virtual bool OfferInstallSelleTecZipArchiver
        {
            get { return _offerInstallSelleTecZipArchiver;  }
            set { _offerInstallSelleTecZipArchiver = value; }
        }
    }
}
