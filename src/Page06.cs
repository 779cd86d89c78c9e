/*
 * Shows download and install progress: a status label, a two-image progress bar, a sliding
 * animation strip and an embedded browser panel. Progress arrives through InstallManager events,
 * which InitializeInstallManagerEvents attaches once. Handlers that may run off the UI thread
 * marshal through Invoke before they touch controls. UpdateDownloadAndInstallStateInfo turns the
 * stored status and percentage into label text and bar width. Once installing starts, a
 * thread-pool timer moves the strip back and forth until a failure or completion hands control to
 * the parent form's next page.
 */
using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace OnlineInstaller
{
    public class Page06 : UserControl
    {
        #region Private fields

        /// <summary>
        /// Bound to UpdateDownloadAndInstallStateInfo by method name in the constructor; renaming
        /// that method makes CreateDelegate throw at run time, not at compile time, and the same
        /// holds for every name-bound call below.
        /// </summary>
        private Delegate _updateStateInfoDelegate;

        /// <summary>
        /// Last percentage from a StatusChanged event; it keeps its value between events and sets
        /// the filled bar width as a share of 100.
        /// </summary>
        private int _progressPercentage;

        /// <summary>
        /// Guards InitializeInstallManagerEvents so that repeated calls don't attach the handlers a
        /// second time.
        /// </summary>
        private bool _initializedInstallManagerEvents;

        private string _statusMessage = "";

        /// <summary>
        /// These three fields hold the horizontal bounds and current left edge of the animation
        /// strip, in this control's coordinates; OnPage06Load sets them.
        /// </summary>
        private int _instAnimMinX;

        private int _instAnimMaxX;

        private int _instAnimCurrentX;

        /// <summary>
        /// Strip speed in pixels per second; its sign gives the direction and flips at each bound.
        /// </summary>
        private int _instAnimXSpeed = 70;

        /// <summary>
        /// Ticks on a thread-pool thread, so its callback must Invoke onto the UI thread.
        /// </summary>
        private System.Threading.Timer _timer;

        /// <summary>
        /// Time of the previous animation step, so movement follows elapsed time rather than the
        /// tick count.
        /// </summary>
        private DateTime _lastUpdateTime;

        /// <summary>
        /// When true, UpdateWebBrowserContentPage arranges for navigations after the first load to
        /// leave the embedded browser.
        /// </summary>
        private bool _openLinksInBrowserBySystemDefaultBrowser = true;

        private IContainer components;

        private WebBrowser _webBrowser;

        private Label _downloadingStateLabel;

        private PictureBox _border_5PictureBox;

        private PictureBox _progressBarFullPictureBox;

        private PictureBox _progressBarEmptyPictureBox;

        private PictureBox _installAnimationPictureBox;

        private Panel _webBrowserPanel;

        #endregion Private fields

        #region Public method's

        public Page06()
        {
            InitializeComponent();
            InitializeEvents();

            BorderStyle = BorderStyle.None;

            DoubleBuffered = true;

            // Created with no due time, so it does not fire until ExecuteStartInstallingAnimation
            // calls Change.
            _timer = new System.Threading.Timer(OnInstallingAnimationTimerCallback);

            _installAnimationPictureBox.Visible = false;

            _updateStateInfoDelegate = Delegate.CreateDelegate(typeof(ThreadStart), this, "UpdateDownloadAndInstallStateInfo");

            // The content is shown without drag-and-drop navigation, a context menu, script error
            // dialogs or browser shortcuts.
            _webBrowser.AllowWebBrowserDrop = false;
            _webBrowser.IsWebBrowserContextMenuEnabled = false;
            _webBrowser.ScriptErrorsSuppressed = true;
            _webBrowser.WebBrowserShortcutsEnabled = false;

            UpdateWebBrowserContentPage();
        }

        public void UpdateWebBrowserContentPage()
        {
            try
            {
                // Navigating is detached so the content page itself can load;
                // OnWebBrowserNavigated swaps the handlers once that first navigation completes.
                if (_openLinksInBrowserBySystemDefaultBrowser)
                {
                    _webBrowser.Navigated += OnWebBrowserNavigated;
                    _webBrowser.Navigating -= OnWebBrowserNavigating;
                }
                // A bad address lands in the empty catch, which leaves the panel empty and also
                // skips the status refresh that follows.
                _webBrowser.Url = new Uri(StringVariables.ShowContent);

                UpdateDownloadAndInstallStateInfo();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs once, after the first load: it removes itself and attaches OnWebBrowserNavigating,
        /// so every later navigation is intercepted.
        /// </summary>
        private void OnWebBrowserNavigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            _webBrowser.Navigated -= OnWebBrowserNavigated;
            _webBrowser.Navigating += OnWebBrowserNavigating;
        }

        /// <summary>
        /// Cancels each intercepted navigation so the embedded browser stays on its page, and hands
        /// the address to the shell instead; errors from Process.Start are swallowed.
        /// </summary>
        private void OnWebBrowserNavigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            string url = e.Url.OriginalString;
            e.Cancel = true;
            try
            {
                // Only web addresses go to the browser: the shell would run a file or another
                // protocol's handler that the content points at.
                if (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps)
                    Process.Start(url);
            }
            catch
            {
            }
        }

        private void InitializeEvents()
        {
            Load += OnPage06Load;
        }

        #endregion Public method's

        #region InstallManager event's

        /// <summary>
        /// Attaches this page to InstallManager.Manager at most once per instance. Failed and
        /// InstallCompleted both end in MoveToNext, so the parent form decides which page follows;
        /// Invoke moves that call onto the UI thread.
        /// </summary>
        public void InitializeInstallManagerEvents()
        {
            if (!_initializedInstallManagerEvents)
            {
                _initializedInstallManagerEvents = true;

                InstallManager.Manager.StatusChanged += OnInstallManagerStatusChanged;

                InstallManager.Manager.Failed += (s, e) => Invoke(Delegate.CreateDelegate(typeof(ThreadStart), this, "MoveToNext"));

                // StartInstallingAnimation does its own Invoke, so this lambda can run on any
                // thread.
                InstallManager.Manager.StartInstalling += (s, e) => StartInstallingAnimation();

                InstallManager.Manager.InstallCompleted += (s, e) =>
                                                           Invoke(
                                                               Delegate.CreateDelegate(typeof(ThreadStart), this, "MoveToNext"));
            }
        }

        /// <summary>
        /// Needs a parent form of type MainForm: with any other parent the cast yields null and the
        /// call throws.
        /// </summary>
        private void MoveToNext()
        {
            StopInstallingAnimation();

            (ParentForm as MainForm).MoveToNextPage();
        }

        #endregion InstallManager event's

        #region Apply text and image resources

        /// <summary>
        /// Runs once, after layout. With the designer sizes the strip slides between x 18 and 581 -
        /// 100 = 481.
        /// </summary>
        private void OnPage06Load(object sender, EventArgs e)
        {
            Load -= OnPage06Load;

            _instAnimMinX = _progressBarEmptyPictureBox.Left;
            _instAnimMaxX = _progressBarEmptyPictureBox.Right - _installAnimationPictureBox.Width;
            _instAnimCurrentX = _instAnimMinX;
        }

        /// <summary>
        /// Resets the filled bar to zero width and sets each picture box image; ImageLayout.None
        /// draws the images unscaled from the top-left.
        /// </summary>
        public void ApplyTextAndImageResources()
        {
            _border_5PictureBox.BackgroundImage = ImagesResources.Border_5;
            _border_5PictureBox.BackgroundImageLayout = ImageLayout.None;

            _progressBarFullPictureBox.Width = 0;

            _progressBarEmptyPictureBox.BackgroundImage = ImagesResources.ProgressBarEmpty;
            _progressBarEmptyPictureBox.BackgroundImageLayout = ImageLayout.None;

            _progressBarFullPictureBox.BackgroundImage = ImagesResources.ProgressBarFull;
            _progressBarFullPictureBox.BackgroundImageLayout = ImageLayout.None;

            _installAnimationPictureBox.BackgroundImage = ImagesResources.Slider;
            _installAnimationPictureBox.BackgroundImageLayout = ImageLayout.None;
        }

        #endregion Apply text and image resources

        #region Private method's

        /// <summary>
        /// Stores the event's values in fields before refreshing, so the refresh reads the same
        /// data whether it runs here or through Invoke.
        /// </summary>
        private void OnInstallManagerStatusChanged(object sender, StatusChangedEventArgs e)
        {
            _statusMessage = e.StatusMessage;
            _progressPercentage = e.ProgressPercentage;

            if (_downloadingStateLabel.InvokeRequired)
            {
                Invoke(Delegate.CreateDelegate(typeof(ThreadStart), this, "UpdateDownloadAndInstallStateInfo"));
            }
            else
            {
                UpdateDownloadAndInstallStateInfo();
            }
        }

        /// <summary>
        /// Builds an "n/m" component counter plus the status text. maxItems counts the main item
        /// and each enabled optional item. currentItem comes from ProcessingComponent, loses one
        /// for each optional item that is off, and is clamped to at least 1.
        /// </summary>
        private void UpdateDownloadAndInstallStateInfo()
        {
            if (InstallManager.Manager.Downloading)
            {
                // While downloading, currentItem follows ProcessingComponent only when the second
                // install flag is set; otherwise it starts at 1, and any decrements are clamped
                // back to 1.
                int currentItem = 1;

                int maxItems = 1;
                if (InstallSettings.Settings.InstallHamsterFreeZipArchiver)
                    maxItems++;

                if (InstallSettings.Settings.InstallOffer && InstallSettings.Settings.IsInstallYandex)
                    maxItems++;

                if (InstallSettings.Settings.IsInstallYandex)
                    currentItem = (int)InstallManager.Manager.ProcessingComponent;

                if (!InstallSettings.Settings.InstallHamsterFreeZipArchiver) currentItem--;

                if (!InstallSettings.Settings.InstallOffer) currentItem--;

                if (currentItem <= 0)
                    currentItem = 1;

                string currentPosition = currentItem + @"/" + maxItems;

                _downloadingStateLabel.Text = StringVariables.DownloadingText + string.Format(@" {0}... ({1}%) {2}", currentPosition, _progressPercentage, _statusMessage);
            }
            else
            {
                // Example: the first flag on and InstallOffer off give maxItems 2. If
                // ProcessingComponent converts to 3, currentItem is 3 - 0 - 1 = 2 and the label
                // reads "2/2".
                int currentItem = 1;

                int maxItems = 1;
                if (InstallSettings.Settings.InstallHamsterFreeZipArchiver)
                    maxItems++;

                if (InstallSettings.Settings.InstallOffer)
                    maxItems++;

                currentItem = (int)InstallManager.Manager.ProcessingComponent;

                if (!InstallSettings.Settings.InstallHamsterFreeZipArchiver) currentItem--;

                if (!InstallSettings.Settings.InstallOffer) currentItem--;

                if (currentItem <= 0)
                    currentItem = 1;

                string currentPosition = currentItem + @"/" + maxItems;

                // No percentage in this text; the bar keeps the width of the last reported
                // percentage.
                _downloadingStateLabel.Text = StringVariables.InstallingText + string.Format(@" {0}... {1}", currentPosition, _statusMessage);
            }

            // Shown once: the next update without a status change shows none.
            _statusMessage = "";

            // Integer math: 563 * 45 / 100 = 253 pixels. Dividing first would give 0 for any
            // percentage under 100.
            _progressBarFullPictureBox.Width = _progressBarEmptyPictureBox.Width * _progressPercentage / 100;
            // Pumps pending messages so the label and bar repaint before the caller continues.
            Application.DoEvents();
        }

        /// <summary>
        /// Start and stop both go through Invoke because InstallManager handlers call them, and
        /// these handlers may run on another thread.
        /// </summary>
        private void StartInstallingAnimation()
        {
            Invoke(Delegate.CreateDelegate(typeof(ThreadStart), this, "ExecuteStartInstallingAnimation"));
        }

        private void StopInstallingAnimation()
        {
            Invoke(Delegate.CreateDelegate(typeof(ThreadStart), this, "ExecuteStopInstallingAnimation"));
        }

        private void ExecuteStartInstallingAnimation()
        {
            _installAnimationPictureBox.Visible = true;
            _lastUpdateTime = DateTime.Now;
            // First tick after 30 ms, then one every 30 ms.
            _timer.Change(30, 30);
        }

        private void ExecuteStopInstallingAnimation()
        {
            _installAnimationPictureBox.Visible = false;
            // An infinite due time and period halt the timer without disposing it, so a later
            // start can reuse it.
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void OnInstallingAnimationTimerCallback(object state)
        {
            Invoke(Delegate.CreateDelegate(typeof(ThreadStart), this, "InstallingAnimationProcess"));
        }

        private void InstallingAnimationProcess()
        {
            DateTime currentTime = DateTime.Now;
            // Distance is the elapsed seconds times the speed, truncated: a 30 ms tick at 70 px/s
            // moves (int)2.1 = 2 pixels.
            int w = (int)((currentTime - _lastUpdateTime).TotalSeconds * _instAnimXSpeed);

            int newPosition = _instAnimCurrentX + w;

            _lastUpdateTime = currentTime;

            // Past either bound the strip is clamped to it and the direction reverses, so it
            // bounces between _instAnimMinX and _instAnimMaxX.
            if (newPosition > _instAnimMaxX)
            {
                newPosition = _instAnimMaxX;
                _instAnimXSpeed *= -1;
            }
            if (newPosition < _instAnimMinX)
            {
                newPosition = _instAnimMinX;
                _instAnimXSpeed *= -1;
            }

            _instAnimCurrentX = newPosition;
            // Only X changes; the strip keeps its designer Y.
            _installAnimationPictureBox.Location = new Point(_instAnimCurrentX, _installAnimationPictureBox.Location.Y);
            Application.DoEvents();
        }

        #endregion Private method's

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The thread-pool timer is not part of components, so it is disposed here on its own.
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._webBrowser = new System.Windows.Forms.WebBrowser();
            this._downloadingStateLabel = new System.Windows.Forms.Label();
            this._border_5PictureBox = new System.Windows.Forms.PictureBox();
            this._progressBarFullPictureBox = new System.Windows.Forms.PictureBox();
            this._progressBarEmptyPictureBox = new System.Windows.Forms.PictureBox();
            this._installAnimationPictureBox = new System.Windows.Forms.PictureBox();
            this._webBrowserPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._border_5PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._progressBarFullPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._progressBarEmptyPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._installAnimationPictureBox)).BeginInit();
            this._webBrowserPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _webBrowser
            // 
            this._webBrowser.Location = new System.Drawing.Point(0, 0);
            this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this._webBrowser.Name = "_webBrowser";
            this._webBrowser.ScrollBarsEnabled = false;
            this._webBrowser.Size = new System.Drawing.Size(544, 191);
            this._webBrowser.TabIndex = 5;
            // 
            // _downloadingStateLabel
            // 
            this._downloadingStateLabel.AutoSize = true;
            this._downloadingStateLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._downloadingStateLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._downloadingStateLabel.Location = new System.Drawing.Point(17, 326);
            this._downloadingStateLabel.Name = "_downloadingStateLabel";
            this._downloadingStateLabel.Size = new System.Drawing.Size(131, 16);
            this._downloadingStateLabel.TabIndex = 6;
            this._downloadingStateLabel.Text = "Downloading... (45%)";
            // 
            // _border_5PictureBox
            // 
            this._border_5PictureBox.Location = new System.Drawing.Point(20, 106);
            this._border_5PictureBox.Name = "_border_5PictureBox";
            this._border_5PictureBox.Size = new System.Drawing.Size(563, 207);
            this._border_5PictureBox.TabIndex = 7;
            this._border_5PictureBox.TabStop = false;
            // 
            // _progressBarFullPictureBox
            // 
            this._progressBarFullPictureBox.Location = new System.Drawing.Point(18, 354);
            this._progressBarFullPictureBox.Name = "_progressBarFullPictureBox";
            this._progressBarFullPictureBox.Size = new System.Drawing.Size(563, 34);
            this._progressBarFullPictureBox.TabIndex = 9;
            this._progressBarFullPictureBox.TabStop = false;
            // 
            // _progressBarEmptyPictureBox
            // 
            this._progressBarEmptyPictureBox.Location = new System.Drawing.Point(18, 354);
            this._progressBarEmptyPictureBox.Name = "_progressBarEmptyPictureBox";
            this._progressBarEmptyPictureBox.Size = new System.Drawing.Size(563, 34);
            this._progressBarEmptyPictureBox.TabIndex = 9;
            this._progressBarEmptyPictureBox.TabStop = false;
            // 
            // _installAnimationPictureBox
            // 
            this._installAnimationPictureBox.Location = new System.Drawing.Point(18, 355);
            this._installAnimationPictureBox.Name = "_installAnimationPictureBox";
            this._installAnimationPictureBox.Size = new System.Drawing.Size(100, 32);
            this._installAnimationPictureBox.TabIndex = 9;
            this._installAnimationPictureBox.TabStop = false;
            // 
            // _webBrowserPanel
            // 
            this._webBrowserPanel.BackColor = System.Drawing.Color.White;
            this._webBrowserPanel.Controls.Add(this._webBrowser);
            this._webBrowserPanel.Location = new System.Drawing.Point(30, 115);
            this._webBrowserPanel.Name = "_webBrowserPanel";
            this._webBrowserPanel.Size = new System.Drawing.Size(544, 191);
            this._webBrowserPanel.TabIndex = 10;
            // 
            // Page06
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this._webBrowserPanel);
            this.Controls.Add(this._downloadingStateLabel);
            this.Controls.Add(this._border_5PictureBox);
            this.Controls.Add(this._installAnimationPictureBox);
            this.Controls.Add(this._progressBarFullPictureBox);
            this.Controls.Add(this._progressBarEmptyPictureBox);
            this.MaximumSize = new System.Drawing.Size(601, 402);
            this.MinimumSize = new System.Drawing.Size(601, 402);
            this.Name = "Page06";
            this.Size = new System.Drawing.Size(599, 400);
            ((System.ComponentModel.ISupportInitialize)(this._border_5PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._progressBarFullPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._progressBarEmptyPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._installAnimationPictureBox)).EndInit();
            this._webBrowserPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Component Designer generated code
    }
}
