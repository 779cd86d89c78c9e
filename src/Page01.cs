/*
 * A first installer page: a fixed-size user control that shows the product, a flag-and-name
 * language picker and a Next button. When it first loads, it asks UserGeoLocator for the user's
 * country. An empty answer sends the installer to the error page. Otherwise it picks a language
 * from the current culture, builds the language menu and sends three start requests through
 * MainForm. The _accept flag gates the Next button: a click either moves to the next page or
 * starts LoadResources once, and ApplyTextAndImageResources later restores the page text, images
 * and the flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace OnlineInstaller
{
    public class Page01 : UserControl
    {
        #region Variables

        /// <summary>
        /// Keyed by two-letter code and kept in key order, so the menu follows the codes, not the
        /// display names: "sq" (Albanian) is added first but is listed after "sl".
        /// </summary>
        private SortedList<string, string> _languages = new SortedList<string, string>();
        private ContextMenuStrip _contextMenu = new ContextMenuStrip();
        /// <summary>
        /// Starts true so the first Next click is honoured. It is cleared only by SetAccept(false)
        /// in the click handler.
        /// </summary>
        private bool _accept = true;

        #endregion

        #region EventHandlers

        /// <summary>
        /// InitializeComponent must run first because InitializeEvents attaches handlers to the
        /// controls it creates. Setting BorderStyle afterwards overrides the designer's
        /// FixedSingle.
        /// </summary>
        public Page01()
        {
            InitializeComponent();
            InitializeEvents();

            DoubleBuffered = true;
            BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// After this runs, the Next button shows Next when accepting and NextGray otherwise, the
        /// same pair the MouseLeave handler uses.
        /// </summary>
        private void SetAccept(bool value)
        {
            _accept = value;
            _nextButton.BackgroundImage = _accept ? ImagesResources.Checked : ImagesResources.NotChecked;
            _nextButton.BackgroundImage = _accept ? ImagesResources.Next : ImagesResources.NextGray;
        }

        private void InitializeEvents()
        {
            Load += OnPage01Load;

            // Hovering highlights the button only while clicks are accepted. While resources load,
            // it stays grey.
            _nextButton.MouseEnter += (s, e) => _nextButton.BackgroundImage = _accept ? ImagesResources.OverNext : ImagesResources.NextGray;
            _nextButton.MouseLeave += (s, e) => _nextButton.BackgroundImage = _accept ? ImagesResources.Next : ImagesResources.NextGray;

            _nextButton.Click += (s, e) =>
            {
                // The page can be left at once when install-ask is off or the toolbar option is
                // checked. Otherwise the first click loads resources instead of moving on.
                if (!InstallSettings.Settings.IsInstallAsk || InstallSettings.Settings.IsToolbarChecked)
                    (ParentForm as MainForm).MoveToNextPage();
                else if (_accept)
                {
                    // Clearing _accept greys the button and makes further clicks do nothing, so
                    // LoadResources starts only once. ApplyTextAndImageResources sets _accept back
                    // to true.
                    SetAccept(false);
                    // The suffix marks the wait. ApplyTextAndImageResources replaces the whole
                    // text with NextText, which removes it.
                    _nextButton.Text += " ...";
                    (ParentForm as MainForm).LoadResources();
                }
            };

            _languageButton.Click += (s, e) => OpenSelectLanguageCMS();
            _languageLabel.Click += (s, e) => OpenSelectLanguageCMS();
            _languagePictureBox.Click += (s, e) => OpenSelectLanguageCMS();

            _contextMenu.ItemClicked += OnContextMenuItemClicked;

            // SortedList.Add throws on a duplicate key, so each code may appear once. This runs
            // once, from the constructor.
            _languages.Add("sq", "Albanian");
            _languages.Add("ar", "Arabic");
            _languages.Add("bs", "Bosanski");
            _languages.Add("ca", "Català");
            _languages.Add("cs", "Čeština");
            _languages.Add("da", "Dansk");
            _languages.Add("de", "Deutsch");
            _languages.Add("en", "English");
            _languages.Add("es", "Español");
            _languages.Add("et", "Estonian");
            _languages.Add("fr", "Français");
            _languages.Add("el", "Greek");
            _languages.Add("hr", "Hrvatski");
            _languages.Add("id", "Indonesia");
            _languages.Add("it", "Italiano");
            _languages.Add("lv", "Latviešu");
            _languages.Add("lt", "Lietuvių");
            _languages.Add("hu", "Magyar");
            _languages.Add("ms", "Malay");
            _languages.Add("nl", "Nederlands");
            _languages.Add("nb", "Norsk");
            _languages.Add("pl", "Polski");
            _languages.Add("pt", "Português");
            _languages.Add("ro", "Română");
            _languages.Add("sk", "Slovenčina");
            _languages.Add("sl", "Slovenski");
            _languages.Add("fi", "Suomi");
            _languages.Add("sv", "Svenska");
            _languages.Add("th", "Thai");
            _languages.Add("tr", "Türkçe");
            _languages.Add("vi", "Vietnam");
            _languages.Add("bg", "български");
            _languages.Add("mk", "Македонски");
            _languages.Add("ru", "Русский");
            _languages.Add("sr", "Српски");
            _languages.Add("he", "עברית");
            _languages.Add("ko", "한국어");
            _languages.Add("zh", "中文(简体)");
            _languages.Add("ja", "日本語");

            // Default used until GetUserCountryByCaltafen picks a language, so the label lookup in
            // ApplyTextAndImageResources finds a key before that.
            InstallSettings.Settings.Language = "en";
        }

        #endregion

        #region Methods

        public void GetUserCountryByCaltafen()
        {
            string countryInfo = UserGeoLocator.GetUserCountryByZugo();
            // An empty answer is treated as no internet access. The method returns before any
            // language choice or request. Otherwise the country is stored lower-cased.
            if (countryInfo == "") { InstallSettings.Settings.ExceptionMessage = StringVariables.NoInternetAccess; (ParentForm as MainForm).MoveToErrorPageFromFirstPage(); return; } else InstallSettings.Settings.Country = countryInfo.ToLowerInvariant();

            // Only the language part of the culture counts. For example, "de-AT" gives "de", which
            // is listed, while a code missing from _languages falls back to "en".
            var language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLower();
            InstallSettings.Settings.Language = _languages.ContainsKey(language) ? language : "en";

            // Must follow the language choice so the bold menu item, label and flag match it.
            CompleteLanguagesContextMenu();

            // These requests are sent only after a non-empty country answer, in this fixed order.
            MainForm.SendRequest(String.Format(StringVariables.RequestStartPages, InstallSettings.Settings.StartPages));
            MainForm.SendRequest(String.Format(StringVariables.RequestInstallerStartForGA,
                        InstallSettings.Settings.Geo,
                        OnlineInstallerSettings.Settings.Channel.CodeText,
                        OnlineInstallerSettings.Settings.WebSite.Link));
            MainForm.SendRequest(String.Format(StringVariables.RequestInstallerStart,
                        InstallSettings.Settings.Geo,
                        OnlineInstallerSettings.Settings.Channel.Code,
                        OnlineInstallerSettings.Settings.WebSite.Code,
                        OnlineInstallerSettings.Settings.InstallGuid));
        }

        private void OpenSelectLanguageCMS()
        {
            // The anchor point is the button's bottom-right corner. With BelowLeft the menu opens
            // downward and extends left, under the flag, label and button row.
            _contextMenu.Show(_languageButton, new Point(_languageButton.Size.Width, _languageButton.Size.Height), ToolStripDropDownDirection.BelowLeft);
        }

        #endregion

        #region EventHandlers

        private void OnContextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            _languageLabel.Text = e.ClickedItem.Text;
            // Tag holds the two-letter code stored by CompleteLanguagesContextMenu.
            InstallSettings.Settings.Language = e.ClickedItem.Tag.ToString();
            // The chosen language is shown in bold, as CompleteLanguagesContextMenu marks it.
            foreach (ToolStripItem item in _contextMenu.Items)
                item.Font = item == e.ClickedItem ? new Font(_contextMenu.Font, FontStyle.Bold) : _contextMenu.Font;
            // If the flag lookup throws, the exception is swallowed and the previous flag stays
            // shown.
            try
            {
                _languagePictureBox.BackgroundImage = (Image)FlagsImagesResources.ResourceManager.GetObject(InstallSettings.Settings.Language);
            }
            catch { };
        }

        private void OnPage01Load(object sender, EventArgs e)
        {
            // Unsubscribing makes the country lookup and start requests run only on the first
            // Load.
            Load -= OnPage01Load;

            MainForm.SetButtonProperties(_nextButton);
            MainForm.SetButtonProperties(_languageButton);

            GetUserCountryByCaltafen();
        }

        private void CompleteLanguagesContextMenu()
        {
            // The menu spans from the flag's left edge to the arrow button's right edge. With the
            // designer positions this is 376 - 204 + 17 = 189 pixels, and each item below is set 2
            // pixels narrower (187).
            _contextMenu.MinimumSize = new Size(_languageButton.Location.X - _languagePictureBox.Location.X + _languageButton.Width, 0);
            // Clearing first lets the menu be rebuilt without duplicate entries.
            _contextMenu.Items.Clear();
            var f = _languageLabel.Font;
            _contextMenu.Font = f;
            // Indexing Keys walks the codes in sorted order. Each item shows the native name and
            // carries the code in Tag for the click handler.
            for (int i = 0; i < _languages.Keys.Count; i++)
            {
                var item = new ToolStripMenuItem();
                item.Text = _languages[_languages.Keys[i]];
                item.Font = f;
                if (InstallSettings.Settings.Language == _languages.Keys[i]) item.Font = new Font(item.Font, FontStyle.Bold);
                item.Tag = _languages.Keys[i];
                item.AutoSize = false;
                item.Width = _contextMenu.MinimumSize.Width - 2;

                // A failed flag lookup is swallowed, and that item is left without an image.
                try
                {
                    item.Image = (Image)FlagsImagesResources.ResourceManager.GetObject(_languages.Keys[i]);
                }
                catch { };

                _contextMenu.Items.Add(item);
            }

            // Every value this class assigns to Language is a key of _languages, so this indexer
            // lookup finds it.
            _languageLabel.Text = _languages[InstallSettings.Settings.Language];
            _languagePictureBox.BackgroundImage = (Image)FlagsImagesResources.ResourceManager.GetObject(InstallSettings.Settings.Language);
        }

        /// <summary>
        /// Sets _accept directly rather than through SetAccept, then reassigns the Next image and
        /// text itself. Label and flag follow whatever language is current at the time of the call.
        /// </summary>
        public void ApplyTextAndImageResources()
        {
            _accept = true;
            _productIconPictureBox.Image = ImagesResources.ProductIcon;
            _productIconPictureBox.BackgroundImageLayout = ImageLayout.None;

            _nextButton.Text = StringVariables.NextText;
            _productLabel.Text = StringVariables.ProductLabelText;
            _productDescriptionLabel.Text = StringVariables.ProductDescriptionLabelText;
            _nextButton.BackgroundImage = ImagesResources.Next;
            _nextButton.BackgroundImageLayout = ImageLayout.None;

            _languageButton.BackgroundImage = ImagesResources.ArrowDown;
            _languageButton.BackgroundImageLayout = ImageLayout.Center;
            _languageButton.FlatAppearance.BorderSize = 0;
            _border1_1PictureBox.BackgroundImage = ImagesResources.Border_1_1;
            _border1_1PictureBox.BackgroundImageLayout = ImageLayout.None;
            _border1_2PictureBox.BackgroundImage = ImagesResources.Border_1_2;
            _border1_2PictureBox.BackgroundImageLayout = ImageLayout.None;
            _languageLabel.Text = _languages[InstallSettings.Settings.Language];
            _languagePictureBox.BackgroundImage = (Image)FlagsImagesResources.ResourceManager.GetObject(InstallSettings.Settings.Language);
            _languagePictureBox.BackgroundImageLayout = ImageLayout.Center;
        }

        #endregion

        #region Component Designer

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base control release its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. Most images are not set here but in ApplyTextAndImageResources.
        /// The page is pinned to 601 by 402 through equal minimum and maximum sizes.
        /// </summary>
        private void InitializeComponent()
        {
            this._nextButton = new System.Windows.Forms.Button();
            this._productLabel = new System.Windows.Forms.Label();
            this._productDescriptionLabel = new System.Windows.Forms.Label();
            this._languageLabel = new System.Windows.Forms.Label();
            this._languageButton = new System.Windows.Forms.Button();
            this._languagePictureBox = new System.Windows.Forms.PictureBox();
            this._productIconPictureBox = new System.Windows.Forms.PictureBox();
            this._border1_1PictureBox = new System.Windows.Forms.PictureBox();
            this._border1_2PictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._languagePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._productIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._border1_1PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._border1_2PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _nextButton
            // 
            this._nextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._nextButton.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._nextButton.ForeColor = System.Drawing.Color.White;
            this._nextButton.Location = new System.Drawing.Point(191, 344);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(218, 41);
            this._nextButton.TabIndex = 0;
            this._nextButton.Text = "Next";
            this._nextButton.UseVisualStyleBackColor = true;
            // 
            // _productLabel
            // 
            this._productLabel.AutoSize = true;
            this._productLabel.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._productLabel.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this._productLabel.Location = new System.Drawing.Point(176, 142);
            this._productLabel.Name = "_productLabel";
            this._productLabel.Size = new System.Drawing.Size(314, 24);
            this._productLabel.TabIndex = 3;
            this._productLabel.Text = "HAMSTER Free Video Converter";
            // 
            // _productDescriptionLabel
            // 
            this._productDescriptionLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._productDescriptionLabel.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this._productDescriptionLabel.Location = new System.Drawing.Point(178, 176);
            this._productDescriptionLabel.Name = "_productDescriptionLabel";
            this._productDescriptionLabel.Size = new System.Drawing.Size(342, 87);
            this._productDescriptionLabel.TabIndex = 3;
            this._productDescriptionLabel.Text = "Hamster Free Video Converter is very easy-to-use. It requires no special knowledg" +
    "e to convert video files. The Wizard will help you to do all the settings when y" +
    "ou are at a loss.";
            // 
            // _languageLabel
            // 
            this._languageLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._languageLabel.Location = new System.Drawing.Point(232, 301);
            this._languageLabel.Name = "_languageLabel";
            this._languageLabel.Size = new System.Drawing.Size(138, 18);
            this._languageLabel.TabIndex = 5;
            this._languageLabel.Text = "English";
            this._languageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _languageButton
            // 
            this._languageButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._languageButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._languageButton.Location = new System.Drawing.Point(376, 302);
            this._languageButton.Name = "_languageButton";
            this._languageButton.Size = new System.Drawing.Size(17, 17);
            this._languageButton.TabIndex = 9;
            this._languageButton.UseVisualStyleBackColor = true;
            // 
            // _languagePictureBox
            // 
            this._languagePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._languagePictureBox.Location = new System.Drawing.Point(204, 301);
            this._languagePictureBox.Name = "_languagePictureBox";
            this._languagePictureBox.Size = new System.Drawing.Size(22, 19);
            this._languagePictureBox.TabIndex = 4;
            this._languagePictureBox.TabStop = false;
            // 
            // _productIconPictureBox
            // 
            this._productIconPictureBox.Location = new System.Drawing.Point(96, 147);
            this._productIconPictureBox.Name = "_productIconPictureBox";
            this._productIconPictureBox.Size = new System.Drawing.Size(70, 70);
            this._productIconPictureBox.TabIndex = 2;
            this._productIconPictureBox.TabStop = false;
            // 
            // _border1_1PictureBox
            // 
            this._border1_1PictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._border1_1PictureBox.Location = new System.Drawing.Point(70, 121);
            this._border1_1PictureBox.Name = "_border1_1PictureBox";
            this._border1_1PictureBox.Size = new System.Drawing.Size(459, 153);
            this._border1_1PictureBox.TabIndex = 10;
            this._border1_1PictureBox.TabStop = false;
            // 
            // _border1_2PictureBox
            // 
            this._border1_2PictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this._border1_2PictureBox.Location = new System.Drawing.Point(197, 298);
            this._border1_2PictureBox.Name = "_border1_2PictureBox";
            this._border1_2PictureBox.Size = new System.Drawing.Size(204, 25);
            this._border1_2PictureBox.TabIndex = 11;
            this._border1_2PictureBox.TabStop = false;
            // 
            // Page01
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this._languageButton);
            this.Controls.Add(this._languageLabel);
            this.Controls.Add(this._languagePictureBox);
            this.Controls.Add(this._productDescriptionLabel);
            this.Controls.Add(this._productLabel);
            this.Controls.Add(this._productIconPictureBox);
            this.Controls.Add(this._nextButton);
            this.Controls.Add(this._border1_1PictureBox);
            this.Controls.Add(this._border1_2PictureBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(601, 402);
            this.MinimumSize = new System.Drawing.Size(601, 402);
            this.Name = "Page01";
            this.Size = new System.Drawing.Size(599, 400);
            ((System.ComponentModel.ISupportInitialize)(this._languagePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._productIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._border1_1PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._border1_2PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        /// <summary>
        /// Created in InitializeComponent. The fields the language code touches (button, label,
        /// flag box) must exist before InitializeEvents runs.
        /// </summary>
        private Button _nextButton;
        private PictureBox _productIconPictureBox;
        private Label _productLabel;
        private Label _productDescriptionLabel;
        private PictureBox _languagePictureBox;
        private Label _languageLabel;
        private Button _languageButton;
        private PictureBox _border1_1PictureBox;
        private PictureBox _border1_2PictureBox;

        #endregion
    }
}
