/*
 * Final installer page, shown either after success or after an error. On Load it checks the launch
 * option and enters error mode when InstallSettings holds an exception message; SetError then
 * swaps images and texts and decides which controls show. With an error the large button acts as a
 * retry and returns to an earlier page. Otherwise it can start the program named by
 * GetRunProgramFileName, and then closes the application through the parent MainForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace OnlineInstaller
{
    public class Page07 : UserControl
    {
        #region Private fields

        /// <summary>
        /// State of the launch checkbox, drawn with the Checked or NotChecked image.
        /// </summary>
        private bool _launch;

        /// <summary>
        /// Error mode: it picks Retry or Exit texts and images and decides what the large button
        /// does.
        /// </summary>
        private bool _error;

        private bool _openLinksInBrowserBySystemDefaultBrowser = true;

        /// <summary>
        /// Set through ErrorFromFirstPage; it decides whether Retry returns to the first page or
        /// one page back, and is cleared once used.
        /// </summary>
        protected bool _errorFromFirstPage;

        private IContainer components;

        private Button _exitButton;

        private Button _launchButton;

        private Label _launchLabel;

        private PictureBox _border_5PictureBox;

        private WebBrowser _webBrowser;

        private Panel _webBrowserPanel;

        private Label _labelError;
        #endregion Private fields

        #region Public method's

        public Page07()
        {
            InitializeComponent();
            InitializeEvents();

            BorderStyle = BorderStyle.None;

            DoubleBuffered = true;

            _webBrowser.AllowWebBrowserDrop = false;
            _webBrowser.IsWebBrowserContextMenuEnabled = false;
            _webBrowser.ScriptErrorsSuppressed = true;
            _webBrowser.WebBrowserShortcutsEnabled = false;
        }

        /// <summary>
        /// Same handler swap as the progress page: the first load runs, and later navigations are
        /// cancelled, with http or https ones handed to the shell.
        /// </summary>
        public void UpdateWebBrowserContentPage()
        {
            try
            {
                if (_openLinksInBrowserBySystemDefaultBrowser)
                {
                    _webBrowser.Navigated += OnWebBrowserNavigated;
                    _webBrowser.Navigating -= OnWebBrowserNavigating;
                }
                _webBrowser.Url = new Uri(StringVariables.LastVideoContent);
            }
            catch
            {
            }
        }

        private void OnWebBrowserNavigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            _webBrowser.Navigated -= OnWebBrowserNavigated;
            _webBrowser.Navigating += OnWebBrowserNavigating;
        }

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

        public virtual bool ErrorFromFirstPage
        {
            get
            {
                return _errorFromFirstPage;
            }

            set
            {
                _errorFromFirstPage = value;
            }
        }

        #endregion Public method's

        #region InitializeEvents

        private void InitializeEvents()
        {
            Load += OnPage07Load;

            // Clicking either the box or its label toggles the same flag.
            _launchButton.Click += (s, e) => SetLaunch(!_launch);

            _launchLabel.Click += (s, e) => SetLaunch(!_launch);

            // Hover images read _error at the time of each mouse event, so they still match after
            // SetError changes mode.
            _exitButton.MouseEnter += (s, e) => _exitButton.BackgroundImage = _error ? ImagesResources.OverRetry : ImagesResources.OverExit;

            _exitButton.MouseLeave += (s, e) => _exitButton.BackgroundImage = _error ? ImagesResources.Retry : ImagesResources.Exit;

            _exitButton.Click += OnExitButtonClick;
        }

        /// <summary>
        /// Retry from the first page clears the stored message first, so the next Load doesn't
        /// re-enter error mode; otherwise it goes back one page. On the exit path, a failure to
        /// start the program is ignored and closing goes ahead.
        /// </summary>
        private void OnExitButtonClick(object sender, EventArgs e)
        {
            if (_error)
            {
                if (_errorFromFirstPage)
                {
                    _errorFromFirstPage = false;

                    InstallSettings.Settings.ExceptionMessage = "";

                    (ParentForm as MainForm).MoveToFirstPageFromErrorPage();
                }
                else
                {
                    (ParentForm as MainForm).MoveToPreviousPage();
                }
            }
            else
            {
                if (_launch)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(InstallSettings.Settings.GetRunProgramFileName());
                    }
                    catch
                    {
                    }
                }
                // The install is marked complete before the tray icon is hidden and the program
                // closes.
                InstallSettings.Settings.InstallComplete = true;
                (ParentForm as MainForm)._notifyIcon.Visible = false;
                (ParentForm as MainForm).CloseProgram();
            }
        }
        #endregion InitializeEvents

        #region Apply text and image resources

        /// <summary>
        /// Runs once: launch defaults to checked, and error mode follows whether ExceptionMessage
        /// is non-empty.
        /// </summary>
        private void OnPage07Load(object sender, EventArgs e)
        {
            Load -= OnPage07Load;

            SetLaunch(true);

            MainForm.SetButtonProperties(_launchButton);
            MainForm.SetButtonProperties(_exitButton);

            SetError(!string.IsNullOrEmpty(InstallSettings.Settings.ExceptionMessage));
        }

        private void SetLaunch(bool value)
        {
            _launch = value;
            _launchButton.BackgroundImage = _launch ? ImagesResources.Checked : ImagesResources.NotChecked;
        }

        /// <summary>
        /// In success mode the success text is set, but _labelError stays hidden. Error mode moves
        /// the browser panel inside the border at (30, 115), sized 544 by 191, and loads the
        /// product content.
        /// </summary>
        public void SetError(bool value)
        {
            _error = value;

            Image logoImage = ImagesResources.Ok;
            string labelText = StringVariables.SuccessfulCommentLabelText;

            if (_error)
            {
                logoImage = ImagesResources.Error;
                labelText = StringVariables.SomeErrorsText + "\r\n" + InstallSettings.Settings.ExceptionMessage;
                _webBrowserPanel.Size = new Size(544, 191);
                _webBrowserPanel.Location = new Point(30, 115);
                _webBrowser.Navigate(OnlineInstallerSettings.Settings.Product.ShowContent);
            }

            _exitButton.Text = _error ? StringVariables.RetryText : StringVariables.ExitText;

            // The launch controls hide in error mode and show after success.
            _launchButton.Visible = _launchLabel.Visible = !_error;

            _labelError.Visible = _error;
            _labelError.Text = labelText;
            _exitButton.BackgroundImage = _error ? ImagesResources.Retry : ImagesResources.Exit;
        }

        /// <summary>
        /// Reapplies texts and images, then calls SetError with the current mode so the button and
        /// label match it.
        /// </summary>
        public void ApplyTextAndImageResources()
        {
            _border_5PictureBox.BackgroundImage = ImagesResources.Border_5;
            _border_5PictureBox.BackgroundImageLayout = ImageLayout.None;

            _exitButton.Text = _error ? StringVariables.RetryText : StringVariables.ExitText;
            _launchLabel.Text = StringVariables.LaunchLabelText;

            _exitButton.BackgroundImageLayout = ImageLayout.None;
            _launchButton.BackgroundImageLayout = ImageLayout.None;

            SetError(_error);
        }

        #endregion Apply text and image resources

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
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._exitButton = new System.Windows.Forms.Button();
            this._launchButton = new System.Windows.Forms.Button();
            this._launchLabel = new System.Windows.Forms.Label();
            this._border_5PictureBox = new System.Windows.Forms.PictureBox();
            this._webBrowser = new System.Windows.Forms.WebBrowser();
            this._webBrowserPanel = new System.Windows.Forms.Panel();
            this._labelError = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._border_5PictureBox)).BeginInit();
            this._webBrowserPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _exitButton
            // 
            this._exitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._exitButton.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._exitButton.ForeColor = System.Drawing.Color.White;
            this._exitButton.Location = new System.Drawing.Point(365, 339);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(218, 41);
            this._exitButton.TabIndex = 2;
            this._exitButton.Text = "Exit";
            this._exitButton.UseVisualStyleBackColor = true;
            // 
            // _launchButton
            // 
            this._launchButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._launchButton.Location = new System.Drawing.Point(21, 355);
            this._launchButton.Name = "_launchButton";
            this._launchButton.Size = new System.Drawing.Size(17, 17);
            this._launchButton.TabIndex = 8;
            this._launchButton.UseVisualStyleBackColor = true;
            // 
            // _launchLabel
            // 
            this._launchLabel.AutoSize = true;
            this._launchLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._launchLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._launchLabel.Location = new System.Drawing.Point(44, 355);
            this._launchLabel.Name = "_launchLabel";
            this._launchLabel.Size = new System.Drawing.Size(242, 16);
            this._launchLabel.TabIndex = 7;
            this._launchLabel.Text = "Launch Free Video Converter";
            // 
            // _border_5PictureBox
            // 
            this._border_5PictureBox.Location = new System.Drawing.Point(20, 106);
            this._border_5PictureBox.Name = "_border_5PictureBox";
            this._border_5PictureBox.Size = new System.Drawing.Size(563, 207);
            this._border_5PictureBox.TabIndex = 11;
            this._border_5PictureBox.TabStop = false;
            // 
            // _webBrowser
            // 
            this._webBrowser.Dock = DockStyle.Fill;
            this._webBrowser.Location = new System.Drawing.Point(0, 0);
            this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this._webBrowser.Name = "_webBrowser";
            this._webBrowser.ScrollBarsEnabled = false;
            this._webBrowser.Size = new System.Drawing.Size(564, 300);
            this._webBrowser.TabIndex = 10;
            // 
            // _webBrowserPanel
            // 
            this._webBrowserPanel.BackColor = System.Drawing.Color.White;
            this._webBrowserPanel.Controls.Add(this._webBrowser);
            this._webBrowserPanel.Location = new System.Drawing.Point(20, 13);
            this._webBrowserPanel.Name = "_webBrowserPanel";
            this._webBrowserPanel.Size = new System.Drawing.Size(564, 300);
            this._webBrowserPanel.TabIndex = 12;
            // 
            // _labelError
            // 
            this._labelError.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._labelError.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._labelError.Location = new System.Drawing.Point(17, 339);
            this._labelError.Name = "_labelError";
            this._labelError.Size = new System.Drawing.Size(342, 55);
            this._labelError.TabIndex = 13;
            this._labelError.Text = "some error";
            this._labelError.Visible = false;
            // 
            // Page07
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this._launchButton);
            this.Controls.Add(this._launchLabel);
            this.Controls.Add(this._exitButton);
            this.Controls.Add(this._webBrowserPanel);
            this.Controls.Add(this._border_5PictureBox);
            this.Controls.Add(this._labelError);
            this.MaximumSize = new System.Drawing.Size(601, 402);
            this.MinimumSize = new System.Drawing.Size(601, 402);
            this.Name = "Page07";
            this.Size = new System.Drawing.Size(599, 400);
            ((System.ComponentModel.ISupportInitialize)(this._border_5PictureBox)).EndInit();
            this._webBrowserPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code
    }
}
