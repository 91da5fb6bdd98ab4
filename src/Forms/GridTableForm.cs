/*
 * Lets the user pick one combination of differentiation elements for
 * Settings.Default.currentCalculation. For each in-use component, the user can edit the baseline
 * and commitment values and the data sources held in that combination's value slot. Changing the
 * combo rebuilds the rows from the component tree, and ShowValues fills them from the slot given
 * by SlotIndex. Every edit writes into that slot and calls ShowValues again so derived values
 * refresh. A value is either typed or worked out from a copy of a library sub-mask, and both paths
 * go through SetValue, which recalculates the additional commitment and the parent components.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms
{
    /// <summary>
    /// Second window of the calculation chain: the baseline and commitment values of the
    /// components in use of Settings.Default.currentCalculation, one combination of
    /// differentiation elements at a time, and the additional commitment they give.
    /// </summary>
    public class GridTableForm : BaseGridForm
    {
        private ComboBox comboCombo;
        private DataGridView valuesGrid;
        private ContextMenuStrip subMaskMenu;
        private Button backBtn;
        private Button nextBtn;
        private Button saveGridBtn;
        private Button saveAsBtn;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel topPanel;
        private FlowLayoutPanel buttonPanel;

        // Columns of the value grid
        private const int CompCol = 0, BaseCol = 1, BaseSrcCol = 2, BaseSmCol = 3,
            CommitCol = 4, CommitSrcCol = 5, CommitSmCol = 6, AddCol = 7;

        private void InitializeComponent()
        {
            comboCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
            comboCombo.SelectedIndexChanged += comboCombo_SelectedIndexChanged;
            valuesGrid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            valuesGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            valuesGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            valuesGrid.Columns.AddRange(new DataGridViewColumn[] {
                CreateDGVTextColumn("Component", false, true),
                CreateDGVTextColumn("Baseline", false, false),
                CreateDGVTextColumn("Baseline data source", false, false),
                CreateDGVButtonColumn("Sub-mask", false, false),
                CreateDGVTextColumn("Commitment", false, false),
                CreateDGVTextColumn("Commitment data source", false, false),
                CreateDGVButtonColumn("Sub-mask", false, false),
                CreateDGVTextColumn("Additional commitment", false, true) });
            valuesGrid.Columns[CompCol].FillWeight = 200;
            valuesGrid.Columns[BaseSmCol].FillWeight = 60;
            valuesGrid.Columns[CommitSmCol].FillWeight = 60;
            valuesGrid.CellEndEdit += valuesGrid_CellEndEdit;
            valuesGrid.CellContentClick += valuesGrid_CellContentClick;
            subMaskMenu = new ContextMenuStrip();
            backBtn = CreateButton("< Back", Color.Azure, backBtn_Click);
            nextBtn = CreateButton("Next >", Color.Azure, nextBtn_Click);
            saveGridBtn = CreateButton("Save", Color.LightGreen, saveGridBtn_Click);
            saveAsBtn = CreateButton("Save As", Color.LightGreen, saveAsBtn_Click);

            topPanel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            topPanel.Controls.Add(new Label { Text = "Combination", AutoSize = true, Margin = new Padding(3, 6, 3, 0) });
            topPanel.Controls.Add(comboCombo);
            buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            buttonPanel.Controls.AddRange(new Control[] { backBtn, nextBtn, saveGridBtn, saveAsBtn });
            tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3 };
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            tableLayoutPanel1.Controls.Add(topPanel, 0, 0);
            tableLayoutPanel1.Controls.Add(valuesGrid, 0, 1);
            tableLayoutPanel1.Controls.Add(buttonPanel, 0, 2);

            ClientSize = new Size(960, 420);
            MinimumSize = new Size(600, 300);
            Controls.Add(tableLayoutPanel1);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "AGRIGRID - Grid Table";
        }

        // The combinations matching the calculation's Calc selection, in the order of the combo
        private List<MyTreeNode<bool>> combos;

        public GridTableForm()
        {
            InitializeComponent();
            PaymentCalculation pc = Settings.Default.currentCalculation;
            Text = "Grid Table for " + pc.Description + " (" + Settings.Default.currentGrid.CalcCurrency + ")";
            // Setting index 0 below needs at least one Calc combination in the combo.
            combos = GetCombinations(pc, DiffCollection.DiffSelectMode.Calc);
            foreach (MyTreeNode<bool> leaf in combos)
                comboCombo.Items.Add(GetCombinationName(pc, leaf));
            // selecting the first combination builds the rows
            comboCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// The value slot of the chosen combination: its leaf's index among all leaves.
        /// </summary>
        private int SlotIndex
        {
            // combos holds only the Calc-selected leaves, while value lists hold one slot per leaf
            // of the whole tree, so the combo position is mapped to the leaf's position among all
            // leaves. For example, if the second selected leaf is the fifth leaf of the tree, the
            // slot is 4.
            get { return Settings.Default.currentCalculation.Diffs.DiffComboTree.GetAllLeafNodes().IndexOf(combos[comboCombo.SelectedIndex]); }
        }

        private void comboCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps one row per in-use component, and ShowValues then fills them
            // for the new slot.
            valuesGrid.Rows.Clear();
            AddRows(Settings.Default.currentCalculation.Components, 0);
            ShowValues();
        }

        /// <summary>
        /// One row per component in use, in tree order, indented by depth. Only an allowed
        /// component's values, data sources and sub-masks can be changed; the others show
        /// values derived from their sub-components.
        /// </summary>
        private void AddRows(FadnComponent fc, int depth)
        {
            if (fc.InUse)
            {
                // The Tag ties the row to its component, which ShowValues and the edit handlers
                // read back.
                DataGridViewRow row = new DataGridViewRow { Tag = fc };
                CreateDGVTextCell(row, new string(' ', 4 * depth) + fc.ToString(), true);
                for (int col = BaseCol; col <= AddCol; col++)
                {
                    // Allowed components get sub-mask buttons. Read-only text cells go to every
                    // cell of a disallowed row, to the additional commitment column, and to the
                    // sub-mask cells of a disallowed row.
                    if ((col == BaseSmCol || col == CommitSmCol) && fc.Allowed)
                        CreateDGVButtonCell(row, "Sub-mask");
                    else
                        CreateDGVTextCell(row, "", !fc.Allowed || col == AddCol || col == BaseSmCol || col == CommitSmCol);
                }
                if (!fc.Allowed)
                    row.DefaultCellStyle.BackColor = Color.WhiteSmoke;
                valuesGrid.Rows.Add(row);
            }
            // Sub-components are visited even when this component is not in use, so an in-use
            // child still gets a row, indented by its depth in the tree.
            foreach (FadnComponent sub in fc.PositiveSubComponents)
                AddRows(sub, depth + 1);
            foreach (FadnComponent sub in fc.NegativeSubComponents)
                AddRows(sub, depth + 1);
        }

        // Puts the chosen combination's values, data sources and tool tips in the rows.
        private void ShowValues()
        {
            // Read once, since SlotIndex rescans all leaves on each call.
            int slotIndex = SlotIndex;
            foreach (DataGridViewRow row in valuesGrid.Rows)
            {
                ValueInstanceSlot slot = ((FadnComponent)row.Tag).ValuesList[slotIndex];
                ShowValue(row.Cells[BaseCol], slot.Baseline);
                ShowValue(row.Cells[CommitCol], slot.Commitment);
                ShowValue(row.Cells[AddCol], slot.AdditionalCommitment);
                row.Cells[BaseSrcCol].Value = slot.Baseline.DataSource;
                row.Cells[CommitSrcCol].Value = slot.Commitment.DataSource;
            }
        }

        private void ShowValue(DataGridViewCell cell, GridValueElem gve)
        {
            cell.Value = Amount(gve);
            cell.ToolTipText = CreateGridCompToolTip(gve, null);
        }

        private string Amount(GridValueElem gve)
        {
            // The "0.##" format drops trailing zeros, so 12.50 shows as 12.5 and 3.00 as 3. The
            // edit handler compares typed text with this same string.
            return TwoDecimalPlaces(gve.Value.GetAmount(Settings.Default.currentGrid.CalcCurrency)).ToString("0.##");
        }

        // The value element that a column of a row shows or edits.
        private GridValueElem ValueElem(FadnComponent fc, int col)
        {
            ValueInstanceSlot slot = fc.ValuesList[SlotIndex];
            // Each sub-mask column follows its value and source columns, so columns up to
            // BaseSmCol belong to the baseline and later ones to the commitment.
            return col <= BaseSmCol ? slot.Baseline : slot.Commitment;
        }

        private void valuesGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            FadnComponent fc = (FadnComponent)valuesGrid.Rows[e.RowIndex].Tag;
            object cellValue = valuesGrid[e.ColumnIndex, e.RowIndex].Value;
            // A cleared cell gives null, read as empty text: an empty data source, or a value
            // refused as not a number.
            string text = cellValue == null ? "" : cellValue.ToString().Trim();
            if (e.ColumnIndex == BaseSrcCol || e.ColumnIndex == CommitSrcCol)
            {
                ValueElem(fc, e.ColumnIndex).DataSource = text;
            }
            else if (e.ColumnIndex == BaseCol || e.ColumnIndex == CommitCol)
            {
                GridValueElem gve = ValueElem(fc, e.ColumnIndex);
                decimal val;
                if (!decimal.TryParse(text, out val))
                    MessageBox.Show("The value entered is not a number.");
                else if (text != Amount(gve)) // a value left as shown keeps its sub-mask
                    SetValue(fc, gve, val, null);
            }
            // Runs after every edit, refused ones too, so the cell shows the stored value again
            // along with any newly derived values.
            ShowValues();
        }

        /// <summary>
        /// Sets a leaf value in the grid's currency, recalculates its additional commitment and
        /// the values of the components above it. The sub-mask is put on the value afterwards,
        /// since a typed value has none.
        /// </summary>
        private void SetValue(FadnComponent fc, GridValueElem gve, decimal val, SubMask sm)
        {
            Grid grid = Settings.Default.currentGrid;
            // The amount is stored before the additional commitment is recalculated, and that
            // happens before the parent totals update. A root component has no parent to update.
            gve.Value.SetAmount(val, grid.CalcCurrency);
            fc.ValuesList[SlotIndex].CalcAdditionalCommitment(fc);
            if (fc.Parent != null)
                fc.Parent.UpdateValues(grid.CalcCurrency);
            gve.SubMaskProp = sm;
        }

        // A sub-mask button offers the library's sub-masks to work the value out with.
        private void valuesGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (row -1) and clicks in other columns are ignored. A disallowed row has
            // text cells in the sub-mask columns, and clicks on them still reach this handler,
            // hence the Allowed check.
            if (e.RowIndex < 0 || (e.ColumnIndex != BaseSmCol && e.ColumnIndex != CommitSmCol))
                return;
            FadnComponent fc = (FadnComponent)valuesGrid.Rows[e.RowIndex].Tag;
            if (!fc.Allowed)
                return;
            List<SubMask> subMasks = Settings.Default.currentLibrary.SubMasks;
            if (subMasks.Count == 0)
            {
                MessageBox.Show("The library has no sub-masks.");
                return;
            }
            GridValueElem gve = ValueElem(fc, e.ColumnIndex);
            subMaskMenu.Items.Clear();
            foreach (SubMask sm in subMasks)
            {
                // Each menu item's handler captures the component, the value element and its own
                // sub-mask.
                SubMask chosen = sm;
                subMaskMenu.Items.Add(sm.Title, null, (s, a) => ApplySubMask(fc, gve, chosen));
            }
            subMaskMenu.Show(Cursor.Position);
        }

        // Asks the element values of a copy of the library sub-mask and puts its result on the value.
        private void ApplySubMask(FadnComponent fc, GridValueElem gve, SubMask sm)
        {
            try
            {
                // The dialog and SetValue get the clone, not the library entry, so the value keeps
                // the filled-in clone as its sub-mask.
                SubMask copy = (SubMask)sm.Clone();
                // The value is set only when the dialog returns OK and Evaluate also succeeds,
                // with Result cast to decimal.
                if (new SubMaskForm(copy).ShowDialog() == DialogResult.OK && copy.Evaluate())
                {
                    SetValue(fc, gve, (decimal)copy.Result, copy);
                    ShowValues();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while running sub-mask editor: " + ex.Message);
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
                // Failures while building or showing the transaction costs form are reported here
                // instead of leaving this form.
                ShowNextInChain(new TransactionCostsForm());
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while running transaction costs editor: " + ex.Message);
            }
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
