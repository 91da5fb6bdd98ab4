/*
 * Edits the links of the current payment calculation through five lists and a tree, and writes
 * each check or button change straight into that calculation. The constructor fills everything
 * while the init flag is set, so the check events raised by filling change nothing. Commitments
 * and regulations are matched by their text, and the component tree marks whole branches in use.
 * The applied categories are kept in step with the calculation's DiffCollection by index, so the
 * applied list's selected index is also the category index passed to that collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms
{
    /// <summary>
    /// First window of the calculation chain for Settings.Default.currentCalculation: links the
    /// library's RD commitments and regulations, marks the components in use, applies the grid's
    /// available differentiation categories and picks the elements the calculation is
    /// differentiated by.
    /// </summary>
    public class PaymentCalcLinkagesForm : BaseGridForm
    {
        private CheckedListBox commitList;
        private CheckedListBox regList;
        private TreeView compTree;
        private ListBox availList;
        private ListBox appliedList;
        private CheckedListBox elemList;
        private Button applyBtn;
        private Button removeBtn;
        private Button backBtn;
        private Button nextBtn;
        private Button saveGridBtn;
        private Button saveAsBtn;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel buttonPanel;

        // true while the lists and the tree are being filled, so their check events change nothing
        private bool init = true;

        private void InitializeComponent()
        {
            commitList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            regList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            compTree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
            availList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            appliedList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            elemList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
            applyBtn = CreateButton("Apply", Color.LightYellow, applyBtn_Click);
            removeBtn = CreateButton("Remove", Color.LightYellow, removeBtn_Click);
            backBtn = CreateButton("< Back", Color.Azure, backBtn_Click);
            nextBtn = CreateButton("Next >", Color.Azure, nextBtn_Click);
            saveGridBtn = CreateButton("Save", Color.LightGreen, saveGridBtn_Click);
            saveAsBtn = CreateButton("Save As", Color.LightGreen, saveAsBtn_Click);
            commitList.ItemCheck += commitList_ItemCheck;
            regList.ItemCheck += regList_ItemCheck;
            compTree.AfterCheck += compTree_AfterCheck;
            appliedList.SelectedIndexChanged += appliedList_SelectedIndexChanged;
            elemList.ItemCheck += elemList_ItemCheck;

            buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            buttonPanel.Controls.AddRange(new Control[] { backBtn, nextBtn, saveGridBtn, saveAsBtn });

            tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 6 };
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            tableLayoutPanel1.Controls.Add(MakeLabel("RD commitments"), 0, 0);
            tableLayoutPanel1.Controls.Add(MakeLabel("Baseline regulations"), 1, 0);
            tableLayoutPanel1.Controls.Add(MakeLabel("Components in use"), 2, 0);
            tableLayoutPanel1.Controls.Add(commitList, 0, 1);
            tableLayoutPanel1.Controls.Add(regList, 1, 1);
            tableLayoutPanel1.Controls.Add(compTree, 2, 1);
            tableLayoutPanel1.Controls.Add(MakeLabel("Available differentiation"), 0, 2);
            tableLayoutPanel1.Controls.Add(MakeLabel("Applied differentiation"), 1, 2);
            tableLayoutPanel1.Controls.Add(MakeLabel("Differentiated by"), 2, 2);
            tableLayoutPanel1.Controls.Add(availList, 0, 3);
            tableLayoutPanel1.Controls.Add(appliedList, 1, 3);
            tableLayoutPanel1.Controls.Add(elemList, 2, 3);
            tableLayoutPanel1.Controls.Add(applyBtn, 0, 4);
            tableLayoutPanel1.Controls.Add(removeBtn, 1, 4);
            tableLayoutPanel1.Controls.Add(buttonPanel, 0, 5);
            tableLayoutPanel1.SetColumnSpan(buttonPanel, 3);

            ClientSize = new Size(800, 480);
            MinimumSize = new Size(560, 400);
            Controls.Add(tableLayoutPanel1);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "AGRIGRID - Calculation Linkages";
        }

        private Label MakeLabel(string text)
        {
            return new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
        }

        public PaymentCalcLinkagesForm()
        {
            InitializeComponent();
            PaymentCalculation pc = Settings.Default.currentCalculation;
            Library lib = Settings.Default.currentLibrary;
            Text = "Calculation Linkages for " + pc.Description;
            FillLinks(commitList, lib.RDCommitments, pc.RDCommitments);
            FillLinks(regList, lib.Regulations, pc.Regulations);
            foreach (DiffCategory cat in Settings.Default.currentGrid.AvailableDiffs)
                availList.Items.Add(cat);
            compTree.Nodes.Add(MakeNode(pc.Components));
            compTree.ExpandAll();
            UpdateApplied();
            init = false;
        }

        /// <summary>
        /// An item counts as linked when the calculation holds one of the same text, so links
        /// still show after the grid has been saved and opened again.
        /// </summary>
        private void FillLinks<T>(CheckedListBox box, List<T> libList, List<T> linked)
        {
            // checks set after all items are in, as Mono draws only the first otherwise
            foreach (T item in libList)
                box.Items.Add(item);
            // Setting checks raises ItemCheck, which the init flag in the constructor makes
            // harmless. For example, a commitment from a reopened grid is a different object from
            // the library's, but it is still checked when both give the same text.
            for (int i = 0; i < libList.Count; i++)
                box.SetItemChecked(i, linked.Exists(l => l.ToString() == libList[i].ToString()));
        }

        private void Link<T>(List<T> linked, T item, bool on)
        {
            // Removing every entry with the same text first keeps at most one entry per text, so
            // checking twice adds nothing more.
            linked.RemoveAll(l => l.ToString() == item.ToString());
            if (on)
                linked.Add(item);
        }

        private void commitList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the box changes its state, so the new state is taken from
            // e.NewValue.
            if (!init)
                Link(Settings.Default.currentCalculation.RDCommitments, (RDCommitment)commitList.Items[e.Index], e.NewValue == CheckState.Checked);
        }

        private void regList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!init)
                Link(Settings.Default.currentCalculation.Regulations, (Regulation)regList.Items[e.Index], e.NewValue == CheckState.Checked);
        }

        private TreeNode MakeNode(FadnComponent fc)
        {
            // The node keeps its component in Tag for the check handler and ShowInUse. Positive
            // sub-components come before negative ones, the same order MarkInUse walks.
            TreeNode node = new TreeNode(fc.ToString()) { Tag = fc, Checked = fc.InUse };
            foreach (FadnComponent sub in fc.PositiveSubComponents)
                node.Nodes.Add(MakeNode(sub));
            foreach (FadnComponent sub in fc.NegativeSubComponents)
                node.Nodes.Add(MakeNode(sub));
            return node;
        }

        private void ShowInUse(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = ((FadnComponent)node.Tag).InUse;
                ShowInUse(node.Nodes);
            }
        }

        private void compTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (init)
                return;
            // Only the clicked node's component is passed as changed, and MarkInUse walks from the
            // calculation's root.
            List<GridComponent> changed = new List<GridComponent> { (FadnComponent)e.Node.Tag };
            MarkInUse(Settings.Default.currentCalculation.Components, changed, e.Node.Checked);
            // With init set, the AfterCheck events raised by redrawing the tree from the InUse
            // marks return at once, so they mark nothing again.
            init = true;
            ShowInUse(compTree.Nodes);
            init = false;
        }

        /// <summary>
        /// Checking a component puts it, its whole sub-tree and the components above it in use
        /// (their other sub-components keep their marks); unchecking takes it and its sub-tree
        /// out of use. A component out of use has its whole sub-tree out of use, so marking the
        /// components above from the top down clears no mark that is wanted.
        /// </summary>
        private void MarkInUse(FadnComponent fc, List<GridComponent> changed, bool inUse)
        {
            if (fc.ContainsThisOrAnyParent(changed))
                fc.SetInUse(inUse, inUse, false);
            else if (inUse && !fc.InUse && fc.ContainsThisOrAnyChild(changed))
                fc.SetInUse(true, false, false);
            // Every component of the tree is visited from the top down, so ancestors are marked
            // before their descendants.
            foreach (FadnComponent sub in fc.PositiveSubComponents)
                MarkInUse(sub, changed, inUse);
            foreach (FadnComponent sub in fc.NegativeSubComponents)
                MarkInUse(sub, changed, inUse);
        }

        private void UpdateApplied()
        {
            // Clearing leaves no applied category selected, so the elements list shown next is
            // empty until a category is selected.
            appliedList.Items.Clear();
            foreach (DiffCategory cat in Settings.Default.currentCalculation.DiffCategories)
                appliedList.Items.Add(cat);
            ShowElements();
        }

        // Shows the elements of the selected applied category, checked where the calculation is
        // differentiated by them.
        private void ShowElements()
        {
            // The old flag is restored rather than cleared, so a call made while the constructor
            // fills the form keeps init set.
            bool wasInit = init;
            init = true;
            elemList.Items.Clear();
            int cat = appliedList.SelectedIndex;
            if (cat != -1)
            {
                DiffCollection diffs = Settings.Default.currentCalculation.Diffs;
                List<string> elems = ((DiffCategory)appliedList.SelectedItem).Elements;
                elemList.Items.AddRange(elems.ToArray());
                for (int i = 0; i < elems.Count; i++)
                    elemList.SetItemChecked(i, diffs.GetSelection(DiffCollection.DiffSelectMode.Calc, cat, i));
            }
            init = wasInit;
        }

        private void appliedList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowElements();
        }

        private void elemList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (init)
                return;
            DiffCollection diffs = Settings.Default.currentCalculation.Diffs;
            if (e.NewValue == CheckState.Checked)
                diffs.SelectElement(DiffCollection.DiffSelectMode.Calc, appliedList.SelectedIndex, e.Index);
            else
                diffs.DeselectElement(DiffCollection.DiffSelectMode.Calc, appliedList.SelectedIndex, e.Index);
        }

        private void applyBtn_Click(object sender, EventArgs e)
        {
            PaymentCalculation pc = Settings.Default.currentCalculation;
            DiffCategory cat = (DiffCategory)availList.SelectedItem;
            if (cat == null)
            {
                MessageBox.Show("Cannot apply - no differentiation category selected.");
                return;
            }
            // Categories are compared by title, so a category with the same title is refused even
            // when it is a different object.
            if (pc.DiffCategories.Exists(c => c.Title == cat.Title))
            {
                MessageBox.Show("This differentiation category is already applied.");
                return;
            }
            // The DiffCollection gets the new category before the list does. Both append, so the
            // category lands at the same last index in each, and selecting that last entry then
            // shows its elements.
            pc.Diffs.AddCategory(cat.Elements.Count);
            pc.DiffCategories.Add(cat);
            UpdateApplied();
            appliedList.SelectedIndex = appliedList.Items.Count - 1;
        }

        private void removeBtn_Click(object sender, EventArgs e)
        {
            PaymentCalculation pc = Settings.Default.currentCalculation;
            int index = appliedList.SelectedIndex;
            if (index == -1)
            {
                MessageBox.Show("Cannot remove - no applied differentiation category selected.");
                return;
            }
            // the category's selections, combinations and value slots go with it
            pc.Diffs.RemoveCategory(index);
            // The list loses the same index as the DiffCollection, which keeps their positions in
            // step.
            pc.DiffCategories.RemoveAt(index);
            UpdateApplied();
        }

        private void backBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void nextBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // An error raised while making or showing the next window is reported here, and
                // this handler then does nothing more.
                ShowNextInChain(new GridTableForm());
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while running grid table editor: " + ex.Message);
            }
        }

        private void saveGridBtn_Click(object sender, EventArgs e)
        {
            // Saving goes through the shared handlers of the base grid form.
            saveGrid(sender, e);
        }

        private void saveAsBtn_Click(object sender, EventArgs e)
        {
            saveAsGrid(sender, e);
        }
    }
}
