/*
 * Edits the list of transaction costs held by the calculation in
 * Settings.Default.currentCalculation, which every handler re-reads rather than caching. The
 * constructor fills the mode combo and the list box. New and Edit hide this form, run
 * TransCostSubForm modally, then redraw the list. Delete removes by list box position. Changing
 * mode clears the list after confirmation. Next runs RDLimitForm and passes an Ignore result back
 * to this form's own caller, and the two save buttons hand off to the inherited saveGrid and
 * saveAsGrid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms
{
    /// <summary>
    /// Form controlling entry of transaction costs which are associated with a 
    /// current payment calculation selected on the Main Form
    /// </summary>
    public class TransactionCostsForm : BaseGridForm
    {
        private ListBox tcListBox;
        private Label label2;
        private ComboBox tcModeCombo;
        private Label label3;
        private Button deleteBtn;
        private Button newTCBtn;
        private Button editTCBtn;
        private Button nextBtn;
        private Button backBtn;
        private Button saveGridBtn;
        private Button saveAsBtn;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is called automatically from within the constructor: InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionCostsForm));
            this.tcListBox = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tcModeCombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.newTCBtn = new System.Windows.Forms.Button();
            this.editTCBtn = new System.Windows.Forms.Button();
            this.nextBtn = new System.Windows.Forms.Button();
            this.backBtn = new System.Windows.Forms.Button();
            this.saveGridBtn = new System.Windows.Forms.Button();
            this.saveAsBtn = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcListBox
            // 
            this.tcListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcListBox.FormattingEnabled = true;
            this.tcListBox.Location = new System.Drawing.Point(3, 60);
            this.tcListBox.Name = "tcListBox";
            this.tcListBox.Size = new System.Drawing.Size(439, 173);
            this.tcListBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(223, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Transaction Costs for this payment calculation";
            // 
            // tcModeCombo
            // 
            this.tcModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcModeCombo.FormattingEnabled = true;
            this.tcModeCombo.Location = new System.Drawing.Point(68, 4);
            this.tcModeCombo.Name = "tcModeCombo";
            this.tcModeCombo.Size = new System.Drawing.Size(258, 21);
            this.tcModeCombo.TabIndex = 1;
            this.tcModeCombo.SelectedIndexChanged += new System.EventHandler(this.tcModeCombo_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Mode";
            // 
            // deleteBtn
            // 
            this.deleteBtn.BackColor = System.Drawing.Color.LightYellow;
            this.deleteBtn.Location = new System.Drawing.Point(3, 59);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(48, 22);
            this.deleteBtn.TabIndex = 5;
            this.deleteBtn.Text = "Delete";
            this.deleteBtn.UseVisualStyleBackColor = false;
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            // 
            // newTCBtn
            // 
            this.newTCBtn.BackColor = System.Drawing.Color.LightYellow;
            this.newTCBtn.Location = new System.Drawing.Point(3, 3);
            this.newTCBtn.Name = "newTCBtn";
            this.newTCBtn.Size = new System.Drawing.Size(48, 22);
            this.newTCBtn.TabIndex = 3;
            this.newTCBtn.Text = "New";
            this.newTCBtn.UseVisualStyleBackColor = false;
            this.newTCBtn.Click += new System.EventHandler(this.newTCBtn_Click);
            // 
            // editTCBtn
            // 
            this.editTCBtn.BackColor = System.Drawing.Color.LightYellow;
            this.editTCBtn.Location = new System.Drawing.Point(3, 31);
            this.editTCBtn.Name = "editTCBtn";
            this.editTCBtn.Size = new System.Drawing.Size(48, 22);
            this.editTCBtn.TabIndex = 4;
            this.editTCBtn.Text = "Edit";
            this.editTCBtn.UseVisualStyleBackColor = false;
            this.editTCBtn.Click += new System.EventHandler(this.editTCBtn_Click);
            // 
            // nextBtn
            // 
            this.nextBtn.BackColor = System.Drawing.Color.Azure;
            this.nextBtn.Location = new System.Drawing.Point(61, 3);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(52, 21);
            this.nextBtn.TabIndex = 7;
            this.nextBtn.Text = "Next >";
            this.nextBtn.UseVisualStyleBackColor = false;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // backBtn
            // 
            this.backBtn.BackColor = System.Drawing.Color.Azure;
            this.backBtn.Location = new System.Drawing.Point(3, 3);
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new System.Drawing.Size(52, 21);
            this.backBtn.TabIndex = 6;
            this.backBtn.Text = "< Back";
            this.backBtn.UseVisualStyleBackColor = false;
            this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
            // 
            // saveGridBtn
            // 
            this.saveGridBtn.BackColor = System.Drawing.Color.LightGreen;
            this.saveGridBtn.Location = new System.Drawing.Point(139, 3);
            this.saveGridBtn.Name = "saveGridBtn";
            this.saveGridBtn.Size = new System.Drawing.Size(52, 21);
            this.saveGridBtn.TabIndex = 8;
            this.saveGridBtn.Text = "Save";
            this.saveGridBtn.UseVisualStyleBackColor = false;
            this.saveGridBtn.Click += new System.EventHandler(this.saveGridBtn_Click);
            // 
            // saveAsBtn
            // 
            this.saveAsBtn.BackColor = System.Drawing.Color.LightGreen;
            this.saveAsBtn.Location = new System.Drawing.Point(197, 3);
            this.saveAsBtn.Name = "saveAsBtn";
            this.saveAsBtn.Size = new System.Drawing.Size(55, 21);
            this.saveAsBtn.TabIndex = 9;
            this.saveAsBtn.Text = "Save As";
            this.saveAsBtn.UseVisualStyleBackColor = false;
            this.saveAsBtn.Click += new System.EventHandler(this.saveAsBtn_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.Controls.Add(this.tcListBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(505, 274);
            this.tableLayoutPanel1.TabIndex = 25;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.newTCBtn);
            this.panel1.Controls.Add(this.editTCBtn);
            this.panel1.Controls.Add(this.deleteBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(448, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(54, 178);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel2, 2);
            this.panel2.Controls.Add(this.saveGridBtn);
            this.panel2.Controls.Add(this.backBtn);
            this.panel2.Controls.Add(this.saveAsBtn);
            this.panel2.Controls.Add(this.nextBtn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 244);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(499, 27);
            this.panel2.TabIndex = 4;
            // 
            // panel3
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel3, 2);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.tcModeCombo);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(499, 51);
            this.panel3.TabIndex = 5;
            // 
            // TransactionCostsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 274);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(513, 263);
            this.Name = "TransactionCostsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AGRIGRID - Transaction Costs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        // Required designer variable.
        private IContainer components = null;
        /// <summary>
        /// Stays true until the constructor has set up the combo, because setting DataSource and
        /// SelectedItem there raises SelectedIndexChanged; the handler returns early while this is
        /// set.
        /// </summary>
        private bool init = true;

        public TransactionCostsForm()
        {
            InitializeComponent();

            try
            {
                PaymentCalculation pc = Settings.Default.currentCalculation;
                Text = "Transaction Costs for " + pc.Description;

                // The combo lists every TransCostMode value, so its items are boxed enum values,
                // which is what the cast in the change handler expects.
                tcModeCombo.DataSource = Enum.GetValues(typeof (PaymentCalculation.TransCostMode));
                tcModeCombo.SelectedItem = Settings.Default.currentCalculation.TCMode;
                UpdateTCList(Settings.Default.currentCalculation.TransCosts);

                init = false;
            }
            catch (Exception ex)
            {
                // Any failure while loading the current calculation is reported and the form is
                // closed rather than shown half-filled.
                MessageBox.Show(
                    "An error occured while initialising transaction cost data: " + ex.Message);
                Close();
            }
        }

        /// <summary>
        /// Adds one row per cost, using tc.ToString(), in list order, so a list box index is also
        /// the index into TransCosts; delete and edit both rely on this.
        /// </summary>
        private void UpdateTCList(List<TransactionCost> tcList)
        {
            tcListBox.Items.Clear();
            foreach (TransactionCost tc in Settings.Default.currentCalculation.TransCosts)
            {
                tcListBox.Items.Add(tc.ToString());
            }
        }

        private void tcModeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // during form load exit with no action
            if (init)
            {
                return;
            }

            PaymentCalculation pc = Settings.Default.currentCalculation;
            // Reads the mode from Items at SelectedIndex rather than SelectedItem, giving the
            // boxed enum chosen in the GUI.
            PaymentCalculation.TransCostMode guiMode = (PaymentCalculation.TransCostMode)tcModeCombo.Items[tcModeCombo.SelectedIndex];

            // exit with no action if guimode is equiv to pc mode
            if (pc.TCMode == guiMode)
            {
                return;
            }
            else
            {
                // if transaction costs list is currently empty OR
                // the user has agreed to proceed with change in mode, then perform change
                if (pc.TransCosts.Count == 0)
                {
                    // An empty list loses nothing, so the mode is switched without asking.
                    PerformModeChange(pc, guiMode);
                }
                else if (MessageBox.Show("Switching mode will cause existing transaction costs to be deleted.  " +
                    "Do you wish to proceed with mode change?", "Are you sure?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    PerformModeChange(pc, guiMode);
                }
                else
                {
                    // Puts the combo back on the calculation's mode. This raises
                    // SelectedIndexChanged again, but that call finds pc.TCMode equal to the GUI
                    // mode and returns at once.
                    tcModeCombo.SelectedItem = tcModeCombo.Items[tcModeCombo.Items.IndexOf(pc.TCMode)];
                }
            }
        }

        /// <summary>
        /// Sets the new mode, then empties the list, as the confirmation message warned, and
        /// redraws the now empty list box.
        /// </summary>
        private void PerformModeChange(PaymentCalculation pc, PaymentCalculation.TransCostMode guiMode)
        {
            pc.TCMode = guiMode;
            Settings.Default.currentCalculation.TransCosts.Clear();
            UpdateTCList(pc.TransCosts);
        }

        private void AddFixTC(List<TransactionCost> tcList, FixedTransCost tc)
        {
            tcList.Add(tc);
        }

        /// <summary>
        /// Adds the cost only if the sum of all existing percentages plus the new one is at most
        /// 20. For example, with 12 and 5 already present, adding 3 gives 20 and is accepted, while
        /// adding 4 gives 21 and is refused with a message, leaving the list unchanged.
        /// </summary>
        private void AddPctTC(List<TransactionCost> tcList, PctTransCost tc)
        {
            double total = 0;
            // Each existing entry is cast to PctTransCost, so this expects the list to hold
            // percentage costs only, which this handler reaches only in Percent mode.
            foreach (PctTransCost x in tcList)
            {
                total += x.Value;
            }

            if (total + tc.Value <= 20)
            {
                tcList.Add(tc);
            }
            else
            {
                MessageBox.Show("Unable to add this transaction cost since it would exceed the overall 20% limit");
            }
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            if (tcListBox.SelectedIndex != -1)
            {
                PaymentCalculation pc = Settings.Default.currentCalculation;
                // Removes at the list box index, which matches the list position because
                // UpdateTCList keeps the same order.
                pc.TransCosts.RemoveAt(tcListBox.SelectedIndex);
                UpdateTCList(pc.TransCosts);
            }
            else
            {
                MessageBox.Show("Cannot delete - no transaction cost selected.");
            }
        }

        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            Validate();
        }

        private void newTCBtn_Click(object sender, EventArgs e)
        {
            PaymentCalculation pc = Settings.Default.currentCalculation;
            try
            {
                TransCostSubForm tcsf = new TransCostSubForm(pc.TCMode);
                // This form is hidden while the modal editor runs and shown again once the editor
                // has been disposed.
                Hide();
                tcsf.ShowDialog();

                if (tcsf.DialogResult == DialogResult.OK)
                {
                    // The editor's formDataTC is cast to the cost type of the current mode;
                    // percent costs go through the 20% check, fixed costs are added directly.
                    if (pc.TCMode == PaymentCalculation.TransCostMode.Percent)
                    {
                        AddPctTC(pc.TransCosts, (PctTransCost)tcsf.formDataTC);
                    }
                    else
                    {
                        AddFixTC(pc.TransCosts, (FixedTransCost)tcsf.formDataTC);
                    }

                    UpdateTCList(pc.TransCosts);
                }
                tcsf.Dispose();

                Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while running transaction costs editor: " + ex.Message);
            }
        }

        private void editTCBtn_Click(object sender, EventArgs e)
        {
            PaymentCalculation pc = Settings.Default.currentCalculation;
            try
            {
                if (tcListBox.SelectedIndex != -1)
                {
                    // The selected cost object itself is handed to the editor. On OK this handler
                    // adds or replaces nothing and only redraws the list.
                    TransactionCost selectedTC = pc.TransCosts[tcListBox.SelectedIndex];

                    TransCostSubForm tcsf = new TransCostSubForm(pc.TCMode, selectedTC);
                    Hide();
                    tcsf.ShowDialog();

                    if (tcsf.DialogResult == DialogResult.OK)
                    {
                        UpdateTCList(pc.TransCosts);
                    }
                    tcsf.Dispose();

                    Show();
                }
                else
                {
                    MessageBox.Show("Cannot edit - no transaction cost selected.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while running transaction costs editor: " + ex.Message);
            }
        }

        private void backBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void nextBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled and hidden while RDLimitForm runs modally, and re-enabled and shown
                // only if that form does not return Ignore.
                Enabled = false;

                Hide();
                RDLimitForm rdf = new RDLimitForm();
                rdf.ShowDialog();
                if (rdf.DialogResult == DialogResult.Ignore)
                {
                    // An Ignore result from the next step is passed on as this form's own
                    // DialogResult before closing, so whoever opened this form sees the same
                    // outcome.
                    DialogResult = DialogResult.Ignore;
                    Close();
                }
                else
                {
                    Enabled = true;
                    Show();
                }
                rdf.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while running RD limit editor: " + ex.Message);
            }
        }

        // save grid design to current filename - displays confirmation dialog if not found
        private void saveGridBtn_Click(object sender, EventArgs e)
        {
            saveGrid(sender, e);
        }

        // save grid design to user-selected filename
        private void saveAsBtn_Click(object sender, EventArgs e)
        {
            saveAsGrid(sender, e);
        }
    }
}
