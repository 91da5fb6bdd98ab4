/*
 * Checks the payment table that GridOutputForm builds from a grid's current calculation. MakeGrid
 * must run first in each test: it stores the calculation and grid in the static fields that Set,
 * Output and the tests share. Set then fills one combination slot, and Rows opens the form and
 * reads its outputGrid as text. Col picks the numeric fourth column of every row with a given
 * label, so a test can assert one figure per combination.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AGRIGRID.Forms;
using AGRIGRID.Properties;
using Xunit;

using static AGRIGRID.Tests.Kit;

namespace AGRIGRID.Tests {
  public class OutputTests {
    static Grid g;
    static PaymentCalculation pc;

    // A grid of measure 214 with one calculation: crops give up 200 of income, seeds cost 30 more,
    // so the base payment (root's additional commitment) is 230.
    static void MakeGrid(Grid.Currencies cur, double rate) {
      pc = NewCalculation();
      g = Settings.Default.currentGrid;
      g.CalcCurrency = cur;
      g.ExchangeRateToEuro = rate;
      // Takes one output sub-component out of use; the first test then expects no Other output row
      // in the table.
      Output.PositiveSubComponents[2].SetInUse(false, false, true);
    }

    /// <summary>
    /// Output is the first positive sub-component of the calculation, and Set takes the crops item
    /// from its first child.
    /// </summary>
    static FadnComponent Output { get { return pc.Components.PositiveSubComponents[0]; } }

    /// <summary>
    /// Fills one slot so crops give up the given income and seeds cost seedsExtra more. With 200
    /// and 30, crops drop from 500 to 300 and seeds rise from 50 to 80, giving differences of 200
    /// and 30. All amounts are set in the grid's calculation currency.
    /// </summary>
    static void Set(int slot, decimal crops, decimal seedsExtra) {
      Grid.Currencies c = g.CalcCurrency;
      FadnComponent cr = Output.PositiveSubComponents[0];
      FadnComponent se = pc.Components.NegativeSubComponents[0].PositiveSubComponents[0];
      cr.ValuesList[slot].Baseline.Value.SetAmount(crops + 300, c);
      cr.ValuesList[slot].Commitment.Value.SetAmount(300, c);
      se.ValuesList[slot].Baseline.Value.SetAmount(50, c);
      se.ValuesList[slot].Commitment.Value.SetAmount(50 + seedsExtra, c);
      // Each item's additional commitment is computed first, and only then are both parents
      // updated in the same currency.
      cr.ValuesList[slot].CalcAdditionalCommitment(cr);
      se.ValuesList[slot].CalcAdditionalCommitment(se);
      cr.Parent.UpdateValues(c);
      se.Parent.UpdateValues(c);
    }

    /// <summary>
    /// Opens a new output form, copies each outputGrid row into a string array and then disposes
    /// the form, so the returned rows outlive it.
    /// </summary>
    static List<string[]> Rows() {
      GridOutputForm f = new GridOutputForm();
      DataGridView dgv = Get<DataGridView>(f, "outputGrid");
      // Every cell value is cast to string, so a cell holding any other type would throw here, and
      // an empty cell comes back as null.
      List<string[]> rows = dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).ToList();
      f.Dispose();
      return rows;
    }

    static List<decimal> Col(List<string[]> rows, string item) {
      // The label is trimmed before matching. decimal.Parse uses the current culture and throws on
      // text such as None, so only rows with numbers can be read this way.
      return rows.Where(r => r[0].Trim() == item).Select(r => decimal.Parse(r[3])).ToList();
    }

    [Fact]
    public void FixedCostsAreAddedInCalcCurrency() {
      MakeGrid(Grid.Currencies.GBP, 2);
      Set(0, 200, 30);
      FixedTransCost tc = new FixedTransCost();
      tc.Value.SetAmount(20, Grid.Currencies.GBP);
      pc.TransCosts.Add(tc);
      // The same 20 GBP cost is added twice, so 40 is added on top of the base: 230 plus 40 gives
      // the payment of 270, with no conversion at the rate of 2.
      pc.TransCosts.Add(tc);
      List<string[]> rows = Rows();
      // Columns read label, baseline, commitment and difference: 500 minus 300 is the 200 of
      // income given up.
      Assert.Equal(new[] { "Total output", "500.00", "300.00", "200.00" }, rows.First(r => r[0].Trim() == "Total output").Select(s => s.Trim()));
      Assert.DoesNotContain(rows, r => r[0].Trim() == "Other output");
      Assert.Equal(new List<decimal> { 230 }, Col(rows, "Base payment"));
      Assert.Equal("None", rows.Single(r => r[0] == "RD limit")[3]);
      Assert.Equal(new List<decimal> { 270 }, Col(rows, "Payment"));
    }

    [Fact]
    public void PercentCostsAreCutToTheLimit() {
      MakeGrid(Grid.Currencies.EUR, 1);
      Set(0, 200, 30);
      pc.TCMode = PaymentCalculation.TransCostMode.Percent;
      // 10 percent of the 230 base is 23, and 230 plus 23 is 253, which the limit of 250 then cuts
      // down.
      pc.TransCosts.Add(new PctTransCost { Value = 10 });
      pc.Components.ValuesList[0].RDLimit.SetAmount(250, Grid.Currencies.EUR);
      List<string[]> rows = Rows();
      Assert.Equal(new List<decimal> { 23 }, Col(rows, "Transaction costs (Percent)"));
      Assert.Equal(new List<decimal> { 250 }, Col(rows, "Payment"));
    }

    [Fact]
    public void UnselectedLimitElementFallsBackToFirstSelected() {
      MakeGrid(Grid.Currencies.EUR, 1);
      pc.Diffs.AddCategory(2);
      pc.DiffCategories.Add(new DiffCategory("Zone", new List<string> { "A", "B" }));
      pc.Diffs.SelectElement(DiffCollection.DiffSelectMode.Calc, 0, 0);
      pc.Diffs.SelectElement(DiffCollection.DiffSelectMode.Calc, 0, 1);
      // Only element B is selected for the limit, so A uses B's 300 instead of its own 50. A pays
      // its full 100, while B's 600 is cut to 300.
      pc.Diffs.SelectElement(DiffCollection.DiffSelectMode.RDLimit, 0, 1);
      Set(0, 100, 0);
      Set(1, 600, 0);
      pc.Components.ValuesList[0].RDLimit.SetAmount(50, Grid.Currencies.EUR);
      pc.Components.ValuesList[1].RDLimit.SetAmount(300, Grid.Currencies.EUR);
      List<string[]> rows = Rows();
      Assert.Equal(new[] { "Combination: A", "Combination: B" }, rows.Where(r => r[0].StartsWith("Combination")).Select(r => r[0]));
      Assert.Equal(new List<decimal> { 300, 300 }, Col(rows, "RD limit"));
      Assert.Equal(new List<decimal> { 100, 300 }, Col(rows, "Payment"));
    }

    [Fact]
    public void GridWithNoCalculationAborts() {
      MakeGrid(Grid.Currencies.EUR, 1);
      g.PaymentCalcs.Clear();
      GridOutputForm f = null;
      // Building the form with no calculation is expected to show one message box, answered with
      // OK, and to leave the form's result as Abort.
      Modal m = Modal.Run(() => f = new GridOutputForm(), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
      Assert.Equal(DialogResult.Abort, f.DialogResult);
      f.Dispose();
    }
  }
}
