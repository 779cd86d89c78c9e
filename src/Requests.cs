using System;

namespace OnlineInstaller {
    /// <summary>
    /// The class holds one request string per installer event. All are null until set, and nothing
    /// is checked.
    /// </summary>
    [Serializable]
    public class Requests {
        /// <summary>
        /// Serializers that honour [Serializable] keep these fields by name. Renaming one, even
        /// changing the case of _installerEndforGA, breaks reading data written earlier.
        /// </summary>
        protected string _startPages;
        protected string _installerStart;
        protected string _installerStartForGA;
        protected string _installerEnd;
        protected string _installerEndforGA;
        /// <summary>
        /// The program, the toolbar and the archiver each get Download and Install requests, each
        /// as a Begin and End pair.
        /// </summary>
        protected string _programDownloadBegin;
        protected string _programDownloadEnd;
        protected string _programInstallBegin;
        protected string _programInstallEnd;
        /// <summary>
        /// Only some events have a ForGA twin: InstallerStart, InstallerEnd, ToolbarDownloadBegin,
        /// ToolbarInstallEnd, ZipArchiverDownloadBegin and ZipArchiverInstallEnd. ToolbarFalseForGA
        /// has no plain counterpart.
        /// </summary>
        protected string _toolbarFalseForGA;
        protected string _toolbarDownloadBegin;
        protected string _toolbarDownloadBeginForGA;
        protected string _toolbarDownloadEnd;
        protected string _toolbarInstallBegin;
        protected string _toolbarInstallEnd;
        protected string _toolbarInstallEndForGA;
        protected string _zipArchiverDownloadBegin;
        protected string _zipArchiverDownloadBeginForGA;
        protected string _zipArchiverDownloadEnd;
        protected string _zipArchiverInstallBegin;
        protected string _zipArchiverInstallEnd;
        protected string _zipArchiverInstallEndForGA;

        public virtual string StartPages
        {
            get { return _startPages;  }
            set { _startPages = value; }
        }
        public virtual string InstallerStart
        {
            get { return _installerStart;  }
            set { _installerStart = value; }
        }
        public virtual string InstallerStartForGA
        {
            get { return _installerStartForGA;  }
            set { _installerStartForGA = value; }
        }
        public virtual string InstallerEnd
        {
            get { return _installerEnd;  }
            set { _installerEnd = value; }
        }
        /// <summary>
        /// The lowercase "f" differs from the other ForGA names, so code that looks properties up
        /// by name must spell it this way.
        /// </summary>
        public virtual string InstallerEndforGA
        {
            get { return _installerEndforGA;  }
            set { _installerEndforGA = value; }
        }
        public virtual string ProgramDownloadBegin
        {
            get { return _programDownloadBegin;  }
            set { _programDownloadBegin = value; }
        }
        public virtual string ProgramDownloadEnd
        {
            get { return _programDownloadEnd;  }
            set { _programDownloadEnd = value; }
        }
        public virtual string ProgramInstallBegin
        {
            get { return _programInstallBegin;  }
            set { _programInstallBegin = value; }
        }
        public virtual string ProgramInstallEnd
        {
            get { return _programInstallEnd;  }
            set { _programInstallEnd = value; }
        }
        public virtual string ToolbarFalseForGA
        {
            get { return _toolbarFalseForGA;  }
            set { _toolbarFalseForGA = value; }
        }
        public virtual string ToolbarDownloadBegin
        {
            get { return _toolbarDownloadBegin;  }
            set { _toolbarDownloadBegin = value; }
        }
        public virtual string ToolbarDownloadBeginForGA
        {
            get { return _toolbarDownloadBeginForGA;  }
            set { _toolbarDownloadBeginForGA = value; }
        }
        public virtual string ToolbarDownloadEnd
        {
            get { return _toolbarDownloadEnd;  }
            set { _toolbarDownloadEnd = value; }
        }
        public virtual string ToolbarInstallBegin
        {
            get { return _toolbarInstallBegin;  }
            set { _toolbarInstallBegin = value; }
        }
        public virtual string ToolbarInstallEnd
        {
            get { return _toolbarInstallEnd;  }
            set { _toolbarInstallEnd = value; }
        }
        public virtual string ToolbarInstallEndForGA
        {
            get { return _toolbarInstallEndForGA;  }
            set { _toolbarInstallEndForGA = value; }
        }
        public virtual string ZipArchiverDownloadBegin
        {
            get { return _zipArchiverDownloadBegin;  }
            set { _zipArchiverDownloadBegin = value; }
        }
        public virtual string ZipArchiverDownloadBeginForGA
        {
            get { return _zipArchiverDownloadBeginForGA;  }
            set { _zipArchiverDownloadBeginForGA = value; }
        }
        public virtual string ZipArchiverDownloadEnd
        {
            get { return _zipArchiverDownloadEnd;  }
            set { _zipArchiverDownloadEnd = value; }
        }
        public virtual string ZipArchiverInstallBegin
        {
            get { return _zipArchiverInstallBegin;  }
            set { _zipArchiverInstallBegin = value; }
        }
        public virtual string ZipArchiverInstallEnd
        {
            get { return _zipArchiverInstallEnd;  }
            set { _zipArchiverInstallEnd = value; }
        }
        public virtual string ZipArchiverInstallEndForGA
        {
            get { return _zipArchiverInstallEndForGA;  }
            set { _zipArchiverInstallEndForGA = value; }
        }
    }
}
