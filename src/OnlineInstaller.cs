/*
 * Runs a borderless window shaped by its background image through seven pages, alongside a
 * settings holder that is shared through a static instance. MainForm scales itself to the
 * background image in the constructor, then on Load creates, scales and wires the pages.
 * MoveToNextPage and MoveToPreviousPage move between pages and skip some of them based on
 * InstallSettings flags. The 1-based _currentPage is the state that navigation, closing and the
 * timer logic all read. A background worker runs the toolbar check and, on success, calls
 * MoveToNextPage; closing the window usually hides it to the tray. Requests are marshalled onto
 * the UI thread and sent through WebBrowser controls that are never placed on a form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Xml.Serialization;
using System.IO;
using System.Threading;



namespace OnlineInstaller
{
    /// <summary>
    /// XmlSerializer calls the parameterless constructor and then the public setters, so data that
    /// contains an InstallGuid overwrites the freshly generated one.
    /// </summary>
    [Serializable]
    public class OnlineInstallerSettings
    {
        public OnlineInstallerSettings()
        {
            // Every construction creates a new random identifier, which the toolbar-check requests
            // embed through Settings.InstallGuid.
            _installGuid = Guid.NewGuid().ToString();
        }


        protected Product _product;
        protected Channel _channel;
        protected WebSite _webSite;
        protected Product _hamsterFreeZipArchiver;
        protected Requests _requests;
        protected ProgramInfo _programInfo;
        protected string _installGuid;


        public virtual Product Product
        {
            get { return _product; }
            set { _product = value; }
        } 

        public virtual Requests Requests
        {
            get { return _requests; }
            set { _requests = value; }
        }

        public virtual Channel Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        public virtual WebSite WebSite
        {
            get { return _webSite; }
            set { _webSite = value; }
        }

        public virtual Product HamsterFreeZipArchiver
        {
            get { return _hamsterFreeZipArchiver; }
            set { _hamsterFreeZipArchiver = value; }
        }

        public virtual ProgramInfo ProgramInfo
        {
            get { return _programInfo; }
            set { _programInfo = value; }
        }


        public virtual string InstallGuid
        {
            get { return _installGuid; }
            set { _installGuid = value; }
        }

        /// <summary>
        /// A single shared instance, read on the UI thread and on the worker thread; assigning a
        /// new instance replaces every setting, including InstallGuid.
        /// </summary>
        public static OnlineInstallerSettings Settings = new OnlineInstallerSettings();
    }


    #region Form
    public sealed partial class MainForm : Form
    {
        #region Fields

        Page01 _page01;
        Page02 _page02;
        Page03 _page03;
        Page04 _page04;
        Page05 _page05;
        Page06 _page06;
        Page07 _page07;

        /// <summary>
        /// Counts calls to MoveToErrorPageFromFirstPage; only the first two calls hide the title
        /// buttons.
        /// </summary>
        int _moveToErrorPageFromFirstPageCount;

        /// <summary>
        /// _isDrag stays true from MouseDown until MouseUp on a page, and _lastPosition holds the
        /// last handled cursor point in screen coordinates.
        /// </summary>
        bool _isDrag;
        Point _lastPosition;

        /// <summary>
        /// Static, so the browsers created by ExecuteSendRequest stay referenced after that method
        /// returns while they navigate.
        /// </summary>
        static readonly List<WebBrowser> _sendRequestWebBrowsers = new List<WebBrowser>();

        /// <summary>
        /// A one-shot timer armed from OnCloseButtonClick on page 5, with _timerWork true while it
        /// is pending; its callback runs on a thread-pool thread.
        /// </summary>
        readonly System.Threading.Timer _timer;
        bool _timerWork;
        /// <summary>
        /// Ratios of the background image size to the designer size, set once in the constructor
        /// and reused for the pages created later in Load.
        /// </summary>
        readonly float _xScale;
        readonly float _yScale;
        readonly float _fontScale;

        /// <summary>
        /// The most recently constructed form; SendRequest uses it to reach the UI thread and does
        /// nothing while it is null.
        /// </summary>
        static MainForm _workMainForm;

        /// <summary>
        /// Set by the navigation methods to the page being left and the page being shown.
        /// </summary>
        UserControl currentPage;
        UserControl nextPage;

        /// <summary>
        /// Filled in Load with Page01 to Page07 in order, so index i holds page i+1, while
        /// _currentPage is the 1-based number of the visible page.
        /// </summary>
        readonly List<UserControl> _pages = new List<UserControl>();
        int _currentPage = 1;

        /// <summary>
        /// Runs the toolbar check off the UI thread; RunWorkerCompleted is raised on the
        /// synchronization context captured when RunWorkerAsync is called.
        /// </summary>
        readonly BackgroundWorker _resourcesLoaderBw = new BackgroundWorker();

        #endregion

        #region Constructor

        public MainForm()
        {
            InitializeComponent();
            InitializeEvents();

            DoubleBuffered = true;
            TopLevel = true;
            TopMost = true;

            // A MainForm constructed later replaces this reference for SendRequest.
            _workMainForm = this;

            _timer = new System.Threading.Timer(OnTimerCallback);

            // The gray background colour is also the transparency key, so every pixel of exactly
            // that colour, in the form or in its background image, shows through and the window
            // takes the image's shape.
            int gray = 192;
            BackColor = Color.FromArgb(255, gray, gray, gray);
            TransparencyKey = BackColor;

            BackgroundImage = ImagesResources.Background;
            BackgroundImageLayout = ImageLayout.None;

            // Width equals the client width here because the border style is None. A 601 px form
            // with a 1202 px image gives _xScale 2; scale ratios of 2 and 1.5 give a _fontScale of
            // 1.75.
            _xScale = (float)BackgroundImage.Width / Width;
            _yScale = (float)BackgroundImage.Height / Height;
            _fontScale = (_xScale + _yScale) / 2f;

            // Resizes the form and the designer controls but not their fonts; the pages do not
            // exist yet, so Load scales them separately with ScaleControl.
            Scale(_xScale, _yScale);
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Callable from any thread. Invoke blocks the caller until ExecuteSendRequest has returned
        /// on the UI thread, so the worker in OnResourcesLoaderBwDoWork waits on each request.
        /// </summary>
        public static void SendRequest(string request)
        {
            if (_workMainForm == null || string.IsNullOrEmpty(request))
                return;

            _workMainForm.Invoke(Delegate.CreateDelegate(typeof (ParameterizedThreadStart), _workMainForm, "ExecuteSendRequest"), new object[] {request});
        }

        private void ExecuteSendRequest(object param)
        {
            if (param == null)
                return;

            string url = param.ToString();

            try
            {
                if (url.StartsWith("https://"))
                    url = url.Remove(0, 8);

                if (!url.StartsWith("http://"))
                    url = "http://" + url;


                // The browser is never added to a form. Navigate only starts the load, so the "Ok"
                // line means the request was issued, not that it finished.
                WebBrowser wb = new WebBrowser();
                wb.ScriptErrorsSuppressed = true;
                _sendRequestWebBrowsers.Add(wb);

                wb.Navigate(url);

                Console.WriteLine("Ok - " + url);
            }
            catch (Exception e)
            {
                // Failures go to the console and are swallowed, so callers of SendRequest never
                // see them.
                Console.WriteLine("Error - " + url + " - " + e.Message);
            }
        }

        #endregion
        
        #region Private
        
        void InitializeEvents()
        {
            // The Load handler removes itself, so page creation runs once.
            Load += OnMainFormLoad;

            _hideButton.Click += (s, e) => { WindowState = FormWindowState.Minimized; };
            _closeButton.Click += OnCloseButtonClick;
            // A click on the tray icon cancels a pending countdown before showing the window, so
            // the timer does not start the download afterwards.
            _notifyIcon.Click += (s, e) =>
            {
                if (_timerWork)
                {
                    _timerWork = false;
                    _timer.Change(Timeout.Infinite, Timeout.Infinite);
                }

                ShowForm();
            };

            FormClosing += OnMainFormClosing;
        }

        /// <summary>
        /// Uses _currentPage to choose between closing, the page-5 dialog, a delayed download start
        /// and hiding to the tray; declining the first confirmation falls through to these checks.
        /// </summary>
        void OnCloseButtonClick(object sender, EventArgs e)
        {
            // Answering Yes deletes the temporary files and closes at once, on any page; the
            // message text depends on the settings flag.
            if (MessageBox.Show(InstallSettings.Settings.IsInstallYandex ? "Уверены?" : "Sure?", StringVariables.ProductLabelText, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                InstallManager.Manager.DeleteTempFiles();
                CloseProgram();
                return;
            }

            // On page 7 the window closes even after the first question was declined.
            if (_currentPage == 7)
            {
                CloseProgram();
                return;
            }

            // On page 5 with the download finished, the dialog's Yes closes the window, while its
            // Install button moves to Page06, which starts the install.
            if (_currentPage == 5)
            {
                if (InstallManager.Manager.IsDownloadCompleted)
                {
                    MessageBoxForPage03 messageBoxForPage03 = new MessageBoxForPage03();
                    if (messageBoxForPage03.ShowDialog(this) == DialogResult.Yes)
                    {
                        CloseProgram();
                    }
                    else
                    {
                        MoveToNextPage();
                    }
                    return;
                }

                // If the download is not finished, the first close on page 5 arms a 60-second
                // countdown, after which OnTimerCallback starts InstallManager and shows the
                // window on DownloadCompleted.
                if (!_timerWork)
                {
                    _timerWork = true;
                    // An infinite period makes the timer fire once. _timerWork keeps repeated
                    // clicks from restarting the countdown.
                    _timer.Change(TimeSpan.FromSeconds(60), Timeout.InfiniteTimeSpan);
                }
            }

            // A second confirmation is offered only when closing is allowed or the flag is set;
            // declining it, or not being asked, hides the window to the tray.
            if (InstallManager.Manager.AllowClose || InstallSettings.Settings.IsInstallYandex)
            {
                string messageBoxMessage = InstallSettings.Settings.IsInstallYandex ? "Уверены?" : "Sure?";
                DialogResult dialogResult = MessageBox.Show(messageBoxMessage, StringVariables.ProductLabelText, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dialogResult == DialogResult.Yes)
                {
                    CloseProgram();
                    return;
                }
            }

            // Mono maps the window again when ShowInTaskbar recreates it, so it is set before
            // Hide.
            ShowInTaskbar = false;
            Hide();
            // The balloon's title and text come from ApplyTextAndImageResources.
            _notifyIcon.ShowBalloonTip(3000);
        }

        /// <summary>
        /// Removing the FormClosing handler first lets Close go through on pages other than 6;
        /// hiding the tray icon removes it at exit.
        /// </summary>
        public void CloseProgram()
        {
            FormClosing -= OnMainFormClosing;
            _notifyIcon.Visible = false;
            Close();
        }

        /// <summary>
        /// Runs on a thread-pool thread. Clearing _timerWork means a later tray click does not try
        /// to cancel a timer that has already fired. The completion handler is attached before
        /// Start is called.
        /// </summary>
        private void OnTimerCallback(object state)
        {
            _timerWork = false;

            _timer.Change(Timeout.Infinite, Timeout.Infinite);

            InstallManager.Manager.DownloadCompleted += OnInstallManagerDownloadCompleted;

            InstallManager.Manager.Start();
        }
 
        /// <summary>
        /// Can be raised off the UI thread, which is why ShowForm checks InvokeRequired.
        /// </summary>
        void OnInstallManagerDownloadCompleted(object sender, EventArgs e)
        {
            ShowForm();
        }

        /// <summary>
        /// Re-enters on the UI thread through Invoke when called from the timer or download thread.
        /// </summary>
        void ShowForm()
        {
            if (InvokeRequired)
            {
                Invoke(Delegate.CreateDelegate(typeof (ThreadStart), this, "ExecuteShowForm"));
                return;
            }

            ExecuteShowForm();
        }

        void ExecuteShowForm()
        {
            // ShowInTaskbar is false after the close button hid the window; setting it back
            // recreates the window, so the child order is repaired before showing.
            if (!ShowInTaskbar)
            {
                ShowInTaskbar = true;
                RestoreZOrder(this);
            }

            Show();
        }

        /// <summary>
        /// Mono stacks the child windows in reverse when ShowInTaskbar recreates the window.
        /// Bringing each to the front, from the last to the first, restores the designer's order.
        /// </summary>
        static void RestoreZOrder(Control parent)
        {
            Control[] children = new Control[parent.Controls.Count];
            parent.Controls.CopyTo(children, 0);
            for (int i = children.Length - 1; i >= 0; i--)
            {
                RestoreZOrder(children[i]);
                children[i].BringToFront();
            }
        }

        /// <summary>
        /// Closes started by the user, for example from the taskbar or with Alt+F4, are cancelled
        /// on every page except 6; other close reasons go through and hide the tray icon.
        /// </summary>
        void OnMainFormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && _currentPage != 6)
            {
                e.Cancel = true;
                return;
            }

            _notifyIcon.Visible = false;
        }

        void OnMainFormLoad(object sender, EventArgs e)
        {
            Load -= OnMainFormLoad;

            SetButtonProperties(_hideButton);
            SetButtonProperties(_closeButton);

            // The pages are created after the constructor's scaling, and their order in _pages is
            // what the navigation arithmetic indexes; only Page01 starts visible.
            _pages.Add(_page01 = new Page01());
            _pages.Add(_page02 = new Page02());
            _pages.Add(_page03 = new Page03());
            _pages.Add(_page04 = new Page04());
            _pages.Add(_page05 = new Page05());
            _pages.Add(_page06 = new Page06());
            _pages.Add(_page07 = new Page07());

            _page01.Visible = true;
            _page02.Visible = false;
            _page03.Visible = false;
            _page04.Visible = false;
            _page05.Visible = false;
            _page06.Visible = false;
            _page07.Visible = false;

            // Each page is scaled before it joins Controls because the constructor's Scale covered
            // only the controls that existed then.
            ScaleControl(_page01);
            ScaleControl(_page02);
            ScaleControl(_page03);
            ScaleControl(_page04);
            ScaleControl(_page05);
            ScaleControl(_page06);
            ScaleControl(_page07);

            Controls.Add(_page01);
            Controls.Add(_page02);
            Controls.Add(_page03);
            Controls.Add(_page04);
            Controls.Add(_page05);
            Controls.Add(_page06);
            Controls.Add(_page07);
                      
            // Must run after the pages exist, since it calls each page's
            // ApplyTextAndImageResources; the LanguageChanged handler repeats it on every language
            // change.
            ApplyTextAndImageResources();

            StringVariables.LanguageChanged += (ss, ee) => ApplyTextAndImageResources();

            // The drag handlers are attached to the pages, so the window can be dragged from any
            // page surface.
            EnableFormDrag(_page01);
            EnableFormDrag(_page02);
            EnableFormDrag(_page03);
            EnableFormDrag(_page04);
            EnableFormDrag(_page05);
            EnableFormDrag(_page06);
            EnableFormDrag(_page07);

            // When the form or a page loses focus, its ActiveControl is cleared so that no child
            // keeps the focus.
            Leave += OnLeave;
            _page01.Leave += OnLeave;
            _page02.Leave += OnLeave;
            _page03.Leave += OnLeave;
            _page04.Leave += OnLeave;
            _page05.Leave += OnLeave;
            _page06.Leave += OnLeave;
            _page07.Leave += OnLeave;
        }

        static void OnLeave(object sender, EventArgs e)
        {
            if (sender is UserControl)
            {
                UserControl page = sender as UserControl;
                if (page != null)
                    page.ActiveControl = null;
            }
            else if (sender is Form)
            {
                Form form = sender as Form;
                if (form != null)
                    form.ActiveControl = null;
            }
        }
        #endregion

        #region Change pages

        /// <summary>
        /// Two examples from page 2 with no archiver offer: if the toolbar is installed,
        /// _currentPage goes 2, 3, 5, nextPage is _pages[5] (Page06) and _currentPage ends at 6; if
        /// it is not installed, the result is Page04. With the offer, page 2 goes to Page03.
        /// </summary>
        public void MoveToNextPage()
        {
            if (_currentPage == 7)
                return;

            // _pages[_currentPage - 1] is the visible page. After the switch, _pages[_currentPage]
            // is the page following the adjusted number, and the post-increment makes that page
            // current.
            currentPage = _pages[_currentPage - 1];

            switch (_currentPage)
            {
                case 2:
                    if (InstallSettings.Settings.OfferInstallHamsterFreeZipArchiver == false)
                    {
                        _currentPage++;
                        if (InstallSettings.Settings.IsToolbarInstalled)
                            _currentPage += 2;
                    }
                    break;

                case 3:
                    if (InstallSettings.Settings.IsToolbarInstalled)
                        _currentPage += 2;
                    break;


                // Express install skips Page05 and goes straight to Page06; the download-completed
                // subscription is removed so a completion no longer shows the form.
                case 4:
                    if (InstallSettings.Settings.ExpressInstall)
                        _currentPage++;

                    InstallManager.Manager.DownloadCompleted -= OnInstallManagerDownloadCompleted;
                    break;
            }

            nextPage = _pages[_currentPage++];
            ChangePages(currentPage, nextPage);

            if (nextPage is Page04)
            {
                (nextPage as Page04).SetToolbarLabels();
            }

            // On reaching Page06, the page hooks InstallManager events first, and then the install
            // is allowed and started.
            if (nextPage is Page06)
            {
                (nextPage as Page06).InitializeInstallManagerEvents();
                (nextPage as Page06).UpdateWebBrowserContentPage();
                InstallManager.Manager.AllowInstall = true;
                InstallManager.Manager.Start();
            }

            // The last page hides both title buttons after ChangePages showed them, and brings the
            // window back if it was hidden in the tray.
            if (nextPage is Page07)
            {
                ButtonCloseVisible(false);
                ButtonHideVisible(false);
                (nextPage as Page07).UpdateWebBrowserContentPage();
                (nextPage as Page07).SetError(!string.IsNullOrEmpty(InstallSettings.Settings.ExceptionMessage));
                ShowForm();
            }
        }

        /// <summary>
        /// Steps back one page, except from page 4, which returns to Page03 when the archiver was
        /// offered and to Page02 otherwise, mirroring the forward skip; it does nothing on page 1.
        /// </summary>
        public void MoveToPreviousPage()
        {
            if (_currentPage == 1)
                return;

            currentPage = _pages[_currentPage - 1];

            switch (_currentPage)
            {
                case 4:
                    if (InstallSettings.Settings.OfferInstallHamsterFreeZipArchiver)
                        _currentPage--;
                    else
                        _currentPage -= 2;
                    break;

                default:
                    _currentPage--;
                    break;
            }

            nextPage = _pages[_currentPage - 1];
            ChangePages(currentPage, nextPage);

            // The first two checks test the page being left; leaving Page02 backwards can only
            // reach Page01, which the cast relies on. The last tests the page reached: Retry on
            // the error page goes back to Page06 and starts the install again.
            if (currentPage is Page02)
            {
                (nextPage as Page01).ApplyTextAndImageResources();
            }

            if (currentPage is Page04)
            {
                (currentPage as Page04).SetToolbarLabels();
            }

            if (nextPage is Page06)
            {
                (nextPage as Page06).UpdateWebBrowserContentPage();
                InstallManager.Manager.Start();
            }
        }

        /// <summary>
        /// Jumps from any page below 7 straight to the error page and marks it as reached from page
        /// 1.
        /// </summary>
        public void MoveToErrorPageFromFirstPage()
        {
            if (_currentPage < 7)
            {
                UserControl fromPage = _pages[_currentPage - 1];
                _currentPage = 7;
                UserControl toPage = _pages[_currentPage - 1];

                ChangePages(fromPage, toPage);

                _moveToErrorPageFromFirstPageCount++;

                // ChangePages has just shown the buttons, so the first and second calls hide them
                // again, while from the third call onward they stay visible.
                if (_moveToErrorPageFromFirstPageCount <= 2)
                {
                    _hideButton.Visible = false;
                    _closeButton.Visible = false;
                }

                if (toPage is Page07)
                {
                    (toPage as Page07).ErrorFromFirstPage = true;
                    (toPage as Page07).SetError(!string.IsNullOrEmpty(InstallSettings.Settings.ExceptionMessage));
                    ShowForm();
                }
            }
        }

        /// <summary>
        /// Returns from any later page to Page01 and calls its GetUserCountryByCaltafen again.
        /// </summary>
        public void MoveToFirstPageFromErrorPage()
        {
            if (_currentPage > 1)
            {
                UserControl fromPage = _pages[_currentPage - 1];
                _currentPage = 1;
                UserControl toPage = _pages[_currentPage - 1];

                ChangePages(fromPage, toPage);

                if (toPage is Page01)
                {
                    (toPage as Page01).GetUserCountryByCaltafen();
                }
            }
        }

        /// <summary>
        /// Each page change shows both title buttons and raises them above the pages, which were
        /// added to Controls after them; callers that need the buttons hidden hide them afterwards.
        /// </summary>
        void ChangePages(UserControl previousPage, UserControl currentPage)
        {
            previousPage.Visible = false;
            currentPage.Visible = true;
            _hideButton.Visible = true;
            _closeButton.Visible = true;
            _hideButton.BringToFront();
            _closeButton.BringToFront();
        }

        #endregion

        /// <summary>
        /// Capturing the mouse keeps move and up events coming to the page when a fast drag carries
        /// the cursor outside it.
        /// </summary>
        void OnMainFormMouseDown(object sender, MouseEventArgs e)
        {
            if (_isDrag == false)
            {
                _isDrag = true;
                _lastPosition = PointToScreen(e.Location);
                ((Control)sender).Capture = true;
            }
        }

        void OnMainFormMouseUp(object sender, MouseEventArgs e)
        {
            if (_isDrag)
            {
                _isDrag = false;
                ((Control)sender).Capture = false;
            }
        }

        void OnMainFormMouseMove(object sender, MouseEventArgs e)
        {
            if (_isDrag)
            {
                // e.Location is relative to the page but converted with the form's PointToScreen,
                // so the point is offset by the page's position; that offset cancels in the
                // difference. A cursor moving from (300,200) to (310,195) moves the window by
                // (10,-5).
                Point newPosition = PointToScreen(e.Location);
                int deltaX = newPosition.X - _lastPosition.X;
                int deltaY = newPosition.Y - _lastPosition.Y;
                if (deltaX != 0 || deltaY != 0)
                {
                    Location = new Point(Location.X + deltaX, Location.Y + deltaY);
                    _lastPosition = newPosition;
                }

            }
        }

        public void ButtonCloseVisible(bool isVisible)
        {
            _closeButton.Visible = isVisible;
        }

        public void ButtonHideVisible(bool isVisible)
        {
            _hideButton.Visible = isVisible;
        }

        /// <summary>
        /// Removes the border and the pressed and hover tints and takes the button out of the tab
        /// order, so only its background image shows.
        /// </summary>
        public static void SetButtonProperties(Button button)
        {
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.CheckedBackColor = Color.Transparent;
            button.FlatAppearance.MouseDownBackColor = Color.Transparent;
            button.FlatAppearance.MouseOverBackColor = Color.Transparent;
            button.TabStop = false;
        }

        void EnableFormDrag(UserControl page)
        {
            page.MouseDown += OnMainFormMouseDown;
            page.MouseMove += OnMainFormMouseMove;
            page.MouseUp += OnMainFormMouseUp;
        }

        /// <summary>
        /// Reads OnlineInstallerSettings.Settings.ProgramInfo, so ProgramInfo must be set before
        /// Load. Setting the tray icon Visible again here shows it again on each language change.
        /// </summary>
        void ApplyTextAndImageResources()
        {
            this.Icon = ImagesResources.Icon;
            Text = StringVariables.MainFormCaption;

            _notifyIcon.Icon = ImagesResources.Icon;
            _notifyIcon.Text = StringVariables.NotifyIconText;
            _notifyIcon.BalloonTipTitle = StringVariables.NotifyIconBalloonTipTitle;
            _notifyIcon.BalloonTipText = StringVariables.NotifyIconBalloonTipText;
            _notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
            _notifyIcon.Visible = true;


            #region
            _hideButton.BackColor = Color.White;
            _hideButton.BackgroundImage = ImagesResources.Hide;
            _hideButton.BackgroundImageLayout = ImageLayout.None;

            _closeButton.BackColor = Color.White;
            _closeButton.BackgroundImage = ImagesResources.Close;
            _closeButton.BackgroundImageLayout = ImageLayout.None;

            _textVersion.BackColor = Color.Transparent;
            _textVersion.TextAlign = ContentAlignment.MiddleRight;
            _textVersion.ForeColor = Color.FromArgb(255, 204, 100, 2);

            _textVersion.Text = OnlineInstallerSettings.Settings.ProgramInfo.Version;
            #endregion

            _page01.ApplyTextAndImageResources();
            _page02.ApplyTextAndImageResources();
            _page03.ApplyTextAndImageResources();
            _page04.ApplyTextAndImageResources();
            _page05.ApplyTextAndImageResources();
            _page06.ApplyTextAndImageResources();
            _page07.ApplyTextAndImageResources();
        }

        /// <summary>
        /// Scale resizes the page and its nested controls but not their fonts, so the fonts of
        /// direct children are multiplied here: with a _fontScale of 1.5, an 8.25 pt font becomes
        /// 12.375 pt. RichTextBox children of Page02 keep their font.
        /// </summary>
        void ScaleControl(UserControl control)
        {
            control.Scale(new SizeF(_xScale, _yScale));
            for (int i = 0; i < control.Controls.Count; i++)
            {
                Control subControl = control.Controls[i];
                if (!(control is Page02) || !(subControl is RichTextBox))
                    subControl.Font = new Font(subControl.Font.FontFamily, subControl.Font.Size * _fontScale, subControl.Font.Style);
            }
        }

        public static Image ToolbarImage()
        {
            return ImagesResources.toolbarask;
        }

        /// <summary>
        /// Called again after Retry when the check could not run; the handlers are added once.
        /// RunWorkerAsync throws InvalidOperationException while the worker is busy.
        /// </summary>
        public void LoadResources()
        {
            _resourcesLoaderBw.DoWork -= OnResourcesLoaderBwDoWork;
            _resourcesLoaderBw.RunWorkerCompleted -= OnResourcesLoaderBwRunWorkerCompleted;
            _resourcesLoaderBw.DoWork += OnResourcesLoaderBwDoWork;
            _resourcesLoaderBw.RunWorkerCompleted += OnResourcesLoaderBwRunWorkerCompleted;
            _resourcesLoaderBw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread, and any exception, including a failing Process.Start, reaches
        /// e.Error in the completed handler. The check program runs from the temp folder, and the
        /// worker waits for it with no timeout.
        /// </summary>
        static void OnResourcesLoaderBwDoWork(object sender, DoWorkEventArgs e)
        {
            ResourcesLoader.GetToolbarCheckFiles();

            using (var p = new Process())
            {
                p.StartInfo.FileName = InstallSettings.Settings.ToolbarCheckFilePath;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.WorkingDirectory = Path.GetTempPath();
                p.StartInfo.Arguments = "/tb=HET";

                p.Start();
                p.WaitForExit();

                // Exit code -1 marks the toolbar installed and sends the installed requests, and 0
                // marks it absent. Any other code marks it installed but sends the not-installed
                // requests.
                switch (p.ExitCode)
                {
                    case -1:
                        InstallSettings.Settings.IsToolbarInstalled = true;
                        SendRequest(StringVariables.RequestToolbarAskInstalledForGa);
                        SendRequest(string.Format(StringVariables.RequestToolbarAskInstalled, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));
                        break;

                    case 0:
                        InstallSettings.Settings.IsToolbarInstalled = false;
                        SendRequest(StringVariables.RequestToolbarAskNotInstalledForGa);
                        SendRequest(string.Format(StringVariables.RequestToolbarAskNotInstalled, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));
                        break;

                    default:
                        InstallSettings.Settings.IsToolbarInstalled = true;
                        SendRequest(StringVariables.RequestToolbarAskNotInstalledForGa);
                        SendRequest(string.Format(StringVariables.RequestToolbarAskNotInstalled, InstallSettings.Settings.Geo, OnlineInstallerSettings.Settings.InstallGuid));
                        break;
                }
            }
        }

        void OnResourcesLoaderBwRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A check that could not run shows the error page, whose Retry returns to page 1.
            if (e.Error != null)
            {
                InstallSettings.Settings.ExceptionMessage = e.Error.Message;
                MoveToErrorPageFromFirstPage();
                return;
            }

            // Set only on success, so a failed check leaves it false when Retry runs the check
            // again.
            InstallSettings.Settings.IsToolbarChecked = true;
                        
            MoveToNextPage();
        }   
             
        #endregion
    }
    #endregion

    #region Secondary controls
    public partial class MessageBoxForPage03 : Form
    {
        /// <summary>
        /// Centering on the parent relies on ShowDialog(this), as OnCloseButtonClick uses it.
        /// Setting DialogResult on a modal form closes it, so Yes returns Yes and Install returns
        /// No.
        /// </summary>
        public MessageBoxForPage03()
        {
            InitializeComponent();

            StartPosition = FormStartPosition.CenterParent;

            _yesButton.Click += (s, e) => { DialogResult = DialogResult.Yes; };
            _installButton.Click += (s, e) => { DialogResult = DialogResult.No; };
        }
    }
    #endregion
}
