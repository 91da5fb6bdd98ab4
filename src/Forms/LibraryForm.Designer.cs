namespace AGRIGRID.Forms {

partial class LibraryForm
{
  /**
   * Required designer variable.
   */
  private System.ComponentModel.IContainer components = null;

  /**
   * Clean up any resources being used.
   */
  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  /**
   * Required method for Designer support.
   */
  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryForm));
    this.rdComBtn = new System.Windows.Forms.Button();
    this.label2 = new System.Windows.Forms.Label();
    this.label4 = new System.Windows.Forms.Label();
    this.label5 = new System.Windows.Forms.Label();
    this.label6 = new System.Windows.Forms.Label();
    this.label7 = new System.Windows.Forms.Label();
    this.label8 = new System.Windows.Forms.Label();
    this.subMaskBtn = new System.Windows.Forms.Button();
    this.diffBtn = new System.Windows.Forms.Button();
    this.blineBtn = new System.Windows.Forms.Button();
    this.ppCostActBtn = new System.Windows.Forms.Button();
    this.ppRevBtn = new System.Windows.Forms.Button();
    this.groupBox1 = new System.Windows.Forms.GroupBox();
    this.label3 = new System.Windows.Forms.Label();
    this.backBtn = new System.Windows.Forms.Button();
    this.label1 = new System.Windows.Forms.Label();
    this.configBtn = new System.Windows.Forms.Button();
    this.groupBox1.SuspendLayout();
    this.SuspendLayout();
    // 
    // rdComBtn
    // 
    this.rdComBtn.BackColor = System.Drawing.Color.LightYellow;
    this.rdComBtn.Location = new System.Drawing.Point(128, 19);
    this.rdComBtn.Name = "rdComBtn";
    this.rdComBtn.Size = new System.Drawing.Size(41, 21);
    this.rdComBtn.TabIndex = 2;
    this.rdComBtn.Text = "Edit";
    this.rdComBtn.UseVisualStyleBackColor = false;
    this.rdComBtn.Click += new System.EventHandler(this.rdComBtn_Click);
    // 
    // label2
    // 
    this.label2.AutoSize = true;
    this.label2.Location = new System.Drawing.Point(16, 23);
    this.label2.Name = "label2";
    this.label2.Size = new System.Drawing.Size(88, 13);
    this.label2.TabIndex = 6;
    this.label2.Text = "RD Commitments";
    // 
    // label4
    // 
    this.label4.AutoSize = true;
    this.label4.Location = new System.Drawing.Point(200, 86);
    this.label4.Name = "label4";
    this.label4.Size = new System.Drawing.Size(82, 13);
    this.label4.TabIndex = 8;
    this.label4.Text = "Practices/Costs";
    // 
    // label5
    // 
    this.label5.AutoSize = true;
    this.label5.Location = new System.Drawing.Point(200, 58);
    this.label5.Name = "label5";
    this.label5.Size = new System.Drawing.Size(101, 13);
    this.label5.TabIndex = 9;
    this.label5.Text = "Revenues/Incomes";
    // 
    // label6
    // 
    this.label6.AutoSize = true;
    this.label6.Location = new System.Drawing.Point(16, 102);
    this.label6.Name = "label6";
    this.label6.Size = new System.Drawing.Size(99, 13);
    this.label6.TabIndex = 10;
    this.label6.Text = "Sub-mask Formulas";
    // 
    // label7
    // 
    this.label7.AutoSize = true;
    this.label7.Location = new System.Drawing.Point(16, 75);
    this.label7.Name = "label7";
    this.label7.Size = new System.Drawing.Size(72, 13);
    this.label7.TabIndex = 11;
    this.label7.Text = "Differentiation";
    // 
    // label8
    // 
    this.label8.AutoSize = true;
    this.label8.Location = new System.Drawing.Point(16, 48);
    this.label8.Name = "label8";
    this.label8.Size = new System.Drawing.Size(106, 13);
    this.label8.TabIndex = 12;
    this.label8.Text = "Baseline Regulations";
    // 
    // subMaskBtn
    // 
    this.subMaskBtn.BackColor = System.Drawing.Color.LightYellow;
    this.subMaskBtn.Location = new System.Drawing.Point(128, 98);
    this.subMaskBtn.Name = "subMaskBtn";
    this.subMaskBtn.Size = new System.Drawing.Size(41, 21);
    this.subMaskBtn.TabIndex = 5;
    this.subMaskBtn.Text = "Edit";
    this.subMaskBtn.UseVisualStyleBackColor = false;
    this.subMaskBtn.Click += new System.EventHandler(this.subMaskBtn_Click);
    // 
    // diffBtn
    // 
    this.diffBtn.BackColor = System.Drawing.Color.LightYellow;
    this.diffBtn.Location = new System.Drawing.Point(128, 71);
    this.diffBtn.Name = "diffBtn";
    this.diffBtn.Size = new System.Drawing.Size(41, 21);
    this.diffBtn.TabIndex = 4;
    this.diffBtn.Text = "Edit";
    this.diffBtn.UseVisualStyleBackColor = false;
    this.diffBtn.Click += new System.EventHandler(this.diffBtn_Click);
    // 
    // blineBtn
    // 
    this.blineBtn.BackColor = System.Drawing.Color.LightYellow;
    this.blineBtn.Location = new System.Drawing.Point(128, 44);
    this.blineBtn.Name = "blineBtn";
    this.blineBtn.Size = new System.Drawing.Size(41, 21);
    this.blineBtn.TabIndex = 3;
    this.blineBtn.Text = "Edit";
    this.blineBtn.UseVisualStyleBackColor = false;
    this.blineBtn.Click += new System.EventHandler(this.blineBtn_Click);
    // 
    // ppCostActBtn
    // 
    this.ppCostActBtn.BackColor = System.Drawing.Color.LightYellow;
    this.ppCostActBtn.Location = new System.Drawing.Point(305, 82);
    this.ppCostActBtn.Name = "ppCostActBtn";
    this.ppCostActBtn.Size = new System.Drawing.Size(41, 21);
    this.ppCostActBtn.TabIndex = 7;
    this.ppCostActBtn.Text = "Edit";
    this.ppCostActBtn.UseVisualStyleBackColor = false;
    this.ppCostActBtn.Click += new System.EventHandler(this.ppCostActBtn_Click);
    // 
    // ppRevBtn
    // 
    this.ppRevBtn.BackColor = System.Drawing.Color.LightYellow;
    this.ppRevBtn.Location = new System.Drawing.Point(305, 54);
    this.ppRevBtn.Name = "ppRevBtn";
    this.ppRevBtn.Size = new System.Drawing.Size(41, 21);
    this.ppRevBtn.TabIndex = 6;
    this.ppRevBtn.Text = "Edit";
    this.ppRevBtn.UseVisualStyleBackColor = false;
    this.ppRevBtn.Click += new System.EventHandler(this.ppRevBtn_Click);
    // 
    // groupBox1
    // 
    this.groupBox1.Controls.Add(this.label3);
    this.groupBox1.Controls.Add(this.rdComBtn);
    this.groupBox1.Controls.Add(this.ppRevBtn);
    this.groupBox1.Controls.Add(this.label2);
    this.groupBox1.Controls.Add(this.ppCostActBtn);
    this.groupBox1.Controls.Add(this.label6);
    this.groupBox1.Controls.Add(this.label5);
    this.groupBox1.Controls.Add(this.label7);
    this.groupBox1.Controls.Add(this.label4);
    this.groupBox1.Controls.Add(this.blineBtn);
    this.groupBox1.Controls.Add(this.label8);
    this.groupBox1.Controls.Add(this.diffBtn);
    this.groupBox1.Controls.Add(this.subMaskBtn);
    this.groupBox1.Location = new System.Drawing.Point(7, 40);
    this.groupBox1.Name = "groupBox1";
    this.groupBox1.Size = new System.Drawing.Size(362, 131);
    this.groupBox1.TabIndex = 19;
    this.groupBox1.TabStop = false;
    this.groupBox1.Text = "Edit Data Library";
    // 
    // label3
    // 
    this.label3.AutoSize = true;
    this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.label3.Location = new System.Drawing.Point(227, 30);
    this.label3.Name = "label3";
    this.label3.Size = new System.Drawing.Size(95, 13);
    this.label3.TabIndex = 13;
    this.label3.Text = "Practice Approach";
    // 
    // backBtn
    // 
    this.backBtn.BackColor = System.Drawing.Color.Azure;
    this.backBtn.Location = new System.Drawing.Point(7, 177);
    this.backBtn.Name = "backBtn";
    this.backBtn.Size = new System.Drawing.Size(52, 21);
    this.backBtn.TabIndex = 8;
    this.backBtn.Text = "< Back";
    this.backBtn.UseVisualStyleBackColor = false;
    this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
    // 
    // label1
    // 
    this.label1.AutoSize = true;
    this.label1.Location = new System.Drawing.Point(111, 11);
    this.label1.Name = "label1";
    this.label1.Size = new System.Drawing.Size(103, 13);
    this.label1.TabIndex = 27;
    this.label1.Text = "Library Management";
    // 
    // configBtn
    // 
    this.configBtn.BackColor = System.Drawing.Color.LightYellow;
    this.configBtn.Location = new System.Drawing.Point(220, 7);
    this.configBtn.Name = "configBtn";
    this.configBtn.Size = new System.Drawing.Size(46, 21);
    this.configBtn.TabIndex = 1;
    this.configBtn.Text = "Config";
    this.configBtn.UseVisualStyleBackColor = false;
    this.configBtn.Click += new System.EventHandler(this.configBtn_Click);
    // 
    // LibraryForm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(375, 204);
    this.Controls.Add(this.configBtn);
    this.Controls.Add(this.label1);
    this.Controls.Add(this.backBtn);
    this.Controls.Add(this.groupBox1);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
    this.MaximizeBox = false;
    this.Name = "LibraryForm";
    this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    this.Text = "AGRIGRID - Library";
    this.groupBox1.ResumeLayout(false);
    this.groupBox1.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  private System.Windows.Forms.Button rdComBtn;
  private System.Windows.Forms.Label label2;
  private System.Windows.Forms.Label label4;
  private System.Windows.Forms.Label label5;
  private System.Windows.Forms.Label label6;
  private System.Windows.Forms.Label label7;
  private System.Windows.Forms.Label label8;
  private System.Windows.Forms.Button subMaskBtn;
  private System.Windows.Forms.Button diffBtn;
  private System.Windows.Forms.Button blineBtn;
  private System.Windows.Forms.Button ppCostActBtn;
  private System.Windows.Forms.Button ppRevBtn;
  private System.Windows.Forms.GroupBox groupBox1;
  private System.Windows.Forms.Button backBtn;
  private System.Windows.Forms.Label label1;
  private System.Windows.Forms.Button configBtn;
  private System.Windows.Forms.Label label3;
}
}
