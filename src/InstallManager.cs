using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace OnlineInstaller
{
    public class InstallManager
    {
        private static readonly InstallManager _manager = new InstallManager();
        public static InstallManager Manager
        {
            get { return _manager; }
        }
        public InstallManager()
        {
            _downloadProgramBw.DoWork += OnDownloadProgramBwDoWork;
            _downloadProgramBw.RunWorkerCompleted += OnDownloadProgramBwRunWorkerCompleted;

            _downloadHamsterFreeZipArchiverBw.DoWork += OnDownloadHamsterFreeZipArchiverBwDoWork;
            _downloadHamsterFreeZipArchiverBw.RunWorkerCompleted += OnDownloadHamsterFreeZipArchiverBwRunWorkerCompleted;

            _downloadToolbarBw.DoWork += OnDownloadToolbarBwDoWork;
            _downloadToolbarBw.RunWorkerCompleted += OnDownloadToolbarBwRunWorkerCompleted;

            _setAllowCloseTimer = new Timer((state) =>
                                                {
                                                    _allowClose = true;
                                                    _setAllowCloseTimer.Change(Timeout.Infinite, Timeout.Infinite);
                                                });
            _setAllowCloseTimer.Change(TimeSpan.FromMinutes(10), Timeout.InfiniteTimeSpan);
        }

        private Process _installHamsterFreeZipArchiverProcess;
        private Process _installToolbarProcess;
        private Process _uninstallProgramProcess;
        private Process _installProgramProcess;

        private readonly BackgroundWorker _downloadProgramBw = new BackgroundWorker();
        private readonly BackgroundWorker _downloadHamsterFreeZipArchiverBw = new BackgroundWorker();
        private readonly BackgroundWorker _downloadToolbarBw = new BackgroundWorker();

        private String _statusMessage = "";
        private int _progressPercentage;
        private bool _downloading = true;
        private DownloadAndInstallComponents _processingComponent;

        private bool _toolbarDownloaded;
        private bool _programDownloaded;
        private bool _hamsterFreeZipArchiverDownloaded;
        private String _currentDownloadProgramLink;
        private String _currentDownloadHamsterFreeZipArchiverLink;
        private String _currentDownloadToolbarLink;

        private long _downloadToolbarSize;
        private long _downloadProgramSize;

        private bool _allowInstall;
        private bool _isDownloadCompleted;
        private bool _allowClose;

        private readonly Timer _setAllowCloseTimer;

        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        protected virtual void RaiseStatusChangedEvent(String statusMessage, Int32 progressPercentage)
        {
            var handler = StatusChanged;
            if (handler != null)
                handler(this, new StatusChangedEventArgs(statusMessage, progressPercentage));
        }

        public event EventHandler DownloadCompleted;

        protected virtual void RaiseDownloadCompletedEvent()
        {
            var handler = DownloadCompleted;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler StartInstalling;

        protected virtual void RaiseStartInstallingEvent()
        {
            var handler = StartInstalling;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler InstallCompleted;

        protected virtual void RaiseInstallCompletedEvent()
        {
            var handler = InstallCompleted;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler Failed;

        protected virtual void RaiseFailedEvent()
        {
            var handler = Failed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public virtual bool IsDownloadCompleted
        {
            get { return _isDownloadCompleted; }
        }

        public virtual bool AllowInstall
        {
            get { return _allowInstall; }
            set { _allowInstall = value; }
        }

        public virtual bool Downloading
        {
            get { return _downloading; }
        }

        public virtual DownloadAndInstallComponents ProcessingComponent
        {
            get { return _processingComponent; }
            set { _processingComponent = value; }
        }

        public virtual bool AllowClose
        {
            get { return _allowClose; }
        }

        public virtual void SetStatus(String statusMessage, Int32 progressPercentage)
        {
            _statusMessage = statusMessage;
            _progressPercentage = progressPercentage;
            RaiseStatusChangedEvent(statusMessage, progressPercentage);
        }

        public void Start()
        {
            if (InstallSettings.Settings.IsInstallAsk && !InstallSettings.Settings.IsToolbarInstalled)
            {
                _toolbarDownloaded = true;
                ResourcesLoader.GetToolbarFile();
            }

            if (!_toolbarDownloaded && InstallSettings.Settings.InstallOffer)
            {
                _downloading = true;
                if (!_downloadToolbarBw.IsBusy)
                {
                    string link = StringVariables.GetDownloadToolbarLink();
                    if (String.IsNullOrEmpty(link))
                    {
                        InstallSettings.Settings.ExceptionMessage = "Unable to download the toolbar.";
                        RaiseFailedEvent();
                        return;
                    }
                    _currentDownloadToolbarLink = link;

                    _downloadToolbarBw.RunWorkerAsync();
                }
            }
            else if (!_hamsterFreeZipArchiverDownloaded && InstallSettings.Settings.InstallHamsterFreeZipArchiver)
            {
                if (!_downloadHamsterFreeZipArchiverBw.IsBusy)
                {
                    string link = StringVariables.GetDownloadSelleTecZipArchiverLink();
                    if (String.IsNullOrEmpty(link))
                    {
                        InstallSettings.Settings.ExceptionMessage = "Unable to download the Hamster Free Zip Archiver.";
                        RaiseFailedEvent();
                        return;
                    }
                    _currentDownloadHamsterFreeZipArchiverLink = link;

                    _downloadHamsterFreeZipArchiverBw.RunWorkerAsync();
                }
            }
            else if (!_programDownloaded)
            {
                if (!InstallSettings.Settings.InstallOffer && !InstallSettings.Settings.IsToolbarInstalled)
                {
                    MainForm.SendRequest(String.Format(StringVariables.RequestToolbarFalseForGA, InstallSettings.Settings.Geo));
                }

                if (!_downloadProgramBw.IsBusy)
                {
                    string link = StringVariables.GetDownloadProgramLink();
                    if (String.IsNullOrEmpty(link))
                    {
                        _allowClose = true;
                        InstallSettings.Settings.ExceptionMessage = "Unable to download the program.";
                        RaiseFailedEvent();
                        return;
                    }
                    _currentDownloadProgramLink = link;

                    _downloadProgramBw.RunWorkerAsync();
                }
            }
            else
            {
                _downloading = false;
                InstallToolbar();
            }
        }

        private void OnDownloadToolbarBwDoWork(object sender, DoWorkEventArgs e)
        {
            _processingComponent = DownloadAndInstallComponents.Toolbar;

            if (!_toolbarDownloaded)
            {
                InstallSettings.Settings.ToolbarProgramFilePath = _currentDownloadToolbarLink;
                var fileDownloader = new FileDownloader(InstallSettings.Settings.ToolbarProgramFilePath);
                fileDownloader.DownloadStatusMessage += (statusMessage) => SetStatus(statusMessage, _progressPercentage);
                fileDownloader.DownloadProgressChanged += (progressPercentage) => SetStatus(_statusMessage, progressPercentage);
                fileDownloader.DownloadException += (d, exceptionMessage) =>
                                                        {
                                                            InstallSettings.Settings.ExceptionMessage = exceptionMessage;
                                                            SetStatus(exceptionMessage, _progressPercentage);
                                                        };
                fileDownloader.DownloadFailed += (d) =>
                                                     {
                                                         InstallSettings.Settings.ExceptionMessage = "Download failed";
                                                         SetStatus("Download failed", _progressPercentage);
                                                     };
                fileDownloader.DownloadFileCompleted += (fileName) =>
                                                            {
                                                                InstallSettings.Settings.ExceptionMessage = "";
                                                                SetStatus(fileName + StringVariables.WasSuccessfullyDownloaded, 100);
                                                            };

                fileDownloader.Init();
                InstallSettings.Settings.ToolbarProgramFilePath = fileDownloader.ResultFileName;

                e.Result = fileDownloader;
                SetStatus("", 0);
                if (InstallSettings.Settings.InstallOffer)
                {
                    MainForm.SendRequest(String.Format(StringVariables.RequestToolbarDownloadBeginForGA, InstallSettings.Settings.Geo));
                    MainForm.SendRequest(String.Format(StringVariables.RequestToolbarDownloadBegin, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));
                }

                fileDownloader.StartDownload();
            }
        }

        private void OnDownloadToolbarBwRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var fileDownloader = e.Result as FileDownloader;

            // The downloader has retried already: the error page offers Retry.
            if (!fileDownloader.IsDownloadSucceeded)
            {
                RaiseFailedEvent();
                return;
            }

            OnDownloadToolbarFinished();
        }

        private void OnDownloadToolbarFinished()
        {
            _toolbarDownloaded = true;

            if (InstallSettings.Settings.InstallOffer)
            {
                MainForm.SendRequest(String.Format(StringVariables.RequestToolbarDownloadEnd, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));
            }

            Start();
        }

        private void OnDownloadHamsterFreeZipArchiverBwDoWork(object sender, DoWorkEventArgs e)
        {
            _processingComponent = DownloadAndInstallComponents.HamsterFreeZipArchiver;

            if (!_hamsterFreeZipArchiverDownloaded)
            {
                InstallSettings.Settings.ZipArchiverFilePath = _currentDownloadHamsterFreeZipArchiverLink;
                var fileDownloader = new FileDownloader(InstallSettings.Settings.ZipArchiverFilePath);
                fileDownloader.DownloadStatusMessage += (statusMessage) => SetStatus(statusMessage, _progressPercentage);
                fileDownloader.DownloadProgressChanged += (progressPercentage) => SetStatus(_statusMessage, progressPercentage);
                fileDownloader.DownloadException += (d, exceptionMessage) =>
                                                        {
                                                            InstallSettings.Settings.ExceptionMessage = exceptionMessage;
                                                            SetStatus(exceptionMessage, _progressPercentage);
                                                        };
                fileDownloader.DownloadFailed += (d) =>
                                                     {
                                                         InstallSettings.Settings.ExceptionMessage = "Download failed";
                                                         SetStatus("Download failed", _progressPercentage);
                                                     };
                fileDownloader.DownloadFileCompleted += (fileName) =>
                                                            {
                                                                InstallSettings.Settings.ExceptionMessage = "";
                                                                SetStatus(fileName + StringVariables.WasSuccessfullyDownloaded, 100);
                                                            };

                fileDownloader.Init(true);
                InstallSettings.Settings.ZipArchiverFilePath = fileDownloader.ResultFileName;

                MainForm.SendRequest(String.Format(StringVariables.RequestZipArchiverDownloadBeginForGA, InstallSettings.Settings.Geo));
                MainForm.SendRequest(String.Format(StringVariables.RequestZipArchiverDownloadBegin, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));

                e.Result = fileDownloader;
                SetStatus("", 0);
                fileDownloader.StartDownload();
            }
        }

        private void OnDownloadHamsterFreeZipArchiverBwRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var fileDownloader = e.Result as FileDownloader;

            // The downloader has retried already: the error page offers Retry.
            if (!fileDownloader.IsDownloadSucceeded)
            {
                RaiseFailedEvent();
                return;
            }

            OnDownloadHamsterFreeZipArchiverFinished();
        }

        private void OnDownloadHamsterFreeZipArchiverFinished()
        {
            _hamsterFreeZipArchiverDownloaded = true;

            MainForm.SendRequest(String.Format(StringVariables.RequestZipArchiverDownloadEnd, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));

            Start();
        }

        private void OnDownloadProgramBwDoWork(object sender, DoWorkEventArgs e)
        {
            _processingComponent = DownloadAndInstallComponents.Program;

            if (!_programDownloaded)
            {
                InstallSettings.Settings.ProgramFilePath = _currentDownloadProgramLink;
                var fileDownloader = new FileDownloader(InstallSettings.Settings.ProgramFilePath);
                fileDownloader.DownloadStatusMessage += (statusMessage) => SetStatus(statusMessage, _progressPercentage);
                fileDownloader.DownloadProgressChanged += (progressPercentage) => SetStatus(_statusMessage, progressPercentage);
                fileDownloader.DownloadException += (d, exceptionMessage) =>
                                                        {
                                                            InstallSettings.Settings.ExceptionMessage = exceptionMessage;
                                                            SetStatus(exceptionMessage, _progressPercentage);
                                                        };
                fileDownloader.DownloadFailed += (d) =>
                                                     {
                                                         InstallSettings.Settings.ExceptionMessage = "Download failed";
                                                         SetStatus("Download failed", _progressPercentage);
                                                     };
                fileDownloader.DownloadFileCompleted += (fileName) =>
                                                            {
                                                                InstallSettings.Settings.ExceptionMessage = "";
                                                                SetStatus(fileName + StringVariables.WasSuccessfullyDownloaded, 100);
                                                            };

                fileDownloader.Init(true);
                InstallSettings.Settings.ProgramFilePath = fileDownloader.ResultFileName;

                MainForm.SendRequest(String.Format(StringVariables.RequestProgramDownloadBegin, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));

                e.Result = fileDownloader;
                SetStatus("", 0);
                fileDownloader.StartDownload();
            }
        }

        private void OnDownloadProgramBwRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var fileDownloader = e.Result as FileDownloader;

            // The downloader has retried already: the error page offers Retry.
            if (!fileDownloader.IsDownloadSucceeded)
            {
                RaiseFailedEvent();
                return;
            }

            OnDownloadProgramFinished();
        }

        private void OnDownloadProgramFinished()
        {
            _programDownloaded = true;

            MainForm.SendRequest(String.Format(StringVariables.RequestProgramDownloadEnd, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));

            _downloadProgramSize = 0;
            if (InstallSettings.Settings.InstallOffer)
            {
                try
                {
                    var fi = new FileInfo(InstallSettings.Settings.ToolbarProgramFilePath);
                    _downloadToolbarSize += fi.Length;
                }
                catch { }
            }
            try
            {
                var fi = new FileInfo(InstallSettings.Settings.ProgramFilePath);
                _downloadProgramSize += fi.Length;
            }
            catch { }

            _downloadProgramSize = _downloadProgramSize / 1024;

            _isDownloadCompleted = true;
            RaiseDownloadCompletedEvent();
            Start();
        }

        private void InstallToolbar()
        {
            if (_allowInstall)
            {
                RaiseStartInstallingEvent();
                if (!InstallSettings.Settings.InstallOffer)
                {
                    InstallHamsterFreeZipArchiver();
                }
                else
                {
                    try
                    {
                        _processingComponent = DownloadAndInstallComponents.Toolbar;
                        SetStatus("", 0);

                        MainForm.SendRequest(String.Format(StringVariables.RequestToolbarInstallBegin, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));

                        var argsString = InstallSettings.Settings.GetInstallToolbarCommLineArgs();

                        _installToolbarProcess = new Process();
                        _installToolbarProcess.StartInfo.FileName = InstallSettings.Settings.ToolbarProgramFilePath;
                        _installToolbarProcess.StartInfo.Arguments = argsString;
                        _installToolbarProcess.StartInfo.WorkingDirectory = Path.GetTempPath();
                        _installToolbarProcess.StartInfo.CreateNoWindow = true;
                        _installToolbarProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        _installToolbarProcess.EnableRaisingEvents = true;
                        // Subscribed before Start, so an installer that exits at once is not missed.
                        _installToolbarProcess.Exited += (s, e) =>
                                                             {
                                                                 InstallSettings.Settings.IsToolbarInstalled = true;

                                                                 MainForm.SendRequest(String.Format(StringVariables.RequestToolbarInstallEndForGA, InstallSettings.Settings.Geo));
                                                                 MainForm.SendRequest(String.Format(StringVariables.RequestToolbarInstallEnd, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));

                                                                 if (InstallSettings.Settings.IsInstallAsk)
                                                                 {
                                                                     Start();
                                                                     return;
                                                                 }

                                                                 InstallHamsterFreeZipArchiver();
                                                             };
                        _installToolbarProcess.Start();
                    }
                    catch (Exception ex)
                    {
                        InstallSettings.Settings.ExceptionMessage = ex.Message;
                        RaiseFailedEvent();
                    }
                }
            }
        }

        private void InstallHamsterFreeZipArchiver()
        {
            if (!InstallSettings.Settings.InstallHamsterFreeZipArchiver)
            {
                InstallProgram();
            }
            else
            {
                try
                {
                    _processingComponent = DownloadAndInstallComponents.HamsterFreeZipArchiver;
                    SetStatus("", 0);

                    var argsString = InstallSettings.Settings.GetInstallHamsterFreeZipArchiverCommLineArgs();

                    _installHamsterFreeZipArchiverProcess = new Process();
                    _installHamsterFreeZipArchiverProcess.StartInfo.FileName = InstallSettings.Settings.ZipArchiverFilePath;
                    _installHamsterFreeZipArchiverProcess.StartInfo.Arguments = argsString;
                    _installHamsterFreeZipArchiverProcess.StartInfo.CreateNoWindow = true;
                    _installHamsterFreeZipArchiverProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    _installHamsterFreeZipArchiverProcess.EnableRaisingEvents = true;
                    // Subscribed before Start, so an installer that exits at once is not missed.
                    _installHamsterFreeZipArchiverProcess.Exited += (s, e) =>
                                                                        {
                                                                            MainForm.SendRequest(String.Format(StringVariables.RequestZipArchiverInstallEndForGA, InstallSettings.Settings.Geo));
                                                                            MainForm.SendRequest(String.Format(StringVariables.RequestZipArchiverInstallEnd, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));

                                                                            InstallProgram();
                                                                        };
                    _installHamsterFreeZipArchiverProcess.Start();

                    MainForm.SendRequest(String.Format(StringVariables.RequestZipArchiverInstallBegin, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));
                }
                catch (Exception ex)
                {
                    InstallSettings.Settings.ExceptionMessage = ex.Message;
                    RaiseFailedEvent();
                }
            }
        }

        private void InstallProgram()
        {
            try
            {
                _processingComponent = DownloadAndInstallComponents.Program;
                SetStatus("", 0);

                MainForm.SendRequest(String.Format(StringVariables.RequestProgramInstallBegin, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));

                string argsString = InstallSettings.Settings.GetInstallProgramCommLineArgs();

                _installProgramProcess = new Process();
                _installProgramProcess.StartInfo.FileName = InstallSettings.Settings.ProgramFilePath;
                _installProgramProcess.StartInfo.Arguments = argsString;
                _installProgramProcess.StartInfo.CreateNoWindow = true;
                _installProgramProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                _installProgramProcess.EnableRaisingEvents = true;
                // Subscribed before Start, so an installer that exits at once is not missed.
                _installProgramProcess.Exited += (s, e) => OnInstallCompleted();
                _installProgramProcess.Start();
            }
            catch (Exception ex)
            {
                InstallSettings.Settings.ExceptionMessage = ex.Message;
                RaiseFailedEvent();
            }
        }

        private ProcessStartInfo DeleteProgramStartInfo() {
            var psi = new ProcessStartInfo();

            var rk = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Microsoft").OpenSubKey("Windows").OpenSubKey("CurrentVersion").OpenSubKey("Uninstall").OpenSubKey("Hamster Free Video Converter_is1");
            if (rk == null) return new ProcessStartInfo();

            psi.FileName = rk.GetValue("UninstallString").ToString();
            psi.Arguments = "/SILENT";
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.CreateNoWindow = true;
            return psi;
        }

        private void OnInstallCompleted()
        {
            MainForm.SendRequest(String.Format(StringVariables.RequestProgramInstallEnd, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));
            MainForm.SendRequest(String.Format(StringVariables.RequestInstallerEndForGA, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.Channel.CodeText, OnlineInstallerSettings.Settings.WebSite.Link));
            MainForm.SendRequest(String.Format(StringVariables.RequestInstallerEnd, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.Channel.Code, OnlineInstallerSettings.Settings.WebSite.Code, OnlineInstallerSettings.Settings.InstallGuid));

            DeleteTempFiles();

            InstallSettings.Settings.ExceptionMessage = "";

            try
            {
                var url = string.Format("{0}/{1}/wp/?ch={2}&site={3}",
                    OnlineInstallerSettings.Settings.Product.ProductPage,
                    InstallSettings.Settings.Language,
                    OnlineInstallerSettings.Settings.Channel.Code,
                    OnlineInstallerSettings.Settings.WebSite.Link);
                Process.Start(url);
            }
            catch { }

            RaiseInstallCompletedEvent();
        }

        public void DeleteTempFiles()
        {
            try
            {
                File.Delete(InstallSettings.Settings.ToolbarCheckDllFilePath);
            }
            catch (Exception)
            {
            }
            try
            {
                File.Delete(InstallSettings.Settings.ToolbarCheckFilePath);
            }
            catch (Exception)
            {
            }

            try
            {
                File.Delete(InstallSettings.Settings.ToolbarProgramFilePath);
            }
            catch (Exception)
            {
            }

            try
            {
                File.Delete(InstallSettings.Settings.ProgramFilePath);
            }
            catch (Exception)
            {
            }

            try
            {
                File.Delete(InstallSettings.Settings.ZipArchiverFilePath);
            }
            catch (Exception)
            {
            }
        }
    }
}
