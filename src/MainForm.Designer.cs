using System.Windows.Forms;

namespace OnlineInstaller
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;

        Button _hideButton;
        Button _closeButton;
        public NotifyIcon _notifyIcon;

        Label _textVersion;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this._hideButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this._notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this._textVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _hideButton
            // 
            this._hideButton.BackColor = System.Drawing.Color.Transparent;
            this._hideButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this._hideButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._hideButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._hideButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._hideButton.Location = new System.Drawing.Point(542, 50);
            this._hideButton.Name = "_hideButton";
            this._hideButton.Size = new System.Drawing.Size(12, 11);
            this._hideButton.TabIndex = 0;
            this._hideButton.UseVisualStyleBackColor = false;
            // 
            // _closeButton
            // 
            this._closeButton.BackColor = System.Drawing.Color.Transparent;
            this._closeButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this._closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._closeButton.Location = new System.Drawing.Point(560, 50);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(12, 11);
            this._closeButton.TabIndex = 0;
            this._closeButton.UseVisualStyleBackColor = false;
            // 
            // _notifyIcon
            // 
            this._notifyIcon.Text = "HAMSTER Online Installer";
            this._notifyIcon.Visible = true;
            // 
            // _textVersion
            // 
            this._textVersion.BackColor = System.Drawing.Color.Transparent;
            this._textVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._textVersion.Location = new System.Drawing.Point(378, 388);
            this._textVersion.Name = "_textVersion";
            this._textVersion.Size = new System.Drawing.Size(215, 13);
            this._textVersion.TabIndex = 1;
            this._textVersion.Text = "_textVersion";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 402);
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._hideButton);
            this.Controls.Add(this._textVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(601, 402);
            this.MinimumSize = new System.Drawing.Size(601, 402);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
