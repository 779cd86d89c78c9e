/*
 * Drives the installer page where the user picks the install folder and the Start-menu shortcuts
 * folder, then installs or goes back. The constructor builds the controls, wires their events and
 * seeds the shortcuts dialog from the Programs folder plus the stored setting. Each Browse click
 * that ends with OK writes the chosen folder into both the read-only text box and
 * InstallSettings.Settings. ApplyTextAndImageResources later reloads texts, images and both text
 * boxes from StringVariables, ImagesResources and those settings.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace OnlineInstaller
{
    public partial class Page05 : UserControl
    {
        public Page05()
        {
            InitializeComponent();
            // Events are wired after InitializeComponent because the handlers attach to controls
            // it creates.
            InitializeEvents();
            BorderStyle           = BorderStyle.None;
            DoubleBuffered        = true;

            // RootFolder is set before SelectedPath, and it limits browsing to the Start-menu
            // Programs folder and its subfolders. The setting is relative to that folder, the
            // dialog wants a full path. Mono has no Programs folder on Linux (its dialog fails on
            // the empty root), so there it browses from its default root.
            string programs = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
            if (programs != "")
                _chooseShortcutsFolder.RootFolder   = Environment.SpecialFolder.Programs;
            // Path.Combine yields just the stored setting when programs is empty, so the dialog
            // still gets a starting path.
            _chooseShortcutsFolder.SelectedPath = Path.Combine(programs, InstallSettings.Settings.ShortcutsFolder);
        }

        private void InitializeEvents()
        {
            Load                        += OnPage05Load;
            
            // Hover swaps to the highlighted image; the resting image is first set by
            // ApplyTextAndImageResources and restored on MouseLeave.
            _nextButton.MouseEnter      += (s, e) => { _nextButton.BackgroundImage = ImagesResources.OverNext; };
            _nextButton.MouseLeave      += (s, e) => { _nextButton.BackgroundImage = ImagesResources.Next;    };
            // Install and Back hand navigation to the hosting MainForm instead of switching pages
            // here.
            _nextButton.Click           += (s, e) => { (ParentForm as MainForm).MoveToNextPage();             };

            _backLinkLabel.Click        += (s, e) => { (ParentForm as MainForm).MoveToPreviousPage();         };

            _browseSetupFolderButton.MouseEnter += (s, e) => { _browseSetupFolderButton.BackgroundImage = ImagesResources.OverBrowse; };
            _browseSetupFolderButton.MouseLeave += (s, e) => { _browseSetupFolderButton.BackgroundImage = ImagesResources.Browse;     };

            _browseShortcutsFolderButton.MouseEnter += (s, e) => { _browseShortcutsFolderButton.BackgroundImage = ImagesResources.OverBrowse; };
            _browseShortcutsFolderButton.MouseLeave += (s, e) => { _browseShortcutsFolderButton.BackgroundImage = ImagesResources.Browse;     };

            _browseSetupFolderButton.Click += (s, e) => 
            {
                if (_chooseSetupFolder.ShowDialog() == DialogResult.OK)
                {
                    // The chained assignment stores one path in both the setting and the text box,
                    // keeping them equal.
                    InstallSettings.Settings.SetupFolder = _setupFolderTextBox.Text = _chooseSetupFolder.SelectedPath;
                }
            };

            _browseShortcutsFolderButton.Click += (s, e) =>
            {
                if (_chooseShortcutsFolder.ShowDialog() == DialogResult.OK)
                {
                    string folder = _chooseShortcutsFolder.SelectedPath;
                    // Stored shortcut folders are relative to Programs, matching how the
                    // constructor combines them back.
                    string progs  = Environment.GetFolderPath(Environment.SpecialFolder.Programs);

                    // Example: with Programs at C:\P, choosing C:\P\App\Tools stores App\Tools; a
                    // folder outside C:\P keeps its full path, and every occurrence of the prefix
                    // is removed.
                    folder = folder.Replace(progs + @"\", "");

                    InstallSettings.Settings.ShortcutsFolder = _shortcutsFolderTextBox.Text = folder;
                }
            };
        }

        private void OnPage05Load(object sender, EventArgs e)
        {
            // Unsubscribing makes the button styling below run at most once even if Load were
            // raised again.
            Load -= OnPage05Load;

            MainForm.SetButtonProperties(_nextButton);
            MainForm.SetButtonProperties(_browseSetupFolderButton);
            MainForm.SetButtonProperties(_browseShortcutsFolderButton);
        }

        /// <summary>
        /// Replaces designer defaults with current resources; calling it again also re-reads both
        /// folders from InstallSettings.
        /// </summary>
        public void ApplyTextAndImageResources()
        {
            _chooseSetupFolder.Description     = StringVariables.ChooseSetupFolderDescription;
            _chooseShortcutsFolder.Description = StringVariables.ChooseShortcutsFolderDescription;
            _backLinkLabel.Text            = StringVariables.BackText;
            _nextButton.Text               = StringVariables.InstallText;

            _setupFolderLabel.Text         = StringVariables.SetupFolderLabelText;
            _browseCommentLabel.Text       = StringVariables.BrowseCommentLabelText;
            _shortcutsFolderLabel.Text     = StringVariables.ShortcutsFolderLabelText;
            _browseSetupFolderButton.Text  = StringVariables.BrowseText;
            _browseShortcutsFolderButton.Text = StringVariables.BrowseText;


            // These overwrite the designer sample paths, so the boxes show whatever the settings
            // hold.
            _setupFolderTextBox.Text      = InstallSettings.Settings.SetupFolder;
            _shortcutsFolderTextBox.Text  = InstallSettings.Settings.ShortcutsFolder;


            _nextButton.BackgroundImage                = ImagesResources.Next;
            // ImageLayout.None draws each image unscaled at the control's top-left corner.
            _nextButton.BackgroundImageLayout          = ImageLayout.None;
            _browseSetupFolderButton.BackgroundImage   = ImagesResources.Browse;
            _browseSetupFolderButton.BackgroundImageLayout = ImageLayout.None;

            _browseShortcutsFolderButton.BackgroundImage = ImagesResources.Browse;
            _browseShortcutsFolderButton.BackgroundImageLayout = ImageLayout.None;
            

            _border_4_1PictureBox.BackgroundImage      = ImagesResources.Border_4;
            _border_4_1PictureBox.BackgroundImageLayout = ImageLayout.None;
            _border_4_2PictureBox.BackgroundImage      = ImagesResources.Border_4;
            _border_4_2PictureBox.BackgroundImageLayout = ImageLayout.None;


        }
    }
}
