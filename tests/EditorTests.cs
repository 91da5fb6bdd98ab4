/*
 * Drives ListSelectorForm in library edit mode through its private handlers, once for each kind of
 * library list, and checks both the tree view's node texts and the lists of the current library.
 * Open must run first in each test, since it installs the new Library that the static lib field
 * and Settings.Default.currentLibrary share. Edit selects a node when given one, then presses add
 * or edit. The editor window that opens is filled and confirmed inside the Modal.Run answer. Each
 * editor is expected to close with no message box.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using AGRIGRID.Forms;
using AGRIGRID.Properties;
using Xunit;
using Mode = AGRIGRID.Forms.ListSelectorForm.TreeViewMode;

using static AGRIGRID.Tests.Kit;

namespace AGRIGRID.Tests {
  public class EditorTests {
    /// <summary>
    /// Set only by Open, and the same object as Settings.Default.currentLibrary, so the asserts
    /// read exactly the lists that the form edits.
    /// </summary>
    private static Library lib;

    private static ListSelectorForm Open(Mode mode, bool sort) {
      // The chained assignment makes the test's field and the setting refer to one Library, so
      // each test starts from an empty, default library.
      lib = Settings.Default.currentLibrary = new Library();
      Settings.Default.libraryPath = "";
      // The last argument is the sort flag: the commitment and regulation tests pass true and
      // expect sorted nodes, while the category and practice tests pass false and expect insertion
      // order.
      return new ListSelectorForm(mode, ListSelectorForm.EditMode.libraryMode, false, sort);
    }

    private static void Select(ListSelectorForm form, int i) {
      TreeView tree = (TreeView)Get<object>(form, "treeView");
      // Only top-level nodes are indexed, and an index past the end throws before any handler
      // runs.
      tree.SelectedNode = tree.Nodes[i];
    }

    private static string[] Nodes(ListSelectorForm form) {
      // Node texts in display order, which is what the sorting asserts compare against.
      return ((TreeView)Get<object>(form, "treeView")).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
    }

    // Opens the item editor with addBtn_Click (or editBtn_Click on node i), fills its boxes
    // (title, then details / elements / code) and presses OK.
    private static Modal Edit(ListSelectorForm form, int i, string title, string more, object type = null) {
      // A negative index means "add", so no node is selected and addBtn_Click is pressed instead
      // of editBtn_Click.
      if (i >= 0) {
        Select(form, i);
      }
      Modal m = Modal.Run(() => Click(form, i < 0 ? "addBtn_Click" : "editBtn_Click"), f => {
        ((TextBox)Get<object>(f, "titleBox")).Text = title;
        ((TextBox)(Get<object>(f, "detailsBox") ?? Get<object>(f, "codeBox"))).Text = more;
        if (type != null) {
          ((ComboBox)Get<object>(f, "typeCombo")).SelectedItem = type;
        }
        // Pressing OK inside the answer is what closes the editor and lets the add or edit handler
        // continue.
        Click(f, "okBtn_Click");
      });
      // Exactly one modal window and no message box means the editor accepted the input.
      Assert.Equal(new[] { "LibraryItemForm" }, m.Seen);
      return m;
    }

    [Fact]
    public void RDCommitmentsAddEditDeleteSorted() {
      ListSelectorForm form = Open(Mode.rdCommitmentMode, true);
      Edit(form, -1, "Zero tillage", "no ploughing");
      Edit(form, -1, "Buffer strips", "6 m");
      // Sorting puts "Buffer strips" ahead of "Zero tillage" even though it was added second.
      Assert.Equal(new[] { "Buffer strips", "Zero tillage" }, Nodes(form));
      Edit(form, 1, "Cover crops", "winter");
      // Node 1 is edited in place, so the library list at index 1 holds the new details, which
      // shows that the list order matches the node order.
      Assert.Equal("winter", lib.RDCommitments[1].Details);
      Select(form, 0);
      Click(form, "deleteBtn_Click");
      Assert.Equal(new[] { "Cover crops" }, Nodes(form));
    }

    [Fact]
    public void RegulationsSortByTypeThenTitleAndEditThroughModify() {
      ListSelectorForm form = Open(Mode.regulationMode, true);
      Edit(form, -1, "Nitrates", "", Regulation.RegulationType.GAEC);
      Edit(form, -1, "Water", "", Regulation.RegulationType.SMR);
      Edit(form, -1, "Birds", "", Regulation.RegulationType.GAEC);
      // Node text is "TYPE : Title". SMR sorts ahead of GAEC, and titles are alphabetical within a
      // type, so Birds comes before Nitrates.
      Assert.Equal(new[] { "SMR : Water", "GAEC : Birds", "GAEC : Nitrates" }, Nodes(form));
      Regulation water = lib.Regulations[0];
      Edit(form, 0, "Wild birds", "art. 3", Regulation.RegulationType.Additional);
      // The edited regulation keeps its identity and moves to the end after the re-sort, because
      // the Additional type sorts after both GAEC entries.
      Assert.Same(water, lib.Regulations[2]);
      Assert.Equal("art. 3", water.Details);
      // Node 2 is now "Additional : Wild birds", so deleting it leaves only the two GAEC entries.
      Select(form, 2);
      Click(form, "deleteBtn_Click");
      Assert.Equal(new[] { "GAEC : Birds", "GAEC : Nitrates" }, Nodes(form));
    }

    [Fact]
    public void DiffCategoryElementsOnePerLine() {
      ListSelectorForm form = Open(Mode.diffCategoryMode, false);
      Edit(form, -1, "Region", "North\r\n\r\nSouth ");
      Edit(form, -1, "Farm type", "Arable");
      Edit(form, 0, "Zone", "A\r\nB\r\nC");
      // Unsorted mode keeps insertion order, so the renamed "Zone" stays first.
      Assert.Equal(new[] { "Zone", "Farm type" }, Nodes(form));
      // Each line of the elements box becomes one element, so three lines give three entries.
      Assert.Equal(new[] { "A", "B", "C" }, lib.DiffCategories[0].Elements);
      Select(form, 1);
      Click(form, "deleteBtn_Click");
      Assert.Single(lib.DiffCategories);
    }

    [Fact]
    public void PracticeRevenueEditReplacesComponent() {
      ListSelectorForm form = Open(Mode.ppRevenueMode, false);
      Edit(form, -1, "Hay", "P1");
      FadnComponent hay = lib.PracticeRevenues[0];
      Edit(form, 0, "Late hay", "P2");
      FadnComponent late = lib.PracticeRevenues[0];
      // Editing a practice revenue stores a new FadnComponent rather than changing the old one, so
      // a held reference goes stale.
      Assert.NotSame(hay, late);
      // ToString joins code and title, giving "P2 Late hay", and the Revenue type comes from the
      // list being edited.
      Assert.Equal("P2 Late hay", late.ToString());
      Assert.Equal(FadnComponent.FadnType.Revenue, late.Type);
      Select(form, 0);
      Click(form, "deleteBtn_Click");
      Assert.Empty(lib.PracticeRevenues);
    }

    [Fact]
    public void SubMaskEditedAndEvaluatedInItsEditor() {
      ListSelectorForm form = Open(Mode.subMaskMode, true);
      string shown = null;
      Modal m = Modal.Run(() => Click(form, "addBtn_Click"), f => {
        ((TextBox)Get<object>(f, "titleBox")).Text = "Yield loss";
        ((TextBox)Get<object>(f, "formulaBox")).Text = "(A - B) * P";
        DataGridView grid = (DataGridView)Get<object>(f, "elemGrid");
        // Grid columns are letter, description, data source, unit and value, as the later
        // DataSource check on row B shows.
        grid.Rows.Add("A", "Normal yield", "FADN", "t/ha", "6");
        grid.Rows.Add("B", "Yield", "Survey", "t/ha", "4.5");
        grid.Rows.Add("P", "Price", "", "EUR/t", "100");
        Click(f, "evaluateBtn_Click");
        shown = ((Label)Get<object>(f, "resultLabel")).Text;
        Click(f, "okBtn_Click");
      });
      Assert.Equal(new[] { "SubMaskForm" }, m.Seen);
      Assert.Equal(new[] { "Yield loss" }, Nodes(form));
      // (6 - 4.5) * 100 = 150, shown at the end of the result label.
      Assert.EndsWith("= 150", shown);
      SubMask sm = lib.SubMasks[0];
      Assert.Equal("Survey", sm.Elements[1].DataSource);
      // The saved elements keep their values, so evaluating again outside the editor gives the
      // same 150.
      Assert.True(sm.Evaluate());
      Assert.Equal(150, sm.Result);
      Select(form, 0);
      Click(form, "deleteBtn_Click");
      Assert.Empty(lib.SubMasks);
    }

    [Fact]
    public void SubMaskValueNotANumberChangesNothing() {
      SubMask sm = new SubMask("Loss", "A", new System.Collections.Generic.List<SubMaskElem> { new SubMaskElem('A') });
      SubMaskForm f = new SubMaskForm(sm);
      ((DataGridView)Get<object>(f, "elemGrid")).Rows[0].Cells[4].Value = "six";
      Modal m = Modal.Run(() => Click(f, "okBtn_Click"), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
      // The refused OK leaves the dialog result unset and the element's value at its initial 0.
      Assert.NotEqual(DialogResult.OK, f.DialogResult);
      Assert.Equal(0, sm.Elements[0].Value);
    }

    [Fact]
    public void EmptyTitleOrNoSelectionRefusedWithMessage() {
      ListSelectorForm form = Open(Mode.rdCommitmentMode, true);
      // The OK handler runs after the answer, so its message box is answered too.
      Modal m = Modal.Run(() => Click(form, "addBtn_Click"), f => f.BeginInvoke((Action)(() => {
        Click(f, "okBtn_Click");
        // The refused OK leaves the editor open, so it has to be closed with Cancel here.
        f.DialogResult = DialogResult.Cancel;
      })), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "LibraryItemForm", "MessageBox" }, m.Seen);
      // With an empty library nothing is selected, so edit and delete each show one message box
      // and change nothing.
      m = Modal.Run(() => { Click(form, "editBtn_Click"); Click(form, "deleteBtn_Click"); }, Modal.Close(DialogResult.OK), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "MessageBox", "MessageBox" }, m.Seen);
      Assert.Empty(lib.RDCommitments);
    }

    [Fact]
    public void BackSavesLibraryIntoItsFile() {
      ListSelectorForm form = Open(Mode.ppCostMode, false);
      string path = System.IO.Path.GetTempFileName();
      Settings.Default.libraryPath = path;
      Edit(form, -1, "Fencing", "C1");
      Click(form, "backBtn_Click");
      // Reading the file back, instead of checking lib, proves that backBtn_Click wrote the
      // library to libraryPath.
      FadnComponent cost = Library.OpenFile(path, true).PracticeCosts[0];
      System.IO.File.Delete(path);
      // The file is deleted and the path reset before the asserts, so a failing assert leaves
      // neither behind.
      Settings.Default.libraryPath = "";
      Assert.Equal("C1 Fencing", cost.ToString());
      Assert.Equal(FadnComponent.FadnType.Cost, cost.Type);
    }
  }
}
