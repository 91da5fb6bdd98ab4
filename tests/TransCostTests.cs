/*
 * Drives the transaction cost dialogs through their handlers and checks what they leave in the
 * current calculation. NewCalc must run first: it makes a fresh calculation and sets the grid to
 * GBP at 0.9 per euro, which matters wherever an entered amount is compared in euros. Each test
 * opens a dialog inside Modal.Run with one responder for each window it expects. It then checks
 * the window kinds recorded in Seen, or the count of unexpected windows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AGRIGRID.Forms;
using AGRIGRID.Properties;
using Xunit;

using static AGRIGRID.Tests.Kit;

namespace AGRIGRID.Tests {
  public class TransCostTests {
    // a grid in GBP (0.9 GBP for one euro) with its first calculation current
    static PaymentCalculation NewCalc(PaymentCalculation.TransCostMode mode) {
      PaymentCalculation pc = NewCalculation();
      Grid g = Settings.Default.currentGrid;
      g.CalcCurrency = Grid.Currencies.GBP;
      g.ExchangeRateToEuro = 0.9;
      pc.TCMode = mode;
      return pc;
    }

    // answers a TransCostSubForm: fills it and presses OK
    static Action<Form> Enter(string title, string value) {
      return f => {
        Get<TextBox>(f, "titleBox").Text = title;
        Get<TextBox>(f, "valueBox").Text = value;
        Click(f, "okBtn_Click");
      };
    }

    [Fact]
    public void FixedCostIsAddedInGridCurrency() {
      PaymentCalculation pc = NewCalc(PaymentCalculation.TransCostMode.Fixed);
      var tcf = new TransactionCostsForm();
      // 90 GBP at 0.9 GBP per euro is 100 euros, which is what the new cost reports in EUR.
      Modal m = Modal.Run(() => Click(tcf, "newTCBtn_Click"), Enter("Audit", "90"));
      Assert.Equal(new[] { "TransCostSubForm" }, m.Seen);
      FixedTransCost tc = Assert.IsType<FixedTransCost>(Assert.Single(pc.TransCosts));
      Assert.Equal("Audit", tc.Title);
      Assert.Equal(100m, tc.Value.GetAmount(Grid.Currencies.EUR));
      Assert.Equal("Audit", Get<ListBox>(tcf, "tcListBox").Items[0]);
    }

    [Fact]
    public void PercentTotalOver20IsRefused() {
      PaymentCalculation pc = NewCalc(PaymentCalculation.TransCostMode.Percent);
      var tcf = new TransactionCostsForm();
      Modal.Run(() => Click(tcf, "newTCBtn_Click"), Enter("Advice", "15"));
      // 15 plus 5.5 is 20.5, which is over 20, so a message box follows the sub-form and the
      // second cost is not added.
      Modal m = Modal.Run(() => Click(tcf, "newTCBtn_Click"), Enter("Travel", "5.5"), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "TransCostSubForm", "MessageBox" }, m.Seen);
      Assert.Equal(15, Assert.IsType<PctTransCost>(Assert.Single(pc.TransCosts)).Value);
    }

    [Fact]
    public void ModeChangeEmptiesListAfterYes() {
      PaymentCalculation pc = NewCalc(PaymentCalculation.TransCostMode.Fixed);
      pc.TransCosts.Add(new FixedTransCost());
      var tcf = new TransactionCostsForm();
      // Changing the mode while a cost exists raises a question; answering Yes switches the mode
      // and clears the list.
      Modal m = Modal.Run(() => Get<ComboBox>(tcf, "tcModeCombo").SelectedItem = PaymentCalculation.TransCostMode.Percent,
        Modal.Close(DialogResult.Yes));
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
      Assert.Equal(PaymentCalculation.TransCostMode.Percent, pc.TCMode);
      Assert.Empty(pc.TransCosts);
    }

    [Fact]
    public void EditChangesTheCostInPlace() {
      PaymentCalculation pc = NewCalc(PaymentCalculation.TransCostMode.Percent);
      PctTransCost tc = new PctTransCost { Title = "Advice", Value = 4 };
      pc.TransCosts.Add(tc);
      var tcf = new TransactionCostsForm();
      Get<ListBox>(tcf, "tcListBox").SelectedIndex = 0;
      // Editing the selected entry changes the same object rather than replacing it, and no
      // unexpected window opens.
      Modal m = Modal.Run(() => Click(tcf, "editTCBtn_Click"), Enter("Advice 2", "6"));
      Assert.Equal(0, m.Unexpected);
      Assert.Same(tc, Assert.Single(pc.TransCosts));
      Assert.Equal("Advice 2", tc.Title);
      Assert.Equal(6, tc.Value);
    }

    [Fact]
    public void ValueNotANumberIsRefused() {
      NewCalc(PaymentCalculation.TransCostMode.Percent);
      PctTransCost tc = new PctTransCost { Title = "Advice", Value = 4 };
      var f = new TransCostSubForm(PaymentCalculation.TransCostMode.Percent, tc);
      Get<TextBox>(f, "titleBox").Text = "Changed";
      Get<TextBox>(f, "valueBox").Text = "four";
      // The text four is not a number, so the form shows a message box and writes nothing back:
      // the cost keeps its title and value, and formDataTC stays null.
      Modal m = Modal.Run(() => Click(f, "okBtn_Click"), Modal.Close(DialogResult.OK));
      Assert.Equal(new[] { "MessageBox" }, m.Seen);
      Assert.Equal("Advice", tc.Title);
      Assert.Equal(4, tc.Value);
      Assert.Null(f.formDataTC);
    }

    [Fact]
    public void RDLimitsKeptPerCombinationAndFinishEndsChain() {
      PaymentCalculation pc = NewCalc(PaymentCalculation.TransCostMode.Fixed);
      pc.Diffs.AddCategory(2);
      pc.DiffCategories.Add(new DiffCategory("Zone", new List<string> { "Lowland", "Upland" }));
      var tcf = new TransactionCostsForm();
      List<string> names = new List<string>();
      // Next opens an RDLimitForm. Both zone elements are checked, so the limit grid shows one row
      // per element, and each typed limit goes through the cell-end-edit handler before Finish is
      // pressed.
      Modal m = Modal.Run(() => Click(tcf, "nextBtn_Click"), f => {
        var box = (CheckedListBox)Get<FlowLayoutPanel>(f, "catPanel").Controls[0].Controls[0];
        box.SetItemChecked(0, true);
        box.SetItemChecked(1, true);
        var dgv = Get<DataGridView>(f, "limitGrid");
        string[] limits = { "45", "90" };
        for (int r = 0; r < dgv.Rows.Count; r++) {
          names.Add((string)dgv.Rows[r].Cells[0].Value);
          dgv.Rows[r].Cells[1].Value = limits[r];
          Click(f, "limitGrid_CellEndEdit", new DataGridViewCellEventArgs(1, r));
        }
        Click(f, "finishBtn_Click");
      });
      Assert.Equal(new[] { "RDLimitForm" }, m.Seen);
      Assert.Equal(new[] { "Lowland", "Upland" }, names);
      // 45 and 90 GBP at 0.9 per euro become 50 and 100 euros, one per combination, and Finish
      // leaves the costs form's result as Ignore.
      Assert.Equal(50m, pc.Components.ValuesList[0].RDLimit.GetAmount(Grid.Currencies.EUR));
      Assert.Equal(100m, pc.Components.ValuesList[1].RDLimit.GetAmount(Grid.Currencies.EUR));
      Assert.Equal(DialogResult.Ignore, tcf.DialogResult);
    }
  }
}
