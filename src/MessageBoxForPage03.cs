/*
 * Lays out a small fixed dialog with no control box and no taskbar entry, holding a centered
 * question and two bottom-anchored buttons; its constructor in the installer form file turns
 * clicks into dialog results.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OnlineInstaller
{
    public partial class MessageBoxForPage03 : Form
    {
        private System.ComponentModel.IContainer components;

        private Label _label;
        private Button _yesButton;
        private Button _installButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._label = new System.Windows.Forms.Label();
            this._yesButton = new System.Windows.Forms.Button();
            this._installButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this._label.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._label.Location = new System.Drawing.Point(12, 9);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(240, 45);
            this._label.TabIndex = 0;
            this._label.Text = "Sure?";
            this._label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this._yesButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._yesButton.Location = new System.Drawing.Point(54, 57);
            this._yesButton.Name = "_yesButton";
            this._yesButton.Size = new System.Drawing.Size(75, 23);
            this._yesButton.TabIndex = 1;
            this._yesButton.Text = "Yes";
            this._yesButton.UseVisualStyleBackColor = true;

            this._installButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._installButton.Location = new System.Drawing.Point(135, 57);
            this._installButton.Name = "_installButton";
            this._installButton.Size = new System.Drawing.Size(75, 23);
            this._installButton.TabIndex = 0;
            this._installButton.Text = "Install";
            this._installButton.UseVisualStyleBackColor = true;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 92);
            this.ControlBox = false;
            this.Controls.Add(this._installButton);
            this.Controls.Add(this._yesButton);
            this.Controls.Add(this._label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MessageBoxForPage03";
            this.ShowInTaskbar = false;
            this.Text = "Exit";
            this.ResumeLayout(false);

        }
    }
}
