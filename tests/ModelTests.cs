/*
 * Tests the model classes directly, without their windows: SubMask formula evaluation, the value
 * slots driven by a DiffCollection's combination tree, the sums made by
 * FadnComponent.UpdateValues, Money conversion, and Grid save and open. Kit.NewCalculation
 * supplies a current grid and calculation with a balance sheet tree. Leaf reaches a leaf of that
 * tree, and Enter writes one slot's amounts in the order the totals depend on.
 */
using System.Collections.Generic;
using System.IO;
using AGRIGRID.Properties;
using Xunit;

using static AGRIGRID.Tests.Kit;

namespace AGRIGRID.Tests {
  public class ModelTests {
    /// <summary>
    /// The root's first positive child holds the output leaves and its first negative child the
    /// cost leaves; i picks a positive sub-component of that child.
    /// </summary>
    private static FadnComponent Leaf(FadnComponent root, bool output, int i) {
      return (output ? root.PositiveSubComponents[0] : root.NegativeSubComponents[0]).PositiveSubComponents[i];
    }

    private static void Enter(FadnComponent fc, int slot, decimal baseline, decimal commitment) {
      fc.ValuesList[slot].Baseline.Value.SetAmount(baseline, Grid.Currencies.EUR);
      fc.ValuesList[slot].Commitment.Value.SetAmount(commitment, Grid.Currencies.EUR);
      // The additional commitment is derived from the two amounts just set, so it has to be
      // computed after both are written.
      fc.ValuesList[slot].CalcAdditionalCommitment(fc);
      // The test expects the root totals to be current after this call on the leaf's parent.
      fc.Parent.UpdateValues(Grid.Currencies.EUR);
    }

    private static decimal Amount(GridValueElem gve) {
      return gve.Value.GetAmount(Grid.Currencies.EUR);
    }

    [Fact]
    public void SubMaskEvaluatesBracketsAndPrecedenceAndRefusesMismatchedBrackets() {
      List<SubMaskElem> elems = new List<SubMaskElem> { new SubMaskElem('A'), new SubMaskElem('B') };
      elems[0].Value = 2;
      elems[1].Value = 3;
      SubMask sm = new SubMask("Yield", "(a + B) * B ^ A - 1", elems);
      Assert.True(sm.Evaluate());
      // The letters match case-insensitively ("a" reads A = 2), and ^ binds tighter than *, so (2
      // + 3) * 3 ^ 2 - 1 = 5 * 9 - 1 = 44.
      Assert.Equal(44, sm.Result);
      Assert.Equal("(2 + 3) * 3 ^ 2 - 1", sm.IntermediateCalc);

      sm.Formula = "((A + B) * 2";
      bool ok = true;
      // Unbalanced brackets show one message box and make Evaluate return false.
      Modal m = Modal.Run(() => ok = sm.Evaluate(), Modal.Close(System.Windows.Forms.DialogResult.OK));
      Assert.False(ok);
      Assert.Equal(new[] { "MessageBox" }, m.Seen.ToArray());
      // A failed evaluation leaves the previous Result of 44 in place.
      Assert.Equal(44, sm.Result);
    }

    [Fact]
    public void ValueSlotsFollowTheCombinationTreeAsCategoriesComeAndGo() {
      PaymentCalculation pc = NewCalculation();
      FadnComponent leaf = Leaf(pc.Components, true, 0);
      DiffCollection diffs = pc.Diffs;
      // a two-element category removed alone takes one combination away
      diffs.AddCategory(2);
      // Removing a category shows no window here, and the slots fall back to the single
      // combination.
      Assert.Equal(0, Modal.Run(() => diffs.RemoveCategory(0)).Unexpected);
      Assert.Single(leaf.ValuesList);
      diffs.AddCategory(3);
      // Slot 2 is element 3 of the three-element category.
      Enter(leaf, 2, 30, 0);
      diffs.AddCategory(2);
      // Three elements times two gives 6 combinations, and every value list in the tree follows
      // that count.
      Assert.Equal(6, diffs.DiffComboTree.GetAllLeafNodes().Count);
      Assert.Equal(6, leaf.ValuesList.Count);
      Assert.Equal(6, pc.Components.ValuesList.Count);
      // element 2 of the first category became slots 4 and 5
      Assert.Equal(30, Amount(leaf.ValuesList[4].Baseline));
      Assert.Equal(30, Amount(leaf.ValuesList[5].Baseline));
      // With the two-element category nested under the first, element k of the first category owns
      // slots 2k and 2k + 1, so slot 3 belongs to element 1 and still holds 0.
      Assert.Equal(0, Amount(leaf.ValuesList[3].Baseline));

      // removing the two-element category drops one combination of each pair
      diffs.RemoveCategory(1);
      Assert.Equal(3, diffs.DiffComboTree.GetAllLeafNodes().Count);
      Assert.Equal(3, leaf.ValuesList.Count);
      // After the nested category goes, the value of element 2 sits in slot 2 again.
      Assert.Equal(30, Amount(leaf.ValuesList[2].Baseline));
      diffs.RemoveCategory(0);
      Assert.Single(leaf.ValuesList);
      Assert.Single(pc.Components.ValuesList);
      // a node is not equal to a data value (and the typed Equals returns)
      Assert.False(diffs.DiffComboTree.Equals(true));
    }

    [Fact]
    public void UpdateValuesSumsTheTreeAndSetsTheAdditionalCommitmentPerType() {
      PaymentCalculation pc = NewCalculation();
      FadnComponent root = pc.Components;
      Enter(Leaf(root, true, 0), 0, 100, 60);
      Enter(Leaf(root, true, 1), 0, 40, 40);
      Enter(Leaf(root, false, 0), 0, 30, 50);
      ValueInstanceSlot output = root.PositiveSubComponents[0].ValuesList[0];
      ValueInstanceSlot costs = root.NegativeSubComponents[0].ValuesList[0];
      ValueInstanceSlot total = root.ValuesList[0];
      // The output baseline is 100 + 40 = 140, and the output commitment is 60 + 40 = 100.
      Assert.Equal(140, Amount(output.Baseline));
      Assert.Equal(40, Amount(output.AdditionalCommitment));  // income foregone
      Assert.Equal(20, Amount(costs.AdditionalCommitment));   // extra cost
      // Costs count negatively: the baseline is 140 - 30 = 110 and the commitment is 100 - 50 =
      // 50, while the additional commitment adds both sides, 40 + 20 = 60.
      Assert.Equal(110, Amount(total.Baseline));
      Assert.Equal(50, Amount(total.Commitment));
      Assert.Equal(60, Amount(total.AdditionalCommitment));
      Assert.Equal("Derived from more detailed grid components", total.Baseline.DataSource);
    }

    [Fact]
    public void MoneyIsKeptInEuroAndShownInTheGridCurrency() {
      NewCalculation();
      Grid g = Settings.Default.currentGrid;
      g.CalcCurrency = Grid.Currencies.GBP;
      g.ExchangeRateToEuro = 0.8;
      Money m = new Money();
      m.SetAmount(80, Grid.Currencies.GBP);
      // The rate is grid currency per euro, so 80 GBP / 0.8 = 100 EUR is what is stored.
      Assert.Equal(100, m.GetAmount(Grid.Currencies.EUR));
      // ToString shows the amount in the grid currency, so 80 is shown.
      Assert.Equal("80", m.ToString());
    }

    [Fact]
    public void AGridSavedAndOpenedAgainKeepsItsCalculationsAndValues() {
      PaymentCalculation pc = NewCalculation();
      Grid g = Settings.Default.currentGrid;
      pc.Diffs.AddCategory(2);
      pc.DiffCategories.Add(new DiffCategory("Zone", new List<string> { "Upland", "Lowland" }));
      pc.TransCosts.Add(new PctTransCost { Title = "Advice", Value = 5 });
      // With one two-element category there are two slots, and slot 1 gets baseline 70 and
      // commitment 20.
      Enter(Leaf(pc.Components, true, 0), 1, 70, 20);
      string path = Path.GetTempFileName();
      g.Save(path);
      Grid back = Grid.OpenFile(path);
      File.Delete(path);
      Assert.Equal(g.PaymentCalcs.Count, back.PaymentCalcs.Count);
      PaymentCalculation pc2 = back.PaymentCalcs[0];
      Assert.Equal("Lowland", pc2.DiffCategories[0].Elements[1]);
      Assert.Equal(5, ((PctTransCost)pc2.TransCosts[0]).Value);
      // 70 - 20 = 50 income foregone reaches the root's slot 1 and survives the file round trip.
      Assert.Equal(50, Amount(pc2.Components.ValuesList[1].AdditionalCommitment));
      // the value lists are still observers of the opened calculation's differentiation
      pc2.Diffs.AddCategory(2);
      // Two existing slots times a new two-element category gives 4 slots, which shows the
      // reopened value lists still follow the category changes.
      Assert.Equal(4, Leaf(pc2.Components, true, 0).ValuesList.Count);
    }
  }
}
