namespace OnlineInstaller
{
	partial class Page03
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this._backLinkLabel = new System.Windows.Forms.LinkLabel();
			this._archiverInstallationLabel = new System.Windows.Forms.Label();
			this._archiverInstallationButton = new System.Windows.Forms.Button();
			this._nextButton = new System.Windows.Forms.Button();
			this._pictureBoxArchiver = new System.Windows.Forms.PictureBox();
			this._flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._termsAndConditionsLabel1 = new System.Windows.Forms.Label();
			this._termsAndConditionsLinkLabel = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxArchiver)).BeginInit();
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
			// _archiverInstallationLabel
			// 
			this._archiverInstallationLabel.AutoSize = true;
			this._archiverInstallationLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._archiverInstallationLabel.ForeColor = System.Drawing.Color.Black;
			this._archiverInstallationLabel.Location = new System.Drawing.Point(133, 307);
			this._archiverInstallationLabel.Name = "_archiverInstallationLabel";
			this._archiverInstallationLabel.Size = new System.Drawing.Size(323, 18);
			this._archiverInstallationLabel.TabIndex = 7;
			this._archiverInstallationLabel.Text = "Additionally install SelleTec Zip Archiver";
			// 
			// _archiverInstallationButton
			// 
			this._archiverInstallationButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._archiverInstallationButton.Location = new System.Drawing.Point(110, 308);
			this._archiverInstallationButton.Name = "_archiverInstallationButton";
			this._archiverInstallationButton.Size = new System.Drawing.Size(17, 17);
			this._archiverInstallationButton.TabIndex = 6;
			this._archiverInstallationButton.UseVisualStyleBackColor = true;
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
			// _pictureBoxArchiver
			// 
			this._pictureBoxArchiver.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._pictureBoxArchiver.Location = new System.Drawing.Point(38, 98);
			this._pictureBoxArchiver.Name = "_pictureBoxArchiver";
			this._pictureBoxArchiver.Size = new System.Drawing.Size(523, 204);
			this._pictureBoxArchiver.TabIndex = 15;
			this._pictureBoxArchiver.TabStop = false;
			// 
			// _flowLayoutPanel
			// 
			this._flowLayoutPanel.Controls.Add(this._termsAndConditionsLabel1);
			this._flowLayoutPanel.Controls.Add(this._termsAndConditionsLinkLabel);
			this._flowLayoutPanel.Location = new System.Drawing.Point(190, 328);
			this._flowLayoutPanel.Name = "_flowLayoutPanel";
			this._flowLayoutPanel.Size = new System.Drawing.Size(361, 14);
			this._flowLayoutPanel.TabIndex = 16;
			// 
			// _termsAndConditionsLabel1
			// 
			this._termsAndConditionsLabel1.AutoSize = true;
			this._termsAndConditionsLabel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._termsAndConditionsLabel1.ForeColor = System.Drawing.SystemColors.ControlDark;
			this._termsAndConditionsLabel1.Location = new System.Drawing.Point(0, 0);
			this._termsAndConditionsLabel1.Margin = new System.Windows.Forms.Padding(0);
			this._termsAndConditionsLabel1.Name = "_termsAndConditionsLabel1";
			this._termsAndConditionsLabel1.Size = new System.Drawing.Size(179, 14);
			this._termsAndConditionsLabel1.TabIndex = 7;
			this._termsAndConditionsLabel1.Text = "Clicking \"next\", you are agree to the";
			// 
			// _termsAndConditionsLinkLabel
			// 
			this._termsAndConditionsLinkLabel.AutoSize = true;
			this._termsAndConditionsLinkLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._termsAndConditionsLinkLabel.Location = new System.Drawing.Point(179, 0);
			this._termsAndConditionsLinkLabel.Margin = new System.Windows.Forms.Padding(0);
			this._termsAndConditionsLinkLabel.Name = "_termsAndConditionsLinkLabel";
			this._termsAndConditionsLinkLabel.Size = new System.Drawing.Size(34, 14);
			this._termsAndConditionsLinkLabel.TabIndex = 4;
			this._termsAndConditionsLinkLabel.TabStop = true;
			this._termsAndConditionsLinkLabel.Text = "EULA";
			// 
			// Page03
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this._flowLayoutPanel);
			this.Controls.Add(this._pictureBoxArchiver);
			this.Controls.Add(this._nextButton);
			this.Controls.Add(this._archiverInstallationButton);
			this.Controls.Add(this._archiverInstallationLabel);
			this.Controls.Add(this._backLinkLabel);
			this.MaximumSize = new System.Drawing.Size(601, 402);
			this.MinimumSize = new System.Drawing.Size(601, 402);
			this.Name = "Page03";
			this.Size = new System.Drawing.Size(599, 400);
			((System.ComponentModel.ISupportInitialize)(this._pictureBoxArchiver)).EndInit();
			this._flowLayoutPanel.ResumeLayout(false);
			this._flowLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.LinkLabel _backLinkLabel;
		private System.Windows.Forms.Label _archiverInstallationLabel;
		private System.Windows.Forms.Button _archiverInstallationButton;
		private System.Windows.Forms.Button _nextButton;
		private System.Windows.Forms.PictureBox _pictureBoxArchiver;
		private System.Windows.Forms.FlowLayoutPanel _flowLayoutPanel;
		private System.Windows.Forms.Label _termsAndConditionsLabel1;
		private System.Windows.Forms.LinkLabel _termsAndConditionsLinkLabel;
	}
}
