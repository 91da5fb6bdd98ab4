using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AGRIGRID.Forms;
using AGRIGRID.Properties;
using Xunit;

namespace AGRIGRID.Tests {
  public class GridTests {
    static void Click(Form f, string handler) {
      f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
    }

    static T Field<T>(Form f, string name) {
      return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
    }

    static Grid NewGrid(Library lib) {
      Settings.Default.currentLibrary = lib;
      Grid g = new Grid();
      Settings.Default.currentGrid = g;
      g.Init(214, Grid.Approaches.Balance_Sheet);
      g.InitBalanceSheetTree(lib.FadnHierarchy);
      foreach (var pc in g.PaymentCalcs) pc.SetComponents(g.FadnHierarchy);
      return g;
    }

    [Theory]
    [InlineData(Grid.Approaches.Balance_Sheet)]
    [InlineData(Grid.Approaches.Practices)]
    public void NewGridGivesEachCalculationItsOwnTree(Grid.Approaches approach) {
      Library lib = new Library();
      lib.RDMeasures[3].SubGrids.Add("Organic conversion");
      lib.PracticeRevenues.Add(new FadnComponent(null, "Premium", "PR1", FadnComponent.FadnType.Revenue, true));
      lib.PracticeCosts.Add(new FadnComponent(null, "Extra labour", "PC1", FadnComponent.FadnType.Cost, true));
      Settings.Default.currentLibrary = lib;
      Settings.Default.gridPath = "/tmp/grids/old.agg";
      NewGridForm form = new NewGridForm();
      Field<ComboBox>(form, "rdMeasureCombo").SelectedItem = lib.RDMeasures[3];
      Field<ComboBox>(form, "approachCombo").SelectedItem = approach;
      // The grid window is closed from its message loop, so that its closing question gets answered too.
      Action<Form> closeGrid = f => f.BeginInvoke(new Action(() => f.DialogResult = DialogResult.Cancel));
      Modal m = Modal.Run(() => Click(form, "okBtn_Click"), closeGrid, Modal.Close(DialogResult.No));
      Assert.Equal(new[] { "GridForm", "MessageBox" }, m.Seen);
      Grid g = Settings.Default.currentGrid;
      Assert.Equal(214, g.RdMeasureCode);
      Assert.Equal(approach, g.DataEntryApproach);
      Assert.Equal("/tmp/grids/", Settings.Default.gridPath);
      Assert.Equal(new[] { lib.RDMeasures[3].Title, "Organic conversion" }, g.PaymentCalcs.Select(pc => pc.Description));
      FadnComponent first = g.PaymentCalcs[0].Components, second = g.PaymentCalcs[1].Components;
      Assert.NotSame(g.FadnHierarchy, first);
      Assert.NotSame(g.FadnHierarchy, second);
      Assert.NotSame(first, second);
      if (approach == Grid.Approaches.Practices) {
        Assert.Equal("Premium", second.PositiveSubComponents.Single().Title);
        Assert.Equal("Extra labour", second.NegativeSubComponents.Single().Title);
        Assert.Same(second, second.NegativeSubComponents[0].Parent);
      } else {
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
      Modal m = Modal.Run(() => form = new NewGridForm(), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
      Assert.Equal(DialogResult.Abort, form.DialogResult);
    }

    [Fact]
    public void GeneralSettingsChangeTheGrid() {
      Library lib = new Library();
      lib.DiffCategories.Add(new DiffCategory("Region", new List<string> { "North", "South" }));
      Grid g = NewGrid(lib);
      GeneralSettingsForm form = new GeneralSettingsForm();
      Field<TextBox>(form, "descriptionText").Text = "Upland grid";
      Field<ComboBox>(form, "currencyCombo").SelectedItem = Grid.Currencies.GBP;
      Field<TextBox>(form, "rateText").Text = "2";
      Field<ComboBox>(form, "unitCombo").SelectedItem = Grid.Unit.Holding;
      Field<CheckedListBox>(form, "diffsList").SetItemChecked(0, true);
      Modal m = Modal.Run(() => Click(form, "okBtn_Click"));
      Assert.Empty(m.Seen);
      Assert.Equal("Upland grid", g.Description);
      Assert.Equal(Grid.Currencies.GBP, g.CalcCurrency);
      Assert.Equal(2, g.ExchangeRateToEuro);
      Assert.Equal(Grid.Unit.Holding, g.CalcUnit);
      Assert.Same(lib.DiffCategories[0], g.AvailableDiffs.Single());
    }

    [Fact]
    public void GeneralSettingsRefuseARateThatIsNotPositive() {
      Grid g = NewGrid(new Library());
      GeneralSettingsForm form = new GeneralSettingsForm();
      Field<TextBox>(form, "descriptionText").Text = "Upland grid";
      Field<TextBox>(form, "rateText").Text = "0";
      Modal m = Modal.Run(() => Click(form, "okBtn_Click"), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
      Assert.Equal("None", g.Description);
      Assert.Equal(1, g.ExchangeRateToEuro);
    }
  }
}
