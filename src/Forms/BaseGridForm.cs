using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

/**********************************
 * Part of form that is common among the 3 grid input forms,
 * and other commonalities,
 * such as saving grid files
 * * *******************************/

namespace AGRIGRID.Forms
{
    public partial class BaseGridForm : Form
    {

        /********** Methods *****************************************************/

        public BaseGridForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Save as a grid file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void saveAsGrid(object sender, EventArgs e)
        {
            try
            {
                Grid g = Properties.Settings.Default.currentGrid;
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // Starts the dialog in the folder of the last grid path; otherwise the dialog
                // picks its own folder.
                if (!string.IsNullOrWhiteSpace(Properties.Settings.Default.gridPath))
                    saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(Properties.Settings.Default.gridPath);
                saveFileDialog.Filter = "AGRIGRID Grid files (*.agg)|*.agg";
                // FilterIndex is one-based, so 1 selects the only filter.
                saveFileDialog.FilterIndex = 1;
                // Cancelling leaves both the stored path and the file untouched.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen path is stored before Save runs, so it is kept even when Save
                    // throws.
                    Properties.Settings.Default.gridPath = saveFileDialog.FileName;
                    g.Save(saveFileDialog.FileName);
                }
                saveFileDialog.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while saving (save as) grid file: " + ex.Message);
            }
        }

        /// <summary>
        /// Save current grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void saveGrid(object sender, EventArgs e)
        {
            try
            {
                // A path ending in a directory separator has an empty file name, so it also falls
                // back to the save-as dialog instead of writing.
                if (Properties.Settings.Default.gridPath == null || Properties.Settings.Default.gridPath == ""
                   || System.IO.Path.GetFileName(Properties.Settings.Default.gridPath) == "")
                {
                    // Unlike the direct save below, this path shows no confirmation message after
                    // saving.
                    this.saveAsGrid(sender, e);
                }
                else
                {
                    Grid g = Properties.Settings.Default.currentGrid;
                    g.Save(Properties.Settings.Default.gridPath);
                    // Shown only after Save returns without throwing.
                    MessageBox.Show("Saved to " + Properties.Settings.Default.gridPath);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported to the user and not rethrown, so callers never see them.
                MessageBox.Show("An error occurred while saving grid file: " + ex.Message);
            }
        }

        /// <summary>
        /// Create DGV text column header
        /// </summary>
        /// <param name="header"></param>
        /// <param name="sortable"></param>
        /// <param name="readOnly"></param>
        /// <returns></returns>
        protected DataGridViewTextBoxColumn CreateDGVTextColumn(string header, bool sortable, bool readOnly)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = header;
            col.ReadOnly = readOnly;
            col.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            if (!sortable)
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            return col;
        }

        /// <summary>
        /// Create DGV button column header
        /// </summary>
        /// <param name="header"></param>
        /// <param name="sortable"></param>
        /// <param name="readOnly"></param>
        /// <returns></returns>
        protected DataGridViewButtonColumn CreateDGVButtonColumn(string header, bool sortable, bool readOnly)
        {
            DataGridViewButtonColumn col = new DataGridViewButtonColumn();
            col.HeaderText = header;
            // Button cells show this text only when UseColumnTextForButtonValue is set; otherwise
            // they show their own values.
            col.Text = header;
            col.ReadOnly = readOnly;
            if (!sortable)
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            return col;
        }

        /// <summary>
        /// Create DGV text cell
        /// </summary>
        /// <param name="row"></param>
        /// <param name="val"></param>
        /// <param name="readOnly"></param>
        /// <param name="tooltip"></param>
        /// <returns></returns>
        protected DataGridViewTextBoxCell CreateDGVTextCell(DataGridViewRow row, string val, bool readOnly, string tooltip)
        {
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            // The cell is added to the row before its value is set, and the row owns it from then
            // on.
            row.Cells.Add(cell);
            cell.Value = val;
            cell.ReadOnly = readOnly;
            // A null tooltip leaves the cell's default empty tooltip.
            if (tooltip != null)
                cell.ToolTipText = tooltip;
            return cell;
        }

        /// <summary>
        /// Version of CreateDGVTextCell with no tooltip
        /// </summary>
        /// <param name="row"></param>
        /// <param name="val"></param>
        /// <param name="readOnly"></param>
        /// <returns></returns>
        protected DataGridViewTextBoxCell CreateDGVTextCell(DataGridViewRow row, string val, bool readOnly)
        {
            return CreateDGVTextCell(row, val, readOnly, null);
        }

        /// <summary>
        /// Create DGV button (pick) cell
        /// </summary>
        /// <param name="row"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        protected DataGridViewButtonCell CreateDGVButtonCell(DataGridViewRow row, string val)
        {
            DataGridViewButtonCell cell = new DataGridViewButtonCell();
            row.Cells.Add(cell);
            cell.Value = val;
            cell.Style.BackColor = Color.LightYellow;
            return cell;
        }

        /// <summary>
        /// Round to two decimal places.
        /// Used when changing units
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        protected decimal TwoDecimalPlaces(decimal val)
        {
            // decimal.Round rounds midpoints to even, so 2.345 gives 2.34 and 2.355 gives 2.36.
            return decimal.Round(val, 2);
        }

        /// <summary>
        /// Create a button of the given colour that calls the handler when clicked
        /// </summary>
        internal static Button CreateButton(string text, Color colour, EventHandler click)
        {
            Button b = new Button { Text = text, BackColor = colour, UseVisualStyleBackColor = false, AutoSize = true };
            b.Click += click;
            return b;
        }

        /// <summary>
        /// Opens the next window of the calculation chain in this one's place. An Ignore result
        /// (Finish at the end of the chain) closes this window too; any other result returns the
        /// user here.
        /// </summary>
        protected void ShowNextInChain(Form next)
        {
            Hide();
            if (next.ShowDialog() == DialogResult.Ignore)
            {
                DialogResult = DialogResult.Ignore;
                Close();
            }
            else
            {
                Show();
            }
            next.Dispose();
        }

        /// <summary>
        /// The leaves of the calculation's combination tree whose path matches the elements
        /// selected in the given mode; a category with no element selected counts by its first.
        /// A leaf's position among all leaves is the index of its value slot.
        /// </summary>
        protected List<MyTreeNode<bool>> GetCombinations(PaymentCalculation pc, DiffCollection.DiffSelectMode mode)
        {
            List<MyTreeNode<bool>> combos = new List<MyTreeNode<bool>>();
            foreach (MyTreeNode<bool> leaf in pc.Diffs.DiffComboTree.GetAllLeafNodes())
            {
                if (leaf.AllNodesInPathMatch(false, true, (int)mode))
                    combos.Add(leaf);
            }
            return combos;
        }

        /// <summary>
        /// Names a combination by the elements on its path, e.g. "Lowland, Arable"; "All" when
        /// the calculation is not differentiated.
        /// </summary>
        protected string GetCombinationName(PaymentCalculation pc, MyTreeNode<bool> leaf)
        {
            List<int> path = leaf.GetElementIndexesInPath();
            List<string> names = new List<string>();
            for (int i = 0; i < path.Count && i < pc.DiffCategories.Count; i++)
                names.Add(pc.DiffCategories[i].Elements[path[i]]);
            return names.Count == 0 ? "All" : string.Join(", ", names);
        }

        /// <summary>
        /// Create DGV tooltip for GridComp for 
        /// GridValueElem (data source, as though grid comp had single value)
        /// and notes
        /// </summary>
        /// <param name="gve"></param>
        /// <param name="notes"></param>
        /// <returns></returns>
        protected string CreateGridCompToolTip(GridValueElem gve, string notes)
        {
            string tooltip = "";
            // Whitespace-only sources count as blank and get the prompt to record one.
            bool blank = (gve.DataSource == null || gve.DataSource.Trim() == "");

            if (!blank)
            {
                tooltip += "Source: " + gve.DataSource.Trim() + "\n";
            }
            else
            {
                // A Source line is always written, so the tooltip is never empty.
                tooltip += "Source: please record the data source for this data value\n";
            }

            //Sub-mask Formula
            blank = gve.SubMaskProp == null || gve.SubMaskProp.GetTextFormula() == "";
            // The formula line appears only when a sub-mask exists with a non-empty formula.
            if (!blank)
            {
                tooltip += "Sub-mask Formula: " + gve.SubMaskProp.GetTextFormula().Trim() + "\n";
            }

            //notes
            blank = notes == null || notes.Trim() == "";
            if (!blank)
            {
                tooltip += "Notes: " + notes.Trim() + "\n";
            }
            // Trim removes the trailing newline, giving e.g. "Source: X\nNotes: Y".
            return tooltip.Trim();
        }

    }
}
