using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms
{
    /// <summary>
    /// Read-only view of the results of every payment calculation of the current grid, all
    /// amounts in the grid's calculation currency.
    /// </summary>
    public class GridOutputForm : BaseGridForm
    {
        private DataGridView outputGrid;
        private FlowLayoutPanel buttonPanel;
        private Button backBtn;
        private Grid.Currencies cur;

        private void InitializeComponent()
        {
            outputGrid = new DataGridView();
            buttonPanel = new FlowLayoutPanel();
            backBtn = new Button();
            SuspendLayout();
            outputGrid.Dock = DockStyle.Fill;
            outputGrid.ReadOnly = true;
            outputGrid.AllowUserToAddRows = false;
            outputGrid.AllowUserToDeleteRows = false;
            outputGrid.RowHeadersVisible = false;
            outputGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            outputGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            outputGrid.Columns.AddRange(new DataGridViewColumn[] {
                CreateDGVTextColumn("Item", false, true), CreateDGVTextColumn("Baseline", false, true),
                CreateDGVTextColumn("Commitment", false, true), CreateDGVTextColumn("Additional / Amount", false, true) });
            outputGrid.Columns[0].FillWeight = 160;
            backBtn.BackColor = Color.Azure;
            backBtn.Text = "Back";
            backBtn.UseVisualStyleBackColor = false;
            backBtn.Click += new EventHandler(backBtn_Click);
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 33;
            buttonPanel.Controls.Add(backBtn);
            ClientSize = new Size(900, 600);
            Controls.Add(outputGrid);
            Controls.Add(buttonPanel);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "AGRIGRID - Grid Outputs";
            Shown += new EventHandler(GridOutputForm_Shown);
            ResumeLayout(false);
        }

        /// <summary>
        /// Builds the rows for Settings.Default.currentGrid; a grid with no payment calculation
        /// shows a message and leaves the result Abort, so the caller does not show the form.
        /// </summary>
        public GridOutputForm()
        {
            InitializeComponent();
            Grid g = Settings.Default.currentGrid;
            if (g.PaymentCalcs.Count == 0)
            {
                MessageBox.Show("The grid has no payment calculation to show.");
                DialogResult = DialogResult.Abort;
                return;
            }
            cur = g.CalcCurrency;
            Text = "AGRIGRID - Grid Outputs (" + cur + ")";
            foreach (PaymentCalculation pc in g.PaymentCalcs)
                AddCalculation(pc);
        }

        private void AddCalculation(PaymentCalculation pc)
        {
            AddRow(Color.LightSteelBlue, pc.Description);
            AddRow(Color.Empty, "RD commitments: " + string.Join("; ", pc.RDCommitments));
            AddRow(Color.Empty, "Regulations: " + string.Join("; ", pc.Regulations));
            // a combination's slot is the index of its leaf among all leaves
            List<MyTreeNode<bool>> leaves = pc.Diffs.DiffComboTree.GetAllLeafNodes();
            foreach (MyTreeNode<bool> leaf in GetCombinations(pc, DiffCollection.DiffSelectMode.Calc))
            {
                int slot = leaves.IndexOf(leaf);
                AddRow(Color.LightCyan, "Combination: " + GetCombinationName(pc, leaf));
                AddComponents(pc.Components, slot, 0);
                decimal basePay = pc.Components.ValuesList[slot].AdditionalCommitment.Value.GetAmount(cur);
                decimal costs = TransactionCosts(pc, basePay);
                decimal limit = RDLimit(pc, leaf);
                AddRow(Color.Empty, "Base payment", "", "", Amount(basePay));
                AddRow(Color.Empty, "Transaction costs (" + pc.TCMode + ")", "", "", Amount(costs));
                AddRow(Color.Empty, "RD limit", "", "", limit > 0 ? Amount(limit) : "None");
                AddRow(Color.LightGreen, "Payment", "", "", Amount(Payment(basePay, costs, limit)));
            }
        }

        /// <summary>
        /// One row per in-use component of the tree, indented by depth.
        /// </summary>
        private void AddComponents(FadnComponent fc, int slot, int depth)
        {
            if (fc.InUse)
            {
                ValueInstanceSlot v = fc.ValuesList[slot];
                AddRow(Color.Empty, new string(' ', 4 * depth) + fc.Title,
                    ValueText(v.Baseline), ValueText(v.Commitment), ValueText(v.AdditionalCommitment));
            }
            foreach (FadnComponent sub in fc.PositiveSubComponents)
                AddComponents(sub, slot, depth + 1);
            foreach (FadnComponent sub in fc.NegativeSubComponents)
                AddComponents(sub, slot, depth + 1);
        }

        private void AddRow(Color back, params string[] vals)
        {
            DataGridViewRow row = new DataGridViewRow();
            for (int i = 0; i < outputGrid.Columns.Count; i++)
                CreateDGVTextCell(row, i < vals.Length ? vals[i] : "", true);
            if (back != Color.Empty)
                row.DefaultCellStyle.BackColor = back;
            outputGrid.Rows.Add(row);
        }

        private string ValueText(GridValueElem gve)
        {
            return gve.SubMaskProp != null ? gve.GetRecursiveValueString(cur) : Amount(gve.Value.GetAmount(cur));
        }

        private string Amount(decimal val)
        {
            return TwoDecimalPlaces(val).ToString("0.00");
        }

        /// <summary>
        /// Fixed mode: the sum of the amounts; Percent mode: the sum of the percentages of the
        /// base payment.
        /// </summary>
        private decimal TransactionCosts(PaymentCalculation pc, decimal basePay)
        {
            decimal sum = 0;
            foreach (TransactionCost tc in pc.TransCosts)
            {
                if (pc.TCMode == PaymentCalculation.TransCostMode.Fixed)
                    sum += ((FixedTransCost)tc).Value.GetAmount(cur);
                else
                    sum += basePay * (decimal)((PctTransCost)tc).Value / 100;
            }
            return sum;
        }

        /// <summary>
        /// The RD limit of the RD-limit combination matching a Calc leaf: per category the leaf's
        /// element when it is selected for the limit, else the first element selected for the
        /// limit, else the first element.
        /// </summary>
        private decimal RDLimit(PaymentCalculation pc, MyTreeNode<bool> leaf)
        {
            DiffCollection.DiffSelectMode mode = DiffCollection.DiffSelectMode.RDLimit;
            List<int> path = leaf.GetElementIndexesInPath();
            int[] limitPath = new int[path.Count];
            for (int i = 0; i < path.Count; i++)
            {
                int e = path[i];
                if (!pc.Diffs.GetSelection(mode, i, e))
                {
                    e = 0;
                    for (int j = pc.Diffs.GetNumberOfElements(mode, i) - 1; j >= 0; j--)
                        if (pc.Diffs.GetSelection(mode, i, j))
                            e = j;
                }
                limitPath[i] = e;
            }
            int index = path.Count == 0 ? 0 : pc.Diffs.GetLeafNodeIndex(limitPath);
            return pc.Components.ValuesList[index].RDLimit.GetAmount(cur);
        }

        private decimal Payment(decimal basePay, decimal costs, decimal limit)
        {
            decimal pay = basePay + costs;
            return limit > 0 && pay > limit ? limit : pay;
        }

        // rows holding a sub-mask description are sized to its lines once the grid is laid out;
        // Mono measures them unwrapped and draws a line short, so they get their wrapped height
        // and a line more
        private void GridOutputForm_Shown(object sender, EventArgs e)
        {
            outputGrid.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
            foreach (DataGridViewRow row in outputGrid.Rows)
                foreach (DataGridViewCell cell in row.Cells)
                    if (Convert.ToString(cell.Value).Contains("\n"))
                        row.Height = Math.Max(row.Height, TextRenderer.MeasureText(Convert.ToString(cell.Value), outputGrid.Font,
                            new Size(cell.OwningColumn.Width, 0), TextFormatFlags.WordBreak).Height + outputGrid.Font.Height);
            outputGrid.ClearSelection();
        }

        private void backBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
