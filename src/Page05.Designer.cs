using System;
using System.Drawing;
using System.Windows.Forms;

namespace OnlineInstaller
{
    partial class Page05
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These are created as field initializers so they exist before the constructor sets the
        /// shortcuts dialog's RootFolder and SelectedPath.
        /// </summary>
        private FolderBrowserDialog _chooseSetupFolder    = new FolderBrowserDialog();
        private FolderBrowserDialog _chooseShortcutsFolder= new FolderBrowserDialog();


        private System.Windows.Forms.LinkLabel      _backLinkLabel;
        private System.Windows.Forms.Button         _nextButton;
        private System.Windows.Forms.Label _setupFolderLabel;
        private System.Windows.Forms.Label _browseCommentLabel;
        private System.Windows.Forms.Label _shortcutsFolderLabel;
        private System.Windows.Forms.Button _browseSetupFolderButton;
        private System.Windows.Forms.Button _browseShortcutsFolderButton;
        private System.Windows.Forms.TextBox _setupFolderTextBox;
        private System.Windows.Forms.TextBox _shortcutsFolderTextBox;
        private System.Windows.Forms.PictureBox _border_4_1PictureBox;
        private System.Windows.Forms.PictureBox _border_4_2PictureBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                _chooseSetupFolder.Dispose();
                _chooseShortcutsFolder.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls added first are drawn on top. Each folder text box is added before its border
        /// picture box so it stays visible over the frame image.
        /// </summary>
        private void InitializeComponent()
        {
            this._backLinkLabel = new System.Windows.Forms.LinkLabel();
            this._nextButton = new System.Windows.Forms.Button();
            this._setupFolderLabel = new System.Windows.Forms.Label();
            this._browseCommentLabel = new System.Windows.Forms.Label();
            this._shortcutsFolderLabel = new System.Windows.Forms.Label();
            this._browseSetupFolderButton = new System.Windows.Forms.Button();
            this._browseShortcutsFolderButton = new System.Windows.Forms.Button();
            this._setupFolderTextBox = new System.Windows.Forms.TextBox();
            this._shortcutsFolderTextBox = new System.Windows.Forms.TextBox();
            this._border_4_1PictureBox = new System.Windows.Forms.PictureBox();
            this._border_4_2PictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._border_4_1PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._border_4_2PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _backLinkLabel
            // 
            this._backLinkLabel.AutoSize = true;
            this._backLinkLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._backLinkLabel.Location = new System.Drawing.Point(95, 356);
            this._backLinkLabel.Name = "_backLinkLabel";
            this._backLinkLabel.Size = new System.Drawing.Size(41, 17);
            this._backLinkLabel.TabIndex = 6;
            this._backLinkLabel.TabStop = true;
            this._backLinkLabel.Text = "Back";
            // 
            // _nextButton
            // 
            this._nextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._nextButton.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._nextButton.ForeColor = System.Drawing.Color.White;
            this._nextButton.Location = new System.Drawing.Point(191, 344);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(218, 41);
            this._nextButton.TabIndex = 5;
            this._nextButton.Text = "Install";
            this._nextButton.UseVisualStyleBackColor = true;

            // 
            // _setupFolderLabel
            // 
            this._setupFolderLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._setupFolderLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._setupFolderLabel.Location = new System.Drawing.Point(94, 110);
            this._setupFolderLabel.Name = "_setupFolderLabel";
            this._setupFolderLabel.Size = new System.Drawing.Size(350, 44);
            this._setupFolderLabel.TabIndex = 8;
            this._setupFolderLabel.Text = "Setup will install Hamster Free Video Converter into\r\nthe following folder.";
            // 
            // _browseCommentLabel
            // 
            this._browseCommentLabel.AutoSize = true;
            this._browseCommentLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._browseCommentLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._browseCommentLabel.Location = new System.Drawing.Point(98, 159);
            this._browseCommentLabel.Name = "_browseCommentLabel";
            this._browseCommentLabel.Size = new System.Drawing.Size(330, 16);
            this._browseCommentLabel.TabIndex = 8;
            this._browseCommentLabel.Text = "If you would like to select a different folder, click Browse";
            // 
            // _shortcutsFolderLabel
            // 
            this._shortcutsFolderLabel.AutoSize = true;
            this._shortcutsFolderLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._shortcutsFolderLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._shortcutsFolderLabel.Location = new System.Drawing.Point(97, 250);
            this._shortcutsFolderLabel.Name = "_shortcutsFolderLabel";
            this._shortcutsFolderLabel.Size = new System.Drawing.Size(335, 16);
            this._shortcutsFolderLabel.TabIndex = 8;
            this._shortcutsFolderLabel.Text = "Where should Setup place the program\'s shortcuts?";
            // 
            // _browseSetupFolderButton
            // 
            this._browseSetupFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._browseSetupFolderButton.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._browseSetupFolderButton.ForeColor = System.Drawing.Color.White;
            this._browseSetupFolderButton.Location = new System.Drawing.Point(455, 184);
            this._browseSetupFolderButton.Name = "_browseSetupFolderButton";
            this._browseSetupFolderButton.Size = new System.Drawing.Size(98, 32);
            this._browseSetupFolderButton.TabIndex = 10;
            this._browseSetupFolderButton.Text = "Browse...";
            this._browseSetupFolderButton.UseVisualStyleBackColor = true;
            // 
            // _browseShortcutsFolderButton
            // 
            this._browseShortcutsFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._browseShortcutsFolderButton.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._browseShortcutsFolderButton.ForeColor = System.Drawing.Color.White;
            this._browseShortcutsFolderButton.Location = new System.Drawing.Point(455, 273);
            this._browseShortcutsFolderButton.Name = "_browseShortcutsFolderButton";
            this._browseShortcutsFolderButton.Size = new System.Drawing.Size(98, 32);
            this._browseShortcutsFolderButton.TabIndex = 10;
            this._browseShortcutsFolderButton.Text = "Browse...";
            this._browseShortcutsFolderButton.UseVisualStyleBackColor = true;
            // 
            // _setupFolderTextBox
            // 
            this._setupFolderTextBox.BackColor = System.Drawing.Color.White;
            this._setupFolderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._setupFolderTextBox.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._setupFolderTextBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._setupFolderTextBox.Location = new System.Drawing.Point(109, 191);
            this._setupFolderTextBox.Name = "_setupFolderTextBox";
            this._setupFolderTextBox.ReadOnly = true;
            this._setupFolderTextBox.Size = new System.Drawing.Size(325, 15);
            this._setupFolderTextBox.TabIndex = 11;
            this._setupFolderTextBox.Text = @"C:\Program Files\MelriNo\Free Video Converter";
            // 
            // _shortcutsFolderTextBox
            // 
            this._shortcutsFolderTextBox.BackColor = System.Drawing.Color.White;
            this._shortcutsFolderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._shortcutsFolderTextBox.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._shortcutsFolderTextBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._shortcutsFolderTextBox.Location = new System.Drawing.Point(109, 280);
            this._shortcutsFolderTextBox.Name = "_shortcutsFolderTextBox";
            this._shortcutsFolderTextBox.ReadOnly = true;
            this._shortcutsFolderTextBox.Size = new System.Drawing.Size(325, 15);
            this._shortcutsFolderTextBox.TabIndex = 11;
            this._shortcutsFolderTextBox.Text = @"MelriNo\Free Video Converter";
            // 
            // _border_4_1PictureBox
            // 
            this._border_4_1PictureBox.Location = new System.Drawing.Point(100, 183);
            this._border_4_1PictureBox.Name = "_border_4_1PictureBox";
            this._border_4_1PictureBox.Size = new System.Drawing.Size(344, 34);
            this._border_4_1PictureBox.TabIndex = 12;
            this._border_4_1PictureBox.TabStop = false;
            // 
            // _border_4_2PictureBox
            // 
            this._border_4_2PictureBox.Location = new System.Drawing.Point(100, 272);
            this._border_4_2PictureBox.Name = "_border_4_2PictureBox";
            this._border_4_2PictureBox.Size = new System.Drawing.Size(344, 34);
            this._border_4_2PictureBox.TabIndex = 13;
            this._border_4_2PictureBox.TabStop = false;
            // 
            // Page05
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(_shortcutsFolderTextBox);
            this.Controls.Add(_border_4_2PictureBox);
            this.Controls.Add(_setupFolderTextBox);
            this.Controls.Add(this._browseShortcutsFolderButton);
            this.Controls.Add(this._browseSetupFolderButton);
            this.Controls.Add(this._shortcutsFolderLabel);
            this.Controls.Add(this._browseCommentLabel);
            this.Controls.Add(this._setupFolderLabel);
            this.Controls.Add(this._backLinkLabel);
            this.Controls.Add(this._nextButton);
            this.Controls.Add(this._border_4_1PictureBox);
            this.MaximumSize = new System.Drawing.Size(601, 402);
            this.MinimumSize = new System.Drawing.Size(601, 402);
            this.Name = "Page05";
            this.Size = new System.Drawing.Size(599, 400);
            ((System.ComponentModel.ISupportInitialize)(this._border_4_1PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._border_4_2PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
