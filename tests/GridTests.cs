/*
 * Builds grids through NewGridForm and changes the current grid through GeneralSettingsForm, both
 * driven by Kit's reflection helpers. Results are read from Settings.Default.currentGrid. The grid
 * window and message boxes opened by these forms are answered with Modal.Run, and the recorded
 * window sequence is part of each check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AGRIGRID.Forms;
using AGRIGRID.Properties;
using Xunit;

using static AGRIGRID.Tests.Kit;

namespace AGRIGRID.Tests {
  public class GridTests {
    [Theory]
    [InlineData(Grid.Approaches.Balance_Sheet)]
    [InlineData(Grid.Approaches.Practices)]
    public void NewGridGivesEachCalculationItsOwnTree(Grid.Approaches approach) {
      Library lib = new Library();
      // Index 3 of a new library is the measure whose code the test later expects to be 214.
      // Adding a sub-grid name gives the new grid a second payment calculation.
      lib.RDMeasures[3].SubGrids.Add("Organic conversion");
      lib.PracticeRevenues.Add(new FadnComponent(null, "Premium", "PR1", FadnComponent.FadnType.Revenue, true));
      lib.PracticeCosts.Add(new FadnComponent(null, "Extra labour", "PC1", FadnComponent.FadnType.Cost, true));
      Settings.Default.currentLibrary = lib;
      // A file path is set here so the test can check that creating a grid cuts it down to its
      // folder.
      Settings.Default.gridPath = "/tmp/grids/old.agg";
      NewGridForm form = new NewGridForm();
      Get<ComboBox>(form, "rdMeasureCombo").SelectedItem = lib.RDMeasures[3];
      Get<ComboBox>(form, "approachCombo").SelectedItem = approach;
      // The grid window is closed from its message loop, so that its closing question gets answered too.
      Action<Form> closeGrid = f => f.BeginInvoke(new Action(() => f.DialogResult = DialogResult.Cancel));
      // The answers are consumed in order: the grid window is cancelled first, then its closing
      // question is answered No.
      Modal m = Modal.Run(() => Click(form, "okBtn_Click"), closeGrid, Modal.Close(DialogResult.No));
      Assert.Equal(new[] { "GridForm", "MessageBox" }, m.Seen);
      Grid g = Settings.Default.currentGrid;
      Assert.Equal(214, g.RdMeasureCode);
      Assert.Equal(approach, g.DataEntryApproach);
      // "/tmp/grids/old.agg" becomes "/tmp/grids/", the folder of the previous path.
      Assert.Equal("/tmp/grids/", Settings.Default.gridPath);
      // The first calculation is named after the measure, and each sub-grid adds one more after
      // it.
      Assert.Equal(new[] { lib.RDMeasures[3].Title, "Organic conversion" }, g.PaymentCalcs.Select(pc => pc.Description));
      FadnComponent first = g.PaymentCalcs[0].Components, second = g.PaymentCalcs[1].Components;
      // None of the calculation trees may be the grid's own hierarchy or each other, so editing
      // one calculation's values cannot change another.
      Assert.NotSame(g.FadnHierarchy, first);
      Assert.NotSame(g.FadnHierarchy, second);
      Assert.NotSame(first, second);
      // Practices trees hold the library's practice revenues as positive children and its costs as
      // negative children, whose Parent is the calculation's own copy of the root.
      if (approach == Grid.Approaches.Practices) {
        Assert.Equal("Premium", second.PositiveSubComponents.Single().Title);
        Assert.Equal("Extra labour", second.NegativeSubComponents.Single().Title);
        Assert.Same(second, second.NegativeSubComponents[0].Parent);
      } else {
        // A Balance_Sheet tree is rooted at "Gross margin", with one negative child, "Specific
        // costs".
        Assert.Equal("Gross margin", second.Title);
        Assert.Equal("Specific costs", second.NegativeSubComponents.Single().Title);
      }
    }

    [Fact]
    public void NewGridAbortsWithoutRDMeasure() {
      Library lib = new Library();
      lib.RDMeasures.Clear();
      Settings.Default.currentLibrary = lib;
      NewGridForm form = null;
      // The message box appears while the form is being constructed, so the constructor itself has
      // to run inside Modal.Run.
      Modal m = Modal.Run(() => form = new NewGridForm(), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
      Assert.Equal(DialogResult.Abort, form.DialogResult);
    }

    [Fact]
    public void GeneralSettingsChangeTheGrid() {
      Library lib = new Library();
      lib.DiffCategories.Add(new DiffCategory("Region", new List<string> { "North", "South" }));
      NewCalculation(lib);
      Grid g = Settings.Default.currentGrid;
      GeneralSettingsForm form = new GeneralSettingsForm();
      Get<TextBox>(form, "descriptionText").Text = "Upland grid";
      Get<ComboBox>(form, "currencyCombo").SelectedItem = Grid.Currencies.GBP;
      Get<TextBox>(form, "rateText").Text = "2";
      Get<ComboBox>(form, "unitCombo").SelectedItem = Grid.Unit.Holding;
      // Checking item 0 makes the library's own DiffCategory object available to the grid, not a
      // copy of it.
      Get<CheckedListBox>(form, "diffsList").SetItemChecked(0, true);
      Modal m = Modal.Run(() => Click(form, "okBtn_Click"));
      // No window at all means OK accepted the settings without a message box.
      Assert.Empty(m.Seen);
      Assert.Equal("Upland grid", g.Description);
      Assert.Equal(Grid.Currencies.GBP, g.CalcCurrency);
      Assert.Equal(2, g.ExchangeRateToEuro);
      Assert.Equal(Grid.Unit.Holding, g.CalcUnit);
      Assert.Same(lib.DiffCategories[0], g.AvailableDiffs.Single());
    }

    [Fact]
    public void GeneralSettingsRefuseARateThatIsNotPositive() {
      NewCalculation();
      Grid g = Settings.Default.currentGrid;
      GeneralSettingsForm form = new GeneralSettingsForm();
      Get<TextBox>(form, "descriptionText").Text = "Upland grid";
      Get<TextBox>(form, "rateText").Text = "0";
      Modal m = Modal.Run(() => Click(form, "okBtn_Click"), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
      // "None" and 1 are the values a new grid has after Init, so the refused rate left every
      // setting unchanged.
      Assert.Equal("None", g.Description);
      Assert.Equal(1, g.ExchangeRateToEuro);
    }
  }
}
