/*
 * Offers an additional archiver install: a check button and its label toggle
 * InstallSettings.Settings.InstallHamsterFreeZipArchiver directly, and the check image follows it.
 * The Load handler runs once, turns the option on and, when the toolbar-installed flag is set,
 * relabels Next with the install text. Next and Back ask the parent MainForm to change pages, and
 * the terms link opens the EULA page in the browser, ignoring failures.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace OnlineInstaller
{
	public partial class Page03 : UserControl
	{
		public Page03()
		{
			InitializeComponent();
			
			InitializeEvents();

			BorderStyle = BorderStyle.None;

			this.DoubleBuffered = true;
		}

		private void InitializeEvents()
		{
            this.DoubleBuffered = true;

            Load += OnPage03Load;

			_termsAndConditionsLinkLabel.LinkClicked += (s, e) =>
			{
				try
				{
					Process.Start("http://melrino.example/eula");
				}
				catch { }
			};

			_nextButton.MouseEnter += (s, e) =>
			{
				_nextButton.BackgroundImage = ImagesResources.OverNext;
			};

			_nextButton.MouseLeave += (s, e) =>
			{
				_nextButton.BackgroundImage = ImagesResources.Next;
			};

			_nextButton.Click += (s, e) =>
			{
                (ParentForm as MainForm).MoveToNextPage();
			};

			_backLinkLabel.Click += (s, e) =>
			{
				(ParentForm as MainForm).MoveToPreviousPage();
			};

			_archiverInstallationButton.Click += (s, e) =>
			{
				// The toggle reads the shared setting rather than a local field, so it flips
				// whatever the settings hold at that moment.
				SetArchiverInstall(!InstallSettings.Settings.InstallHamsterFreeZipArchiver);
			};

			_archiverInstallationLabel.Click += (s, e) =>
			{
				SetArchiverInstall(!InstallSettings.Settings.InstallHamsterFreeZipArchiver);
			};
		}

		void OnPage03Load(object sender, EventArgs e)
		{
            // The handler removes itself so this setup runs once.
            Load -= OnPage03Load;

			MainForm.SetButtonProperties(_archiverInstallationButton);

			_archiverInstallationButton.Tag = true;

			_archiverInstallationButton.BackgroundImage = ImagesResources.Checked;

			_pictureBoxArchiver.BackgroundImage = ImagesResources.ziparchiver;

			// The archiver install starts selected.
			SetArchiverInstall(true);

			if (InstallSettings.Settings.IsToolbarInstalled)
			{
				_nextButton.Text = StringVariables.InstallText;
			}
		}

		/// <summary>
		/// Stores the choice in the shared settings and shows the matching check image.
		/// </summary>
		private void SetArchiverInstall(bool value)
		{
			InstallSettings.Settings.InstallHamsterFreeZipArchiver = value;

			_archiverInstallationButton.BackgroundImage = value ? ImagesResources.Checked : ImagesResources.NotChecked;
		}

		/// <summary>
		/// Sets localized texts and images; the archiver label text comes from the settings object.
		/// </summary>
		public void ApplyTextAndImageResources()
		{
			_backLinkLabel.Text = StringVariables.BackText;
			_nextButton.Text = StringVariables.NextText;
			_archiverInstallationLabel.Text = InstallSettings.Settings.GetSetupSelleTecZipArchiverString();

			_nextButton.BackgroundImage = ImagesResources.Next;
			_nextButton.BackgroundImageLayout = ImageLayout.Stretch;
			_archiverInstallationButton.BackgroundImageLayout = ImageLayout.None;
		}
	}
}
