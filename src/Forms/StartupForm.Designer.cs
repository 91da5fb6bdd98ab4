namespace AGRIGRID.Forms {
  partial class StartupForm {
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupForm));
      this.StartupTextBox = new System.Windows.Forms.TextBox();
      this.newGridBtn = new System.Windows.Forms.Button();
      this.openGridBtn = new System.Windows.Forms.Button();
      this.libraryBtn = new System.Windows.Forms.Button();
      this.webLink = new System.Windows.Forms.LinkLabel();
      this.aboutBtn = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // StartupTextBox
      // 
      this.StartupTextBox.BackColor = System.Drawing.SystemColors.Control;
      this.StartupTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.StartupTextBox.Location = new System.Drawing.Point(4, 7);
      this.StartupTextBox.Multiline = true;
      this.StartupTextBox.Name = "StartupTextBox";
      this.StartupTextBox.Size = new System.Drawing.Size(250, 42);
      this.StartupTextBox.TabIndex = 0;
      this.StartupTextBox.TabStop = false;
      this.StartupTextBox.Text = "AGRIGRID is a software tool for developing methodological grids for the calculatio" +
          "n of payments in rural development measures in EU member states.";
      // 
      // newGridBtn
      // 
      this.newGridBtn.BackColor = System.Drawing.Color.LightYellow;
      this.newGridBtn.Location = new System.Drawing.Point(4, 76);
      this.newGridBtn.Name = "newGridBtn";
      this.newGridBtn.Size = new System.Drawing.Size(47, 23);
      this.newGridBtn.TabIndex = 1;
      this.newGridBtn.Text = "New";
      this.newGridBtn.UseVisualStyleBackColor = false;
      this.newGridBtn.Click += new System.EventHandler(this.newGridBtn_Click);
      // 
      // openGridBtn
      // 
      this.openGridBtn.BackColor = System.Drawing.Color.LightYellow;
      this.openGridBtn.Location = new System.Drawing.Point(57, 76);
      this.openGridBtn.Name = "openGridBtn";
      this.openGridBtn.Size = new System.Drawing.Size(47, 23);
      this.openGridBtn.TabIndex = 2;
      this.openGridBtn.Text = "Open";
      this.openGridBtn.UseVisualStyleBackColor = false;
      this.openGridBtn.Click += new System.EventHandler(this.openGridBtn_Click);
      // 
      // libraryBtn
      // 
      this.libraryBtn.BackColor = System.Drawing.Color.Wheat;
      this.libraryBtn.Location = new System.Drawing.Point(207, 76);
      this.libraryBtn.Name = "libraryBtn";
      this.libraryBtn.Size = new System.Drawing.Size(47, 23);
      this.libraryBtn.TabIndex = 3;
      this.libraryBtn.Text = "Library";
      this.libraryBtn.UseVisualStyleBackColor = false;
      this.libraryBtn.Click += new System.EventHandler(this.libraryBtn_Click);
      //
      // webLink
      // 
      this.webLink.AutoSize = true;
      this.webLink.Location = new System.Drawing.Point(56, 52);
      this.webLink.Name = "webLink";
      this.webLink.Size = new System.Drawing.Size(148, 13);
      this.webLink.TabIndex = 4;
      this.webLink.TabStop = true;
      this.webLink.Text = "www.research-institute.example/agrigrid";
      this.webLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.webLink_LinkClicked);
      // 
      // aboutBtn
      // 
      this.aboutBtn.BackColor = System.Drawing.Color.LightGray;
      this.aboutBtn.Location = new System.Drawing.Point(154, 76);
      this.aboutBtn.Name = "aboutBtn";
      this.aboutBtn.Size = new System.Drawing.Size(47, 23);
      this.aboutBtn.TabIndex = 5;
      this.aboutBtn.Text = "About";
      this.aboutBtn.UseVisualStyleBackColor = false;
      this.aboutBtn.Click += new System.EventHandler(this.aboutBtn_Click);
      // 
      // StartupForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(259, 102);
      this.Controls.Add(this.aboutBtn);
      this.Controls.Add(this.webLink);
      this.Controls.Add(this.libraryBtn);
      this.Controls.Add(this.openGridBtn);
      this.Controls.Add(this.newGridBtn);
      this.Controls.Add(this.StartupTextBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.Name = "StartupForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "AGRIGRID";
      this.TopMost = true;
      this.Shown += new System.EventHandler(this.StartupForm_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    
    private System.Windows.Forms.TextBox StartupTextBox;
    private System.Windows.Forms.Button newGridBtn;
    private System.Windows.Forms.Button openGridBtn;
    private System.Windows.Forms.Button libraryBtn;
    private System.Windows.Forms.LinkLabel webLink;
    private System.Windows.Forms.Button aboutBtn;
    private System.Collections.Generic.List<string> startupErrors;
  }
}
