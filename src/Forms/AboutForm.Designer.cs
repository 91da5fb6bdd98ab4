namespace AGRIGRID.Forms {
  partial class AboutForm {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
      this.logoPictureBox = new System.Windows.Forms.PictureBox();
      this.labelVersion = new System.Windows.Forms.Label();
      this.labelCopyright = new System.Windows.Forms.Label();
      this.labelProductName = new System.Windows.Forms.Label();
      this.euPictureBox = new System.Windows.Forms.PictureBox();
      this.projTeamLabel = new System.Windows.Forms.Label();
      this.richTextBox1 = new System.Windows.Forms.RichTextBox();
      this.webLink = new System.Windows.Forms.LinkLabel();
      ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.euPictureBox)).BeginInit();
      this.SuspendLayout();
      //
      // logoPictureBox
      //
      this.logoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("logoPictureBox.Image")));
      this.logoPictureBox.Location = new System.Drawing.Point(12, 9);
      this.logoPictureBox.Name = "logoPictureBox";
      this.logoPictureBox.Size = new System.Drawing.Size(506, 155);
      this.logoPictureBox.TabIndex = 12;
      this.logoPictureBox.TabStop = false;
      //
      // labelVersion
      //
      this.labelVersion.BackColor = System.Drawing.Color.White;
      this.labelVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.labelVersion.Location = new System.Drawing.Point(527, 47);
      this.labelVersion.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
      this.labelVersion.Name = "labelVersion";
      this.labelVersion.Size = new System.Drawing.Size(210, 26);
      this.labelVersion.TabIndex = 0;
      this.labelVersion.Text = "Version";
      this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // labelCopyright
      //
      this.labelCopyright.BackColor = System.Drawing.Color.White;
      this.labelCopyright.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.labelCopyright.Location = new System.Drawing.Point(12, 324);
      this.labelCopyright.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
      this.labelCopyright.Name = "labelCopyright";
      this.labelCopyright.Size = new System.Drawing.Size(250, 20);
      this.labelCopyright.TabIndex = 21;
      this.labelCopyright.Text = "Copyright 2008 © AGRIGRID";
      this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // labelProductName
      //
      this.labelProductName.BackColor = System.Drawing.Color.Black;
      this.labelProductName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.labelProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelProductName.ForeColor = System.Drawing.Color.White;
      this.labelProductName.Location = new System.Drawing.Point(527, 9);
      this.labelProductName.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
      this.labelProductName.Name = "labelProductName";
      this.labelProductName.Size = new System.Drawing.Size(210, 38);
      this.labelProductName.TabIndex = 19;
      this.labelProductName.Text = "AGRIGRID";
      this.labelProductName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // euPictureBox
      //
      this.euPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.euPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
      this.euPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("euPictureBox.Image")));
      this.euPictureBox.Location = new System.Drawing.Point(660, 294);
      this.euPictureBox.Name = "euPictureBox";
      this.euPictureBox.Size = new System.Drawing.Size(77, 50);
      this.euPictureBox.TabIndex = 26;
      this.euPictureBox.TabStop = false;
      this.euPictureBox.Click += new System.EventHandler(this.euPictureBox_Click);
      //
      // projTeamLabel
      //
      this.projTeamLabel.BackColor = System.Drawing.Color.White;
      this.projTeamLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.projTeamLabel.Location = new System.Drawing.Point(527, 82);
      this.projTeamLabel.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
      this.projTeamLabel.Name = "projTeamLabel";
      this.projTeamLabel.Size = new System.Drawing.Size(210, 201);
      this.projTeamLabel.TabIndex = 27;
      this.projTeamLabel.Text = resources.GetString("projTeamLabel.Text");
      //
      // richTextBox1
      //
      this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
      this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richTextBox1.Location = new System.Drawing.Point(12, 170);
      this.richTextBox1.Name = "richTextBox1";
      this.richTextBox1.Size = new System.Drawing.Size(506, 151);
      this.richTextBox1.TabIndex = 28;
      this.richTextBox1.TabStop = false;
      this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
      //
      // webLink
      //
      this.webLink.BackColor = System.Drawing.Color.White;
      this.webLink.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.webLink.Location = new System.Drawing.Point(268, 324);
      this.webLink.Name = "webLink";
      this.webLink.Size = new System.Drawing.Size(250, 20);
      this.webLink.TabIndex = 29;
      this.webLink.TabStop = true;
      this.webLink.Text = "www.research-institute.example/agrigrid";
      this.webLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.webLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.webLink_LinkClicked);
      //
      // AboutForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(749, 355);
      this.Controls.Add(this.webLink);
      this.Controls.Add(this.richTextBox1);
      this.Controls.Add(this.projTeamLabel);
      this.Controls.Add(this.euPictureBox);
      this.Controls.Add(this.logoPictureBox);
      this.Controls.Add(this.labelCopyright);
      this.Controls.Add(this.labelVersion);
      this.Controls.Add(this.labelProductName);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "AboutForm";
      this.Padding = new System.Windows.Forms.Padding(9);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "About AGRIGRID";
      ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.euPictureBox)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.PictureBox logoPictureBox;
    private System.Windows.Forms.Label labelVersion;
    private System.Windows.Forms.Label labelCopyright;
    private System.Windows.Forms.Label labelProductName;
    private System.Windows.Forms.PictureBox euPictureBox;
    private System.Windows.Forms.Label projTeamLabel;
    private System.Windows.Forms.RichTextBox richTextBox1;
    private System.Windows.Forms.LinkLabel webLink;
  }
}
