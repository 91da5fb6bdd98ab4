using System;
using System.Windows.Forms;

namespace AGRIGRID.Forms
{
    public class GridForm : BaseGridForm
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox rdMeasureText;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Button saveGridBtn;
        private System.Windows.Forms.Button editGeneralSettingsBtn;
        private System.Windows.Forms.Button editCalculationBtn;
        private System.Windows.Forms.Button viewOutputsBtn;
        private System.Windows.Forms.ComboBox calculationCombo;
        private System.Windows.Forms.BindingSource gridBindingSource;
        private System.Windows.Forms.BindingSource rdMeasureBindingSource;
        private System.Windows.Forms.Button saveAsBtn;
        private System.Windows.Forms.TextBox rdmCodeText;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor for the Grid Form.
        /// </summary>
        public GridForm()
        {
            InitializeComponent();

            try
            {
                if (Properties.Settings.Default.currentLibrary == null)
                {
                    MessageBox.Show("No library selected.");
                    this.DialogResult = System.Windows.Forms.DialogResult.Abort;
                    return;
                }

                //Show the selected grid in the grid editor window:
                gridBindingSource.Add(Properties.Settings.Default.currentGrid);

                //Get the RDM associated with the grid:
                RDMeasure curRDM = Properties.Settings.Default.currentLibrary.GetRDMeasure(Properties.Settings.Default.currentGrid.RdMeasureCode);
                rdMeasureBindingSource.Add(curRDM);

                calculationCombo.DataSource = curRDM.SubGrids;

                if (curRDM.SubGrids.Count > 1)
                {
                    calculationCombo.Show();
                }
                else
                {
                    calculationCombo.Hide();
                }
            }
            catch (Exception except)
            {
                MessageBox.Show("An error occurred while binding grid data to editor: " + except.Message);
                this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            }

        }

        /// <summary>
        /// Handler that passes 'save' to the grid.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Description of the event that triggered this sub.</param>
        private void saveGridBtn_Click(object sender, EventArgs e)
        {
            saveGrid(sender, e);
        }

        /// <summary>
        /// Handler that launches the general settings editor for the grid.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Description of the event that triggered this sub.</param>
        private void editGeneralSettingsBtn_Click(object sender, EventArgs e)
        {
            try
            {
                GeneralSettingsForm generalSettings = new GeneralSettingsForm();
                this.Hide();
                generalSettings.ShowDialog();
                this.Show();
                generalSettings.Dispose();
            }
            catch (Exception except)
            {
                MessageBox.Show("An error occurred while running general grid settings editor: " + except.Message);
            }
        }

        /// <summary>
        /// Handler that launches the calculation editor for the grid.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Description of the event that triggered this sub.</param>
        private void editCalculationBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Properties.Settings.Default.currentCalculation = Properties.Settings.Default.currentGrid.PaymentCalcs[calculationCombo.SelectedIndex];
            }
            catch (Exception except)
            {
                MessageBox.Show("An error occurred while selecting payment calculation: " + except.Message);
                return;
            }

            try
            {
                PaymentCalcLinkagesForm calcsForm = new PaymentCalcLinkagesForm();

                this.Hide();
                calcsForm.ShowDialog();
                this.Show();
                calcsForm.Dispose();
            }
            catch (Exception except)
            {
                MessageBox.Show("An error occurred while running payment calculation editor: " + except.Message);
            }
        }


        /// <summary>
        /// Handler that triggers when the form is closing. 
        /// Asks the user if they want to save the grid first,
        /// and then performs the user request.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Description of the event that triggered this sub.</param>
        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            this.Validate();
            DialogResult asker = MessageBox.Show("Do you wish to save the current grid before closing?  Click yes to save and close, no to close without saving or cancel to return to the grid window.", "Save grid?", MessageBoxButtons.YesNoCancel);

            if (asker == DialogResult.Yes)
            {
                this.saveGrid(sender, e);
            }
            else if (asker == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handler to show the ouput window.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Description of the event that triggered this sub.</param>
        private void viewOutputsBtn_Click(object sender, EventArgs e)
        {
            try
            {
                GridOutputForm outputsForm = new GridOutputForm();

                if (outputsForm.DialogResult != System.Windows.Forms.DialogResult.Abort)
                {
                    this.Hide();
                    outputsForm.ShowDialog();
                    this.Show();
                    outputsForm.Dispose();
                }
            }
            catch (Exception except)
            {
                MessageBox.Show("An error occurred while running grid output window: " + except.Message);
            }
        }

        private void saveAsBtn_Click(object sender, EventArgs e)
        {
            saveAsGrid(sender, e);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.rdMeasureText = new System.Windows.Forms.TextBox();
            this.rdMeasureBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.gridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.saveGridBtn = new System.Windows.Forms.Button();
            this.editGeneralSettingsBtn = new System.Windows.Forms.Button();
            this.editCalculationBtn = new System.Windows.Forms.Button();
            this.viewOutputsBtn = new System.Windows.Forms.Button();
            this.calculationCombo = new System.Windows.Forms.ComboBox();
            this.saveAsBtn = new System.Windows.Forms.Button();
            this.rdmCodeText = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.rdMeasureBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "RD Measure";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 142);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Outputs";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Calculation";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "General Settings";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(297, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Region";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(1, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Country";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(1, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(69, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Sub-measure";
            // 
            // rdMeasureText
            // 
            this.rdMeasureText.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.rdMeasureBindingSource, "Title", true));
            this.rdMeasureText.Location = new System.Drawing.Point(140, 6);
            this.rdMeasureText.Name = "rdMeasureText";
            this.rdMeasureText.ReadOnly = true;
            this.rdMeasureText.Size = new System.Drawing.Size(388, 20);
            this.rdMeasureText.TabIndex = 2;
            this.rdMeasureText.TabStop = false;
            // 
            // rdMeasureBindingSource
            // 
            this.rdMeasureBindingSource.DataSource = typeof(AGRIGRID.RDMeasure);
            // 
            // textBox1
            // 
            this.textBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gridBindingSource, "SubMeasure", true));
            this.textBox1.Location = new System.Drawing.Point(92, 32);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(436, 20);
            this.textBox1.TabIndex = 1;
            // 
            // gridBindingSource
            // 
            this.gridBindingSource.DataSource = typeof(AGRIGRID.Grid);
            // 
            // textBox2
            // 
            this.textBox2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gridBindingSource, "Country", true));
            this.textBox2.Location = new System.Drawing.Point(92, 58);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(179, 20);
            this.textBox2.TabIndex = 2;
            // 
            // textBox3
            // 
            this.textBox3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gridBindingSource, "Region", true));
            this.textBox3.Location = new System.Drawing.Point(344, 58);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(184, 20);
            this.textBox3.TabIndex = 3;
            // 
            // saveGridBtn
            // 
            this.saveGridBtn.BackColor = System.Drawing.Color.LightGreen;
            this.saveGridBtn.Location = new System.Drawing.Point(425, 138);
            this.saveGridBtn.Name = "saveGridBtn";
            this.saveGridBtn.Size = new System.Drawing.Size(42, 21);
            this.saveGridBtn.TabIndex = 8;
            this.saveGridBtn.Text = "Save";
            this.saveGridBtn.UseVisualStyleBackColor = false;
            this.saveGridBtn.Click += new System.EventHandler(this.saveGridBtn_Click);
            // 
            // editGeneralSettingsBtn
            // 
            this.editGeneralSettingsBtn.BackColor = System.Drawing.Color.LightYellow;
            this.editGeneralSettingsBtn.Location = new System.Drawing.Point(92, 83);
            this.editGeneralSettingsBtn.Name = "editGeneralSettingsBtn";
            this.editGeneralSettingsBtn.Size = new System.Drawing.Size(42, 21);
            this.editGeneralSettingsBtn.TabIndex = 4;
            this.editGeneralSettingsBtn.Text = "Edit";
            this.editGeneralSettingsBtn.UseVisualStyleBackColor = false;
            this.editGeneralSettingsBtn.Click += new System.EventHandler(this.editGeneralSettingsBtn_Click);
            // 
            // editCalculationBtn
            // 
            this.editCalculationBtn.BackColor = System.Drawing.Color.LightYellow;
            this.editCalculationBtn.Location = new System.Drawing.Point(92, 110);
            this.editCalculationBtn.Name = "editCalculationBtn";
            this.editCalculationBtn.Size = new System.Drawing.Size(42, 21);
            this.editCalculationBtn.TabIndex = 6;
            this.editCalculationBtn.Text = "Edit";
            this.editCalculationBtn.UseVisualStyleBackColor = false;
            this.editCalculationBtn.Click += new System.EventHandler(this.editCalculationBtn_Click);
            // 
            // viewOutputsBtn
            // 
            this.viewOutputsBtn.BackColor = System.Drawing.Color.LightYellow;
            this.viewOutputsBtn.Location = new System.Drawing.Point(92, 137);
            this.viewOutputsBtn.Name = "viewOutputsBtn";
            this.viewOutputsBtn.Size = new System.Drawing.Size(42, 21);
            this.viewOutputsBtn.TabIndex = 7;
            this.viewOutputsBtn.Text = "View";
            this.viewOutputsBtn.UseVisualStyleBackColor = false;
            this.viewOutputsBtn.Click += new System.EventHandler(this.viewOutputsBtn_Click);
            // 
            // calculationCombo
            // 
            this.calculationCombo.DisplayMember = "subGrids";
            this.calculationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.calculationCombo.FormattingEnabled = true;
            this.calculationCombo.Location = new System.Drawing.Point(140, 110);
            this.calculationCombo.Name = "calculationCombo";
            this.calculationCombo.Size = new System.Drawing.Size(198, 21);
            this.calculationCombo.TabIndex = 5;
            // 
            // saveAsBtn
            // 
            this.saveAsBtn.BackColor = System.Drawing.Color.LightGreen;
            this.saveAsBtn.Location = new System.Drawing.Point(473, 138);
            this.saveAsBtn.Name = "saveAsBtn";
            this.saveAsBtn.Size = new System.Drawing.Size(55, 21);
            this.saveAsBtn.TabIndex = 9;
            this.saveAsBtn.Text = "Save As";
            this.saveAsBtn.UseVisualStyleBackColor = false;
            this.saveAsBtn.Click += new System.EventHandler(this.saveAsBtn_Click);
            // 
            // rdmCodeText
            // 
            this.rdmCodeText.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.rdMeasureBindingSource, "Code", true));
            this.rdmCodeText.Location = new System.Drawing.Point(92, 6);
            this.rdmCodeText.Name = "rdmCodeText";
            this.rdmCodeText.ReadOnly = true;
            this.rdmCodeText.Size = new System.Drawing.Size(42, 20);
            this.rdmCodeText.TabIndex = 1;
            this.rdmCodeText.TabStop = false;
            // 
            // GridForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 166);
            this.Controls.Add(this.rdmCodeText);
            this.Controls.Add(this.saveAsBtn);
            this.Controls.Add(this.calculationCombo);
            this.Controls.Add(this.viewOutputsBtn);
            this.Controls.Add(this.editCalculationBtn);
            this.Controls.Add(this.editGeneralSettingsBtn);
            this.Controls.Add(this.saveGridBtn);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.rdMeasureText);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "GridForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AGRIGRID - Grid";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.rdMeasureBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
