namespace OnlineInstaller
{
	partial class Page02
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
			this._nextButton = new System.Windows.Forms.Button();
			this._backLinkLabel = new System.Windows.Forms.LinkLabel();
			this._acceptButton = new System.Windows.Forms.Button();
			this._richTextBox = new System.Windows.Forms.RichTextBox();
			this._scrollPictureBox = new System.Windows.Forms.PictureBox();
			this._border_2PictureBox = new System.Windows.Forms.PictureBox();
			this._acceptLabel1 = new System.Windows.Forms.Label();
			this._acceptLabel2 = new System.Windows.Forms.Label();
			this._acceptLabel3 = new System.Windows.Forms.Label();
			this._flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this._scrollPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._border_2PictureBox)).BeginInit();
			this._flowLayoutPanel.SuspendLayout();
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
			this._nextButton.TabIndex = 1;
			this._nextButton.Text = "Next";
			this._nextButton.UseVisualStyleBackColor = true;
			// 
			// _backLinkLabel
			// 
			this._backLinkLabel.AutoSize = true;
			this._backLinkLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._backLinkLabel.Location = new System.Drawing.Point(95, 356);
			this._backLinkLabel.Name = "_backLinkLabel";
			this._backLinkLabel.Size = new System.Drawing.Size(41, 17);
			this._backLinkLabel.TabIndex = 2;
			this._backLinkLabel.TabStop = true;
			this._backLinkLabel.Text = "Back";
			// 
			// _acceptButton
			// 
			this._acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._acceptButton.Location = new System.Drawing.Point(95, 310);
			this._acceptButton.Name = "_acceptButton";
			this._acceptButton.Size = new System.Drawing.Size(17, 17);
			this._acceptButton.TabIndex = 6;
			this._acceptButton.UseVisualStyleBackColor = true;
			// 
			// _richTextBox
			// 
			this._richTextBox.BackColor = System.Drawing.Color.White;
			this._richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._richTextBox.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this._richTextBox.Location = new System.Drawing.Point(83, 116);
			this._richTextBox.Name = "_richTextBox";
			this._richTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._richTextBox.Size = new System.Drawing.Size(422, 169);
			this._richTextBox.TabIndex = 8;
			this._richTextBox.Text = "";
			// 
			// _scrollPictureBox
			// 
			this._scrollPictureBox.BackColor = System.Drawing.Color.White;
			this._scrollPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._scrollPictureBox.Location = new System.Drawing.Point(509, 116);
			this._scrollPictureBox.Name = "_scrollPictureBox";
			this._scrollPictureBox.Size = new System.Drawing.Size(8, 38);
			this._scrollPictureBox.TabIndex = 9;
			this._scrollPictureBox.TabStop = false;
			// 
			// _border_2PictureBox
			// 
			this._border_2PictureBox.Location = new System.Drawing.Point(70, 104);
			this._border_2PictureBox.Name = "_border_2PictureBox";
			this._border_2PictureBox.Size = new System.Drawing.Size(459, 192);
			this._border_2PictureBox.TabIndex = 7;
			this._border_2PictureBox.TabStop = false;
			// 
			// _acceptLabel1
			// 
			this._acceptLabel1.AutoSize = true;
			this._acceptLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._acceptLabel1.ForeColor = System.Drawing.Color.Green;
			this._acceptLabel1.Location = new System.Drawing.Point(0, 0);
			this._acceptLabel1.Margin = new System.Windows.Forms.Padding(0);
			this._acceptLabel1.Name = "_acceptLabel1";
			this._acceptLabel1.Size = new System.Drawing.Size(149, 16);
			this._acceptLabel1.TabIndex = 5;
			this._acceptLabel1.Text = "I accept the agreement (";
			// 
			// _acceptLabel2
			// 
			this._acceptLabel2.AutoSize = true;
			this._acceptLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._acceptLabel2.ForeColor = System.Drawing.Color.Green;
			this._acceptLabel2.Location = new System.Drawing.Point(149, 0);
			this._acceptLabel2.Margin = new System.Windows.Forms.Padding(0);
			this._acceptLabel2.Name = "_acceptLabel2";
			this._acceptLabel2.Size = new System.Drawing.Size(150, 16);
			this._acceptLabel2.TabIndex = 5;
			this._acceptLabel2.Text = "click here if you agree";
			// 
			// _acceptLabel3
			// 
			this._acceptLabel3.AutoSize = true;
			this._acceptLabel3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._acceptLabel3.ForeColor = System.Drawing.Color.Green;
			this._acceptLabel3.Location = new System.Drawing.Point(299, 0);
			this._acceptLabel3.Margin = new System.Windows.Forms.Padding(0);
			this._acceptLabel3.Name = "_acceptLabel3";
			this._acceptLabel3.Size = new System.Drawing.Size(12, 16);
			this._acceptLabel3.TabIndex = 5;
			this._acceptLabel3.Text = ")";
			// 
			// _flowLayoutPanel
			// 
			this._flowLayoutPanel.Controls.Add(this._acceptLabel1);
			this._flowLayoutPanel.Controls.Add(this._acceptLabel2);
			this._flowLayoutPanel.Controls.Add(this._acceptLabel3);
			this._flowLayoutPanel.Location = new System.Drawing.Point(115, 311);
			this._flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this._flowLayoutPanel.Name = "_flowLayoutPanel";
			this._flowLayoutPanel.Size = new System.Drawing.Size(484, 16);
			this._flowLayoutPanel.TabIndex = 10;
			// 
			// Page02
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this._flowLayoutPanel);
			this.Controls.Add(this._scrollPictureBox);
			this.Controls.Add(this._richTextBox);
			this.Controls.Add(this._acceptButton);
			this.Controls.Add(this._backLinkLabel);
			this.Controls.Add(this._nextButton);
			this.Controls.Add(this._border_2PictureBox);
			this.MaximumSize = new System.Drawing.Size(601, 402);
			this.MinimumSize = new System.Drawing.Size(601, 402);
			this.Name = "Page02";
			this.Size = new System.Drawing.Size(599, 400);
			((System.ComponentModel.ISupportInitialize)(this._scrollPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._border_2PictureBox)).EndInit();
			this._flowLayoutPanel.ResumeLayout(false);
			this._flowLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button _nextButton;
		private System.Windows.Forms.LinkLabel _backLinkLabel;
		private System.Windows.Forms.Button _acceptButton;
		private System.Windows.Forms.PictureBox _border_2PictureBox;
		private System.Windows.Forms.RichTextBox _richTextBox;
		private System.Windows.Forms.PictureBox _scrollPictureBox;
		private System.Windows.Forms.Label _acceptLabel1;
		private System.Windows.Forms.Label _acceptLabel2;
		private System.Windows.Forms.Label _acceptLabel3;
		private System.Windows.Forms.FlowLayoutPanel _flowLayoutPanel;
	}
}
