/*
 * Drives the linkage and grid-table windows through their handlers and checks the effects on the
 * current payment calculation. Helpers from Kit create the calculation, reach controls and
 * handlers by name, and run actions under Modal. Modal lists in Seen the windows and message boxes
 * opened during an action; Quiet requires that list to be empty. Enter mimics a finished cell edit
 * by setting the cell text and then calling the grid's end-edit handler itself. Rows are found
 * through the FadnComponent stored in each row's Tag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AGRIGRID.Forms;
using AGRIGRID.Properties;
using Xunit;

using static AGRIGRID.Tests.Kit;

namespace AGRIGRID.Tests {
  public class CalculationTests {
    /// <summary>
    /// Column indexes in valuesGrid: baseline value, baseline sub-mask button, commitment value,
    /// additional commitment.
    /// </summary>
    const int BaseCol = 1, BaseSmCol = 3, CommitCol = 4, AddCol = 7;

    // Runs an action that must open no window or message box.
    static void Quiet(System.Action action) {
      Assert.Empty(Modal.Run(action).Seen);
    }

    static int Row(GridTableForm f, FadnComponent fc) {
      foreach (DataGridViewRow row in Get<DataGridView>(f, "valuesGrid").Rows)
        if (row.Tag == fc) return row.Index;
      // -1 means the component has no row, as for a component taken out of use.
      return -1;
    }

    // Types a value into a cell of the component's row, as the user's edit ends.
    static Modal Enter(GridTableForm f, FadnComponent fc, int col, string text) {
      DataGridView dgv = Get<DataGridView>(f, "valuesGrid");
      int row = Row(f, fc);
      // The value is set as a string, the way a typed cell holds it, before the handler reads and
      // parses it.
      dgv[col, row].Value = text;
      // Returns the Modal so a test can check which message boxes the edit opened.
      return Modal.Run(() => Call(f, "valuesGrid_CellEndEdit", dgv, new DataGridViewCellEventArgs(col, row)));
    }

    static FadnComponent Child(FadnComponent fc, bool positive, int i) {
      // The index counts within the chosen side's list only.
      return positive ? fc.PositiveSubComponents[i] : fc.NegativeSubComponents[i];
    }

    [Fact]
    public void LinksAndInUseMarksReachTheCalculation() {
      PaymentCalculation pc = NewCalculation();
      Library lib = Settings.Default.currentLibrary;
      lib.RDCommitments.Add(new RDCommitment("No ploughing", ""));
      lib.RDCommitments.Add(new RDCommitment("Buffer strips", ""));
      lib.Regulations.Add(new Regulation(Regulation.RegulationType.GAEC, "Minimum soil cover", ""));
      var f = new PaymentCalcLinkagesForm();
      Quiet(() => {
        // Checking items fires the form's handlers, which copy the checked library items into the
        // calculation.
        Get<CheckedListBox>(f, "commitList").SetItemChecked(1, true);
        Get<CheckedListBox>(f, "regList").SetItemChecked(0, true);
      });
      // Only the second commitment is linked; Assert.Equal compares the sequences item by item.
      Assert.Equal(new[] { lib.RDCommitments[1] }, pc.RDCommitments);
      Assert.Equal(lib.Regulations, pc.Regulations);
      Quiet(() => Get<CheckedListBox>(f, "regList").SetItemChecked(0, false));
      Assert.Empty(pc.Regulations);

      // taking "Specific costs" out of use takes its sub-tree; checking one cost again brings
      // back its parent but not its siblings
      TreeNode costs = Get<TreeView>(f, "compTree").Nodes[0].Nodes[1];
      FadnComponent costComp = (FadnComponent)costs.Tag;
      TreeView tree = Get<TreeView>(f, "compTree");
      // The after-check handler is called directly with the node to apply the change.
      Quiet(() => { costs.Checked = false; Call(f, "compTree_AfterCheck", tree, new TreeViewEventArgs(costs)); });
      Assert.False(costComp.InUse);
      Assert.Equal(0, costComp.NumberOfInUseSubComponents());
      TreeNode fert = costs.Nodes[1];
      Quiet(() => { fert.Checked = true; Call(f, "compTree_AfterCheck", tree, new TreeViewEventArgs(fert)); });
      Assert.True(costComp.InUse);
      Assert.True(Child(costComp, true, 1).InUse);
      Assert.Equal(1, costComp.NumberOfInUseSubComponents());
      Assert.True(costs.Checked);
      // Seeds and plants stays unchecked, since checking Fertilisers brought back only its parent.
      Assert.False(costs.Nodes[0].Checked);

      var table = new GridTableForm();
      // Only in-use components get a row: seeds is out of use, fertilisers in use.
      Assert.Equal(-1, Row(table, Child(costComp, true, 0)));
      Assert.NotEqual(-1, Row(table, Child(costComp, true, 1)));
    }

    [Fact]
    public void CategoryCombinationsKeepValuesApartAndRemovingLeavesOneSlot() {
      PaymentCalculation pc = NewCalculation();
      // A three-element category is made available on the grid, then applied to the calculation
      // through the form.
      Settings.Default.currentGrid.AvailableDiffs.Add(new DiffCategory("Region", new List<string> { "Lowland", "Upland", "Island" }));
      var f = new PaymentCalcLinkagesForm();
      Get<ListBox>(f, "availList").SelectedIndex = 0;
      Quiet(() => Call(f, "applyBtn_Click", null, null));
      Assert.Single(pc.DiffCategories);
      CheckedListBox elems = Get<CheckedListBox>(f, "elemList");
      // Checks Lowland and Island and leaves Upland unchecked.
      Quiet(() => { elems.SetItemChecked(0, true); elems.SetItemChecked(2, true); });
      // Element 2 (Island) of category 0 is now selected for calculation.
      Assert.True(pc.Diffs.GetSelection(DiffCollection.DiffSelectMode.Calc, 0, 2));

      var table = new GridTableForm();
      ComboBox combo = Get<ComboBox>(table, "comboCombo");
      // The combination box offers only the checked elements.
      Assert.Equal(new object[] { "Lowland", "Island" }, combo.Items.Cast<object>());
      FadnComponent seeds = Child(Child(pc.Components, false, 0), true, 0);
      Assert.Empty(Enter(table, seeds, BaseCol, "100").Seen);
      combo.SelectedIndex = 1;
      // Switching to Island shows that combination's own value, 0 before any entry.
      Assert.Equal("0", Get<DataGridView>(table, "valuesGrid")[BaseCol, Row(table, seeds)].Value);
      Assert.Empty(Enter(table, seeds, BaseCol, "300").Seen);
      Assert.Equal(100, seeds.ValuesList[0].Baseline.Value.GetAmount(Grid.Currencies.EUR));
      // Values sit at the element's slot index: Island is slot 2, and unchecked Upland's slot 1
      // still exists and keeps 0.
      Assert.Equal(300, seeds.ValuesList[2].Baseline.Value.GetAmount(Grid.Currencies.EUR));
      Assert.Equal(0, seeds.ValuesList[1].Baseline.Value.GetAmount(Grid.Currencies.EUR));

      Get<ListBox>(f, "appliedList").SelectedIndex = 0;
      Quiet(() => Call(f, "removeBtn_Click", null, null));
      Assert.Empty(pc.DiffCategories);
      // Removing the only category shrinks the list back to one slot, and it keeps slot 0's value
      // of 100.
      Assert.Single(seeds.ValuesList);
      Assert.Single(pc.Components.ValuesList);
      Assert.Equal(100, seeds.ValuesList[0].Baseline.Value.GetAmount(Grid.Currencies.EUR));
    }

    [Fact]
    public void TypedLeafValueUpdatesParentsAndAdditionalCommitment() {
      PaymentCalculation pc = NewCalculation();
      Grid g = Settings.Default.currentGrid;
      g.CalcCurrency = Grid.Currencies.GBP;
      // With GBP at 2 per euro, an amount typed in GBP is stored as half in euro, so 1000 becomes
      // 500.
      g.ExchangeRateToEuro = 2;
      FadnComponent output = Child(pc.Components, true, 0), crops = Child(output, true, 0);
      FadnComponent costs = Child(pc.Components, false, 0), seeds = Child(costs, true, 0);
      var table = new GridTableForm();
      Enter(table, crops, BaseCol, "1000");
      Enter(table, crops, CommitCol, "800");
      Enter(table, seeds, BaseCol, "100");
      Enter(table, seeds, CommitCol, "150");
      Assert.Equal(500, crops.ValuesList[0].Baseline.Value.GetAmount(Grid.Currencies.EUR));
      System.Func<FadnComponent, decimal> add = c => c.ValuesList[0].AdditionalCommitment.Value.GetAmount(Grid.Currencies.GBP);
      // Crops: income foregone is 1000 - 800 = 200. Seeds: extra cost is 150 - 100 = 50.
      Assert.Equal(200, add(crops));   // revenue: baseline - commitment
      Assert.Equal(50, add(seeds));    // cost: commitment - baseline
      Assert.Equal(200, add(output));
      Assert.Equal(50, add(costs));
      // Root baseline is 1000 output minus 100 cost = 900, and commitment is 800 - 150 = 650. The
      // root's additional 250 is 200 plus 50.
      Assert.Equal(900, pc.Components.ValuesList[0].Baseline.Value.GetAmount(Grid.Currencies.GBP));
      Assert.Equal(650, pc.Components.ValuesList[0].Commitment.Value.GetAmount(Grid.Currencies.GBP));
      Assert.Equal(250, add(pc.Components));
      DataGridView dgv = Get<DataGridView>(table, "valuesGrid");
      Assert.Equal(250, decimal.Parse((string)dgv[AddCol, Row(table, pc.Components)].Value));
      // Parent rows are computed from their children, so their baseline cells are read-only.
      Assert.True(dgv[BaseCol, Row(table, costs)].ReadOnly);
    }

    [Fact]
    public void SubMaskValueSetsResultAndShowsDerivation() {
      PaymentCalculation pc = NewCalculation();
      // With A = 2 and B = 30, the formula A * B yields 60.
      List<SubMaskElem> elems = new List<SubMaskElem> { new SubMaskElem('A', "Yield", "Survey", "t/ha", null), new SubMaskElem('B', "Price", "", "EUR/t", null) };
      elems[0].Value = 2;
      elems[1].Value = 30;
      SubMask libMask = new SubMask("Crop value", "A * B", elems);
      Settings.Default.currentLibrary.SubMasks.Add(libMask);
      FadnComponent crops = Child(Child(pc.Components, true, 0), true, 0);
      var table = new GridTableForm();
      ContextMenuStrip menu = Get<ContextMenuStrip>(table, "subMaskMenu");
      // The sub-mask button opens the menu. Picking the library mask opens SubMaskForm, which
      // Modal closes with OK.
      Modal m = Modal.Run(() => {
        Call(table, "valuesGrid_CellContentClick", null, new DataGridViewCellEventArgs(BaseSmCol, Row(table, crops)));
        menu.Items[0].PerformClick();
      }, Modal.Close(DialogResult.OK));
      menu.Close();
      Assert.Equal(new[] { "SubMaskForm" }, m.Seen);
      GridValueElem gve = crops.ValuesList[0].Baseline;
      Assert.Equal(60, gve.Value.GetAmount(Grid.Currencies.EUR));
      // The value keeps its own copy of the mask, not the library's object.
      Assert.NotSame(libMask, gve.SubMaskProp);
      Assert.Equal("Survey", gve.SubMaskProp.Elements[0].DataSource);
      Assert.Contains("is derived from the formula:\n(1) A * B", gve.GetRecursiveValueString(Grid.Currencies.EUR));
      // 60 of crop revenue with a commitment of 0 gives 60 of income foregone at the root.
      Assert.Equal(60, pc.Components.ValuesList[0].AdditionalCommitment.Value.GetAmount(Grid.Currencies.EUR));
      Assert.Contains("Sub-mask Formula: A * B", Get<DataGridView>(table, "valuesGrid")[BaseCol, Row(table, crops)].ToolTipText);
      Enter(table, crops, BaseCol, "60");   // left as shown: the sub-mask stays
      Assert.NotNull(gve.SubMaskProp);
      Enter(table, crops, BaseCol, "70");
      // A value different from the result drops the sub-mask.
      Assert.Null(gve.SubMaskProp);
    }

    [Fact]
    public void ValueNotANumberIsRefusedWithMessage() {
      PaymentCalculation pc = NewCalculation();
      FadnComponent crops = Child(Child(pc.Components, true, 0), true, 0);
      var table = new GridTableForm();
      Enter(table, crops, BaseCol, "40");
      // Rejected text shows one message box; the stored value and the cell go back to 40.
      Modal m = Enter(table, crops, BaseCol, "forty");
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
      Assert.Equal(40, crops.ValuesList[0].Baseline.Value.GetAmount(Grid.Currencies.EUR));
      Assert.Equal("40", Get<DataGridView>(table, "valuesGrid")[BaseCol, Row(table, crops)].Value);

      // with no sub-mask in the library a sub-mask button only tells so
      m = Modal.Run(() => Call(table, "valuesGrid_CellContentClick", null, new DataGridViewCellEventArgs(BaseSmCol, Row(table, crops))));
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
    }
  }
}
