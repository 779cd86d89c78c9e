using System;
using System.Drawing;
using System.Windows.Forms;

namespace OnlineInstaller {
    
    
    /// <summary>
    /// Offer page: picks express or custom install and, in custom mode, the toolbar/search and
    /// home-page boxes. Every choice is written straight to InstallSettings.Settings.
    /// </summary>
    public class Page04 : System.Windows.Forms.UserControl {
        
        #region Class Variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel _backLinkLabel;
        private System.Windows.Forms.Button _customizationButton;
        private System.Windows.Forms.Label _expressInstallationLabel;
        private System.Windows.Forms.Button _expressInstallationButton;
        private System.Windows.Forms.Label _searchToolbarLabel;
        private System.Windows.Forms.Button _searchToolbarButton;
        private System.Windows.Forms.Button _homePageButton;
        private System.Windows.Forms.Label _homePageLabel;
        private System.Windows.Forms.Button _nextButton;
        private System.Windows.Forms.Label _customizationLabel;
        private System.Windows.Forms.Label _labelExpressText;
        private System.Windows.Forms.PictureBox _pictureBoxToolbar;
        private System.Windows.Forms.Label _label2ToolbarInfo;
        private System.Windows.Forms.Label _label1ToolbarInfo;
        private System.Windows.Forms.LinkLabel _termsAndConditionsLinkLabel;
        private System.Windows.Forms.Label _termsAndConditionsLabel1;
        private System.Windows.Forms.FlowLayoutPanel _flowLayoutPanel;
        #endregion
        
        #region Class Methods

        [System.Diagnostics.DebuggerNonUserCode()]
        public Page04() {
            InitializeComponent();
            // Must follow InitializeComponent, because it attaches handlers to the controls
            // created there.
            InitializeEvents();
            // Replaces the FixedSingle border set in InitializeComponent.
            this.BorderStyle = BorderStyle.None;
            this.DoubleBuffered = true;
        }

        void InitializeEvents() {
            this.DoubleBuffered = true;
            this.Load += OnPage04Load;
            this._termsAndConditionsLinkLabel.LinkClicked += delegate(System.Object s, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
                try {
                    // Any failure to open the link is swallowed, so the page stays as it is.
                    System.Diagnostics.Process.Start(InstallSettings.Settings.GetTermsAndConditionsUrl());
                } catch(Exception) {
                }
            };

            this._nextButton.MouseEnter += delegate(System.Object s, System.EventArgs e) {
                this._nextButton.BackgroundImage = ImagesResources.OverNext;
            };

            this._nextButton.MouseLeave += delegate(System.Object s, System.EventArgs e) {
                this._nextButton.BackgroundImage = ImagesResources.Next;
            };

            // Precondition: the page's parent form is a MainForm.
            this._nextButton.Click += delegate(System.Object s, System.EventArgs e) {
                (this.ParentForm as MainForm).MoveToNextPage();
            };

            this._backLinkLabel.Click += delegate(System.Object s, System.EventArgs e) {
                (this.ParentForm as MainForm).MoveToPreviousPage();
            };

            this._expressInstallationButton.Click += delegate(System.Object s, System.EventArgs e) {
                SetExpressInstall(true);
            };

            this._expressInstallationLabel.Click += delegate(System.Object s, System.EventArgs e) {
                SetExpressInstall(true);
            };

            this._customizationButton.Click += delegate(System.Object s, System.EventArgs e) {
                SetExpressInstall(false);
            };

            this._customizationLabel.Click += delegate(System.Object s, System.EventArgs e) {
                SetExpressInstall(false);
            };

            // Each label shares its button's handler, so clicking the text toggles the same box.
            this._homePageButton.Click += this.OnCheckButtonClick;
            this._searchToolbarButton.Click += this.OnCheckButtonClick;
            this._homePageLabel.Click += this.OnCheckButtonClick;
            this._searchToolbarLabel.Click += this.OnCheckButtonClick;
        }

   
        private void OnPage04Load(object sender, EventArgs e)
        {
            // Detached on first run, so the setup below happens only once.
            this.Load -= this.OnPage04Load;
            MainForm.SetButtonProperties(this._expressInstallationButton);
            MainForm.SetButtonProperties(this._customizationButton);
            MainForm.SetButtonProperties(this._searchToolbarButton);
            MainForm.SetButtonProperties(this._homePageButton);
            // Tags hold the checked state as a boxed bool. OnCheckButtonClick unboxes it, so each
            // button it handles needs a bool Tag before the first click.
            this._expressInstallationButton.Tag = true;
            // These two images are replaced by SetExpressInstall(true) below.
            this._expressInstallationButton.BackgroundImage = ImagesResources.NotChecked;
            this._customizationButton.Tag = true;
            this._customizationButton.BackgroundImage = ImagesResources.Checked;

            this._pictureBoxToolbar.BackgroundImage = MainForm.ToolbarImage();

            // Both boxes start checked, matching the true defaults in InstallSettings.
            this._homePageButton.Tag = true;
            this._searchToolbarButton.Tag = true;

            // The page always opens in express mode, which disables the custom boxes.
            this.SetExpressInstall(true);
            // For Yandex the toolbar description and picture are hidden.
            if (InstallSettings.Settings.IsInstallYandex){
                _label1ToolbarInfo.Visible = false;
                _label2ToolbarInfo.Visible = false;
                _pictureBoxToolbar.Visible = false;
            }
        }

        void OnCheckButtonClick(System.Object sender, EventArgs e) 
        {
            System.Windows.Forms.Button button = null;

            // A label sender is mapped to its button; a button sender is used as is.
            if (sender is Label) {
                if (sender == _homePageLabel){
                    button = _homePageButton;
                } else if (sender == _searchToolbarLabel) {
                    button = _searchToolbarButton;
                }
            } else {
                button = sender as Button;
            }
            button.Tag = !(bool)button.Tag;

            if (button == this._searchToolbarButton) {
                // One box drives both the toolbar and the default-search setting, so here they
                // always change together.
                InstallSettings.Settings.InstallSearchToolbar = (bool)button.Tag;
                InstallSettings.Settings.SetDefaultSearch = (bool)button.Tag;
            } else if (button == _homePageButton) {
                InstallSettings.Settings.SetHomePage = (bool)button.Tag;
            }
            // The images are chosen from InstallSettings, not from Tag, so the settings must be
            // written before this redraw.
            SetCheckedUnchecked();
        }

        void SetCheckedUnchecked() {
            // In express mode the boxes use disabled images, but checked or unchecked still
            // follows the stored settings.
            Image checkedImage = InstallSettings.Settings.ExpressInstall ? ImagesResources.DisabledChecked : ImagesResources.EnabledChecked;
            Image uncheckedImage = InstallSettings.Settings.ExpressInstall ? ImagesResources.DisabledUnchecked : ImagesResources.EnabledUnchecked;
            _searchToolbarButton.BackgroundImage = InstallSettings.Settings.InstallSearchToolbar ? checkedImage : uncheckedImage;
            _homePageButton.BackgroundImage = InstallSettings.Settings.SetHomePage ? checkedImage : uncheckedImage;
        }

        void SetExpressInstall(bool value) {
            // Stored first; every line below reads the mode back from InstallSettings.
            InstallSettings.Settings.ExpressInstall = value;
            this._expressInstallationLabel.ForeColor = InstallSettings.Settings.ExpressInstall ? SystemColors.ControlText : SystemColors.ControlDark;
            this._expressInstallationButton.BackgroundImage = InstallSettings.Settings.ExpressInstall ? ImagesResources.Checked : ImagesResources.NotChecked;


            // The custom boxes and their labels take clicks only outside express mode.
            _homePageButton.Enabled = _searchToolbarButton.Enabled = !InstallSettings.Settings.ExpressInstall;
            _homePageLabel.Enabled = _searchToolbarLabel.Enabled = !InstallSettings.Settings.ExpressInstall;
            
            _homePageLabel.ForeColor = _searchToolbarLabel.ForeColor = this._customizationLabel.ForeColor = InstallSettings.Settings.ExpressInstall ? SystemColors.ControlDark : SystemColors.ControlText;
            // Express goes straight to install, so the button reads Install; custom mode reads
            // Next.
            _nextButton.Text = InstallSettings.Settings.ExpressInstall ? StringVariables.InstallText : StringVariables.NextText;

            this._customizationButton.BackgroundImage = InstallSettings.Settings.ExpressInstall ? ImagesResources.NotChecked : ImagesResources.Checked;

            SetCheckedUnchecked();
        }

        /// <summary>
        /// All these texts depend on IsInstallYandex, so call this again after Country changes.
        /// </summary>
        public void SetToolbarLabels() {
            _label1ToolbarInfo.Text = InstallSettings.Settings.GetInstallToolbarInfo(1);
            _label2ToolbarInfo.Text = InstallSettings.Settings.GetInstallToolbarInfo(2);
            _labelExpressText.Text = InstallSettings.Settings.GetExpressInstallToolbarString();
            _searchToolbarLabel.Text = InstallSettings.Settings.GetInstallSearchToolbarString();
            _homePageLabel.Text = InstallSettings.Settings.GetSetHomePageString();
        }

        public void ApplyTextAndImageResources() 
        {
            _backLinkLabel.Text = StringVariables.BackText;
            this._nextButton.Text = StringVariables.NextText;
            this._customizationLabel.Text = StringVariables.CustomizationText;
            // The express label shows its text followed by the recommended text in parentheses.
            this._expressInstallationLabel.Text = StringVariables.ExpressInstallationText + " (" + StringVariables.RecommendedText + ")";
            SetToolbarLabels();
            this._termsAndConditionsLabel1.Text = StringVariables.TermsAndConditionsLabel1Text;
            this._termsAndConditionsLinkLabel.Text = StringVariables.TermsAndConditionsText;
        
            this._nextButton.BackgroundImage = ImagesResources.Next;
            this._nextButton.BackgroundImageLayout = ImageLayout.Stretch;
            // The check images are drawn unscaled from the top-left, replacing the Center layout
            // set in InitializeComponent.
            this._customizationButton.BackgroundImageLayout = ImageLayout.None;
            this._expressInstallationButton.BackgroundImageLayout = ImageLayout.None;
            this._homePageButton.BackgroundImageLayout = ImageLayout.None;
            this._searchToolbarButton.BackgroundImageLayout = ImageLayout.None;
        }

        #endregion


        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this._backLinkLabel = new System.Windows.Forms.LinkLabel();
            this._customizationButton = new System.Windows.Forms.Button();
            this._customizationLabel = new System.Windows.Forms.Label();
            this._expressInstallationLabel = new System.Windows.Forms.Label();
            this._expressInstallationButton = new System.Windows.Forms.Button();
            this._searchToolbarLabel = new System.Windows.Forms.Label();
            this._searchToolbarButton = new System.Windows.Forms.Button();
            this._homePageButton = new System.Windows.Forms.Button();
            this._homePageLabel = new System.Windows.Forms.Label();
            this._nextButton = new System.Windows.Forms.Button();
            this._labelExpressText = new System.Windows.Forms.Label();
            this._pictureBoxToolbar = new System.Windows.Forms.PictureBox();
            this._label2ToolbarInfo = new System.Windows.Forms.Label();
            this._label1ToolbarInfo = new System.Windows.Forms.Label();
            this._termsAndConditionsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._termsAndConditionsLabel1 = new System.Windows.Forms.Label();
            this._flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxToolbar)).BeginInit();
            this._flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _backLinkLabel
            // 
            this._backLinkLabel.AutoSize = true;
            this._backLinkLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._backLinkLabel.Location = new System.Drawing.Point(95, 356);
            this._backLinkLabel.Name = "_backLinkLabel";
            this._backLinkLabel.Size = new System.Drawing.Size(41, 17);
            this._backLinkLabel.TabIndex = 4;
            this._backLinkLabel.TabStop = true;
            this._backLinkLabel.Text = "Back";
            // 
            // _customizationButton
            // 
            this._customizationButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._customizationButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._customizationButton.Location = new System.Drawing.Point(31, 236);
            this._customizationButton.Name = "_customizationButton";
            this._customizationButton.Size = new System.Drawing.Size(17, 17);
            this._customizationButton.TabIndex = 8;
            this._customizationButton.UseVisualStyleBackColor = true;
            // 
            // _customizationLabel
            // 
            this._customizationLabel.AutoSize = true;
            this._customizationLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._customizationLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._customizationLabel.Location = new System.Drawing.Point(54, 235);
            this._customizationLabel.Name = "_customizationLabel";
            this._customizationLabel.Size = new System.Drawing.Size(109, 18);
            this._customizationLabel.TabIndex = 7;
            this._customizationLabel.Text = "Customization";
            // 
            // _expressInstallationLabel
            // 
            this._expressInstallationLabel.AutoSize = true;
            this._expressInstallationLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._expressInstallationLabel.ForeColor = System.Drawing.Color.Black;
            this._expressInstallationLabel.Location = new System.Drawing.Point(54, 198);
            this._expressInstallationLabel.Name = "_expressInstallationLabel";
            this._expressInstallationLabel.Size = new System.Drawing.Size(147, 18);
            this._expressInstallationLabel.TabIndex = 7;
            this._expressInstallationLabel.Text = "Express installation";
            // 
            // _expressInstallationButton
            // 
            this._expressInstallationButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._expressInstallationButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._expressInstallationButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._expressInstallationButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._expressInstallationButton.Location = new System.Drawing.Point(31, 198);
            this._expressInstallationButton.Name = "_expressInstallationButton";
            this._expressInstallationButton.Size = new System.Drawing.Size(17, 17);
            this._expressInstallationButton.TabIndex = 8;
            this._expressInstallationButton.UseVisualStyleBackColor = true;
            // 
            // _searchToolbarLabel
            // 
            this._searchToolbarLabel.AutoSize = true;
            this._searchToolbarLabel.Font = new System.Drawing.Font("Arial", 8.25F);
            this._searchToolbarLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._searchToolbarLabel.Location = new System.Drawing.Point(76, 263);
            this._searchToolbarLabel.Name = "_searchToolbarLabel";
            this._searchToolbarLabel.Size = new System.Drawing.Size(321, 14);
            this._searchToolbarLabel.TabIndex = 7;
            this._searchToolbarLabel.Text = "Include the Ask Toolbar and make Ask my default search provider";
            // 
            // _searchToolbarButton
            // 
            this._searchToolbarButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._searchToolbarButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._searchToolbarButton.Location = new System.Drawing.Point(57, 263);
            this._searchToolbarButton.Name = "_searchToolbarButton";
            this._searchToolbarButton.Size = new System.Drawing.Size(13, 13);
            this._searchToolbarButton.TabIndex = 8;
            this._searchToolbarButton.UseVisualStyleBackColor = true;
            // 
            // _homePageButton
            // 
            this._homePageButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._homePageButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._homePageButton.Location = new System.Drawing.Point(57, 285);
            this._homePageButton.Name = "_homePageButton";
            this._homePageButton.Size = new System.Drawing.Size(13, 13);
            this._homePageButton.TabIndex = 8;
            this._homePageButton.UseVisualStyleBackColor = true;
            // 
            // _homePageLabel
            // 
            this._homePageLabel.AutoSize = true;
            this._homePageLabel.Font = new System.Drawing.Font("Arial", 8.25F);
            this._homePageLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._homePageLabel.Location = new System.Drawing.Point(76, 284);
            this._homePageLabel.Name = "_homePageLabel";
            this._homePageLabel.Size = new System.Drawing.Size(155, 14);
            this._homePageLabel.TabIndex = 7;
            this._homePageLabel.Text = "Set Ask.com as my home page";
            // 
            // _nextButton
            // 
            this._nextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._nextButton.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._nextButton.ForeColor = System.Drawing.Color.White;
            this._nextButton.Location = new System.Drawing.Point(190, 343);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(220, 43);
            this._nextButton.TabIndex = 12;
            this._nextButton.Text = "Next";
            this._nextButton.UseVisualStyleBackColor = true;
            // 
            // _labelExpressText
            // 
            this._labelExpressText.AutoSize = true;
            this._labelExpressText.Font = new System.Drawing.Font("Arial", 8.25F);
            this._labelExpressText.ForeColor = System.Drawing.SystemColors.ControlDark;
            this._labelExpressText.Location = new System.Drawing.Point(54, 216);
            this._labelExpressText.Margin = new System.Windows.Forms.Padding(0);
            this._labelExpressText.Name = "_labelExpressText";
            this._labelExpressText.Size = new System.Drawing.Size(473, 14);
            this._labelExpressText.TabIndex = 14;
            this._labelExpressText.Text = "Include the Ask Toolbar, make Ask my default search provider and set Ask.com as " +
    "my home page";
            // 
            // _pictureBoxToolbar
            // 
            this._pictureBoxToolbar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._pictureBoxToolbar.Location = new System.Drawing.Point(31, 160);
            this._pictureBoxToolbar.Name = "_pictureBoxToolbar";
            this._pictureBoxToolbar.Size = new System.Drawing.Size(535, 27);
            this._pictureBoxToolbar.TabIndex = 15;
            this._pictureBoxToolbar.TabStop = false;
            // 
            // _label2ToolbarInfo
            // 
            this._label2ToolbarInfo.Font = new System.Drawing.Font("Arial", 8.25F);
            this._label2ToolbarInfo.ForeColor = System.Drawing.SystemColors.ControlDark;
            this._label2ToolbarInfo.Location = new System.Drawing.Point(31, 110);
            this._label2ToolbarInfo.Name = "_label2ToolbarInfo";
            this._label2ToolbarInfo.Size = new System.Drawing.Size(538, 47);
            this._label2ToolbarInfo.TabIndex = 16;
            this._label2ToolbarInfo.Text = "- Get quik access to top content like CNN, YouTube and Facebook directly in the " +
    "toolbar\r\n- Keep up to date on the latest news and weaather\r\n- Use convenient to" +
    "ols to enhance your browsing";
            // 
            // _label1ToolbarInfo
            // 
            this._label1ToolbarInfo.AutoSize = true;
            this._label1ToolbarInfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._label1ToolbarInfo.Location = new System.Drawing.Point(31, 95);
            this._label1ToolbarInfo.Name = "_label1ToolbarInfo";
            this._label1ToolbarInfo.Size = new System.Drawing.Size(370, 15);
            this._label1ToolbarInfo.TabIndex = 17;
            this._label1ToolbarInfo.Text = "Include the Ask Toolbar. The best of the Web is just a click away!";
            // 
            // _termsAndConditionsLinkLabel
            // 
            this._termsAndConditionsLinkLabel.AutoSize = true;
            this._termsAndConditionsLinkLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._termsAndConditionsLinkLabel.Location = new System.Drawing.Point(281, 0);
            this._termsAndConditionsLinkLabel.Margin = new System.Windows.Forms.Padding(0);
            this._termsAndConditionsLinkLabel.Name = "_termsAndConditionsLinkLabel";
            this._termsAndConditionsLinkLabel.Size = new System.Drawing.Size(147, 14);
            this._termsAndConditionsLinkLabel.TabIndex = 4;
            this._termsAndConditionsLinkLabel.TabStop = true;
            this._termsAndConditionsLinkLabel.Text = "End User License Agreement";
            // 
            // _termsAndConditionsLabel1
            // 
            this._termsAndConditionsLabel1.AutoSize = true;
            this._termsAndConditionsLabel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._termsAndConditionsLabel1.ForeColor = System.Drawing.SystemColors.ControlDark;
            this._termsAndConditionsLabel1.Location = new System.Drawing.Point(0, 0);
            this._termsAndConditionsLabel1.Margin = new System.Windows.Forms.Padding(0);
            this._termsAndConditionsLabel1.Name = "_termsAndConditionsLabel1";
            this._termsAndConditionsLabel1.Size = new System.Drawing.Size(281, 14);
            this._termsAndConditionsLabel1.TabIndex = 7;
            this._termsAndConditionsLabel1.Text = "By pressing install button you are hereby agreeing to our";
            // 
            // _flowLayoutPanel
            // 
            this._flowLayoutPanel.Controls.Add(this._termsAndConditionsLabel1);
            this._flowLayoutPanel.Controls.Add(this._termsAndConditionsLinkLabel);
            this._flowLayoutPanel.Location = new System.Drawing.Point(31, 323);
            this._flowLayoutPanel.Name = "_flowLayoutPanel";
            this._flowLayoutPanel.Size = new System.Drawing.Size(535, 14);
            this._flowLayoutPanel.TabIndex = 13;
            // 
            // Page04
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this._label1ToolbarInfo);
            this.Controls.Add(this._label2ToolbarInfo);
            this.Controls.Add(this._pictureBoxToolbar);
            this.Controls.Add(this._labelExpressText);
            this.Controls.Add(this._flowLayoutPanel);
            this.Controls.Add(this._nextButton);
            this.Controls.Add(this._searchToolbarLabel);
            this.Controls.Add(this._searchToolbarButton);
            this.Controls.Add(this._homePageLabel);
            this.Controls.Add(this._homePageButton);
            this.Controls.Add(this._expressInstallationButton);
            this.Controls.Add(this._expressInstallationLabel);
            this.Controls.Add(this._customizationButton);
            this.Controls.Add(this._customizationLabel);
            this.Controls.Add(this._backLinkLabel);
            this.MaximumSize = new System.Drawing.Size(601, 402);
            this.MinimumSize = new System.Drawing.Size(601, 402);
            this.Name = "Page04";
            this.Size = new System.Drawing.Size(599, 400);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxToolbar)).EndInit();
            this._flowLayoutPanel.ResumeLayout(false);
            this._flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
