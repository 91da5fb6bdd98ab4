/*
 * Lets the user choose which elements of each applied category split the current calculation's RD
 * limit, and edit one limit per resulting combination. The check boxes write into the
 * calculation's DiffCollection in RDLimit mode and rebuild the grid. The grid's rows are matched
 * to slots through the leaves of the combination tree. Each edited cell is parsed and stored in
 * the Money value of that leaf's slot in the root component's values list, in the grid's
 * calculation currency.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms
{
    /// <summary>
    /// Last window of the calculation chain: picks the elements the RD limit is differentiated by
    /// and takes one RD limit per matching combination, kept in the root component's slot of
    /// that combination.
    /// </summary>
    public class RDLimitForm : BaseGridForm
    {
        private FlowLayoutPanel catPanel;
        private DataGridView limitGrid;
        private Button backBtn;
        private Button finishBtn;
        private Button saveGridBtn;
        private Button saveAsBtn;

        /// <summary>
        /// The calculation is read once, when the form is made, so a later change to the current
        /// calculation in the settings does not reach this form.
        /// </summary>
        private PaymentCalculation pc = Settings.Default.currentCalculation;

        private void InitializeComponent()
        {
            catPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            limitGrid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            limitGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            limitGrid.CellEndEdit += new DataGridViewCellEventHandler(limitGrid_CellEndEdit);
            backBtn = CreateButton("< Back", Color.Azure, backBtn_Click);
            finishBtn = CreateButton("Finish", Color.Azure, finishBtn_Click);
            saveGridBtn = CreateButton("Save", Color.LightGreen, saveGridBtn_Click);
            saveAsBtn = CreateButton("Save As", Color.LightGreen, saveAsBtn_Click);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
            buttons.Controls.AddRange(new Control[] { backBtn, finishBtn, saveGridBtn, saveAsBtn });
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 5 };
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 120F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            table.Controls.Add(new Label { Text = "Differentiate the RD limit by these elements:", AutoSize = true }, 0, 0);
            table.Controls.Add(catPanel, 0, 1);
            table.Controls.Add(new Label { Text = "RD limit of each combination:", AutoSize = true }, 0, 2);
            table.Controls.Add(limitGrid, 0, 3);
            table.Controls.Add(buttons, 0, 4);
            Controls.Add(table);
            ClientSize = new Size(520, 400);
            MinimumSize = new Size(420, 320);
            StartPosition = FormStartPosition.CenterScreen;
        }

        private static Grid.Currencies Currency
        {
            // This is read anew on every use, so the amounts shown and stored follow the grid's
            // calculation currency at that moment.
            get { return Settings.Default.currentGrid.CalcCurrency; }
        }

        /// <summary>
        /// One list of elements per applied category, checked where selected for the RD limit.
        /// </summary>
        public RDLimitForm()
        {
            InitializeComponent();
            Text = "RD Limits for " + pc.Description;
            for (int i = 0; i < pc.DiffCategories.Count; i++)
            {
                // The box's Tag holds its category index, which the check handler passes to the
                // DiffCollection.
                CheckedListBox box = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Tag = i };
                for (int k = 0; k < pc.DiffCategories[i].Elements.Count; k++)
                    box.Items.Add(pc.DiffCategories[i].Elements[k], pc.Diffs.GetSelection(DiffCollection.DiffSelectMode.RDLimit, i, k));
                // attached after filling, so that filling selects nothing
                box.ItemCheck += new ItemCheckEventHandler(elemBox_ItemCheck);
                GroupBox group = new GroupBox { Text = pc.DiffCategories[i].Title, Size = new Size(160, 110) };
                group.Controls.Add(box);
                catPanel.Controls.Add(group);
            }
            limitGrid.Columns.Add(CreateDGVTextColumn("Combination", false, true));
            limitGrid.Columns.Add(CreateDGVTextColumn("RD limit (" + Currency + ")", false, false));
            FillGrid();
        }

        /// <summary>
        /// One row per RD-limit combination; the row's Tag is the index of its value slot.
        /// </summary>
        private void FillGrid()
        {
            limitGrid.Rows.Clear();
            List<MyTreeNode<bool>> leaves = pc.Diffs.DiffComboTree.GetAllLeafNodes();
            foreach (MyTreeNode<bool> leaf in GetCombinations(pc, DiffCollection.DiffSelectMode.RDLimit))
            {
                // A combination's slot is its leaf's position among all leaves of the combination
                // tree, which is also the index into the root component's values list. For
                // example, the third leaf uses ValuesList[2].
                int slot = leaves.IndexOf(leaf);
                DataGridViewRow row = new DataGridViewRow { Tag = slot };
                CreateDGVTextCell(row, GetCombinationName(pc, leaf), true);
                // Amounts show with two decimals, so 7.5 appears as 7.50 in a culture with a point
                // as the decimal separator.
                CreateDGVTextCell(row, pc.Components.ValuesList[slot].RDLimit.GetAmount(Currency).ToString("0.00"), false);
                limitGrid.Rows.Add(row);
            }
        }

        private void elemBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            int cat = (int)((Control)sender).Tag;
            if (e.NewValue == CheckState.Checked)
                pc.Diffs.SelectElement(DiffCollection.DiffSelectMode.RDLimit, cat, e.Index);
            else
                pc.Diffs.DeselectElement(DiffCollection.DiffSelectMode.RDLimit, cat, e.Index);
            // The selection has already changed when the grid is rebuilt, even though the box
            // shows the new check only after this event.
            FillGrid();
        }

        private void limitGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = limitGrid.Rows[e.RowIndex];
            Money limit = pc.Components.ValuesList[(int)row.Tag].RDLimit;
            decimal value;
            // Parsing uses the current culture. A value such as "abc" fails and leaves the stored
            // limit unchanged, and the cell is then reset to the old amount.
            if (decimal.TryParse(Convert.ToString(row.Cells[1].Value), out value))
                limit.SetAmount(value, Currency);
            else
                MessageBox.Show("The RD limit must be a number.");
            // shows the kept amount, the old one after a refusal
            row.Cells[1].Value = limit.GetAmount(Currency).ToString("0.00");
        }

        private void backBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        // ends the chain: each window before passes Ignore on and closes
        private void finishBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Ignore;
            Close();
        }

        private void saveGridBtn_Click(object sender, EventArgs e)
        {
            saveGrid(sender, e);
        }

        private void saveAsBtn_Click(object sender, EventArgs e)
        {
            saveAsGrid(sender, e);
        }
    }
}
