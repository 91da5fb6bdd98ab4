/*
 * Shows one list of the current library as a flat tree and edits that list in place. The mode
 * picks the list and the title. Each add, edit or delete goes straight into the list, and the tree
 * is then rebuilt so that a node's index keeps matching its item's index. Add and Edit go through
 * RunEditor, which picks the editor by mode.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms {
  /// <summary>
  /// Lists one list of the current library (chosen by the mode) and adds, edits and deletes its
  /// items. Back saves the library into its file.
  /// </summary>
  public class ListSelectorForm : Form {
    /// <summary>
    /// The order of these values must match kindNames and the array of lists in the constructor,
    /// since both are indexed by the mode's number.
    /// </summary>
    public enum TreeViewMode { rdCommitmentMode, regulationMode, diffCategoryMode, subMaskMode, ppRevenueMode, ppCostMode }
    public enum EditMode { libraryMode }

    private static readonly string[] kindNames = { "RD Commitments", "Baseline Regulations", "Differentiation Categories", "Sub-masks", "Practice Revenues", "Practice Costs" };
    private TreeView treeView;
    private TreeViewMode mode;
    private bool sort;
    private IList list;

    public ListSelectorForm(TreeViewMode mode, EditMode editMode, bool a, bool sort) {
      InitializeComponent();
      this.mode = mode;
      this.sort = sort;
      Library lib = Settings.Default.currentLibrary;
      // The index picks the list object itself, so every change below alters the library held in
      // the settings; for example ppCostMode, number 5, picks PracticeCosts.
      list = new IList[] { lib.RDCommitments, lib.Regulations, lib.DiffCategories, lib.SubMasks, lib.PracticeRevenues, lib.PracticeCosts }[(int)mode];
      Text = "AGRIGRID - Library " + kindNames[(int)mode];
      UpdateTree();
    }

    private void InitializeComponent() {
      treeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
      FlowLayoutPanel editPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
      editPanel.Controls.Add(Btn("Add", Color.LightYellow, addBtn_Click));
      editPanel.Controls.Add(Btn("Edit", Color.LightYellow, editBtn_Click));
      editPanel.Controls.Add(Btn("Delete", Color.LightYellow, deleteBtn_Click));
      TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
      table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      table.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
      table.Controls.Add(treeView, 0, 0);
      table.Controls.Add(editPanel, 1, 0);
      table.Controls.Add(Btn("< Back", Color.Azure, backBtn_Click), 0, 1);
      Controls.Add(table);
      ClientSize = new Size(420, 320);
      StartPosition = FormStartPosition.CenterScreen;
    }

    private static Button Btn(string text, Color color, EventHandler click) {
      Button b = new Button { Text = text, BackColor = color, Size = new Size(58, 23), UseVisualStyleBackColor = false };
      b.Click += click;
      return b;
    }

    // One node per item, in list order, so a node's index is the item's index in the list. A
    // sub-mask has no ToString of its own, so its node shows its title.
    private void UpdateTree() {
      if (sort) {
        // The adapter sorts the library's own list in place with the default comparer, so the new
        // order stays in the library. Sorting before the nodes are built keeps node and list
        // indexes equal.
        ArrayList.Adapter(list).Sort();
      }
      treeView.Nodes.Clear();
      foreach (object item in list) {
        treeView.Nodes.Add(item is SubMask ? ((SubMask)item).Title : item.ToString());
      }
    }

    private void addBtn_Click(object sender, EventArgs e) {
      RunEditor(-1);
    }

    private void editBtn_Click(object sender, EventArgs e) {
      if (treeView.SelectedNode == null) {
        MessageBox.Show("Cannot edit - nothing selected.");
        return;
      }
      RunEditor(treeView.SelectedNode.Index);
    }

    // Opens the editor of this kind for item i (a new item when i is -1) and puts its result
    // into the list on OK.
    private void RunEditor(int i) {
      object item = i < 0 ? null : list[i];
      if (mode == TreeViewMode.subMaskMode) {
        // A sub-mask goes to its form as the object itself and is put back as that same object; a
        // new one starts with an empty title.
        SubMask sm = (SubMask)item ?? new SubMask("");
        if (new SubMaskForm(sm).ShowDialog() != DialogResult.OK) {
          return;
        }
        item = sm;
      } else {
        LibraryItemForm form = new LibraryItemForm(mode, item);
        if (form.ShowDialog() != DialogResult.OK) {
          return;
        }
        item = form.Item;
      }
      if (i < 0) {
        list.Add(item);
      } else {
        list[i] = item;
      }
      UpdateTree();
    }

    private void deleteBtn_Click(object sender, EventArgs e) {
      if (treeView.SelectedNode == null) {
        MessageBox.Show("Cannot delete - nothing selected.");
        return;
      }
      list.RemoveAt(treeView.SelectedNode.Index);
      UpdateTree();
    }

    private void backBtn_Click(object sender, EventArgs e) {
      string path = Settings.Default.libraryPath;
      if (File.Exists(path)) {
        Settings.Default.currentLibrary.Save(path);
      }
      Close();
    }
  }
}
