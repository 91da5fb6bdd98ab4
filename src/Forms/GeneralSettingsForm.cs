/*
 * Shows the current grid's general settings in a two-column table and writes them back to that
 * grid only when OK passes the rate check. The constructor fills the fields from
 * Settings.Default.currentGrid and lists the grid's categories checked, then the library's
 * categories whose titles the grid lacks, unchecked. OK replaces the grid's categories with
 * whatever is checked, and Back closes without changing anything.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms {
  /// <summary>
  /// Edits the current grid's description, currency, exchange rate, unit and the library
  /// differentiation categories that its calculations may use.
  /// </summary>
  public class GeneralSettingsForm : BaseGridForm {
    private TableLayoutPanel table;
    private TextBox descriptionText;
    private ComboBox currencyCombo;
    private TextBox rateText;
    private ComboBox unitCombo;
    private CheckedListBox diffsList;
    private FlowLayoutPanel buttons;
    private Button backBtn;
    private Button okBtn;

    private void InitializeComponent() {
      table = new TableLayoutPanel();
      descriptionText = new TextBox();
      currencyCombo = new ComboBox();
      rateText = new TextBox();
      unitCombo = new ComboBox();
      diffsList = new CheckedListBox();
      buttons = new FlowLayoutPanel();
      backBtn = new Button();
      okBtn = new Button();
      table.SuspendLayout();
      SuspendLayout();
      table.Dock = DockStyle.Fill;
      table.ColumnCount = 2;
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      AddRow("Description", descriptionText, 0);
      AddRow("Currency", currencyCombo, 1);
      AddRow("Exchange rate to euro", rateText, 2);
      AddRow("Unit", unitCombo, 3);
      AddRow("Differentiation categories", diffsList, 4);
      table.Controls.Add(buttons, 0, 5);
      table.SetColumnSpan(buttons, 2);
      descriptionText.Dock = DockStyle.Fill;
      currencyCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      unitCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      currencyCombo.MinimumSize = unitCombo.MinimumSize = new Size(150, 0);
      diffsList.Dock = DockStyle.Fill;
      diffsList.CheckOnClick = true;
      buttons.Dock = DockStyle.Fill;
      buttons.AutoSize = true;
      buttons.Controls.Add(backBtn);
      buttons.Controls.Add(okBtn);
      backBtn.BackColor = Color.Azure;
      backBtn.Text = "< Back";
      backBtn.Click += new EventHandler(backBtn_Click);
      okBtn.BackColor = Color.Azure;
      okBtn.Text = "OK";
      okBtn.Click += new EventHandler(okBtn_Click);
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(460, 300);
      Controls.Add(table);
      StartPosition = FormStartPosition.CenterScreen;
      Text = "AGRIGRID - General Settings";
      table.ResumeLayout(false);
      table.PerformLayout();
      ResumeLayout(false);
    }

    private void AddRow(string label, Control control, int row) {
      // The categories row's label is pinned to the top and that row takes all spare height, while
      // every other row is sized to its control.
      table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = control == diffsList ? AnchorStyles.Left | AnchorStyles.Top : AnchorStyles.Left }, 0, row);
      table.Controls.Add(control, 1, row);
      table.RowStyles.Add(control == diffsList ? new RowStyle(SizeType.Percent, 100F) : new RowStyle(SizeType.AutoSize));
    }

    public GeneralSettingsForm() {
      InitializeComponent();
      Grid grid = Settings.Default.currentGrid;
      descriptionText.Text = grid.Description;
      currencyCombo.DataSource = Enum.GetValues(typeof(Grid.Currencies));
      currencyCombo.SelectedItem = grid.CalcCurrency;
      rateText.Text = grid.ExchangeRateToEuro.ToString();
      unitCombo.DataSource = Enum.GetValues(typeof(Grid.Unit));
      unitCombo.SelectedItem = grid.CalcUnit;
      // The grid's own categories (checked), then the library's that it does not hold by title.
      foreach (DiffCategory dc in grid.AvailableDiffs) {
        diffsList.Items.Add(dc, true);
      }
      foreach (DiffCategory dc in Settings.Default.currentLibrary.DiffCategories) {
        if (!grid.AvailableDiffs.Exists(a => a.Title == dc.Title)) {
          diffsList.Items.Add(dc, false);
        }
      }
    }

    private void okBtn_Click(object sender, EventArgs e) {
      double rate;
      // TryParse uses the current culture. A rate of zero or less is refused and the form stays
      // open with nothing written to the grid.
      if (!double.TryParse(rateText.Text, out rate) || rate <= 0) {
        MessageBox.Show("The exchange rate to euro must be a positive number.");
        return;
      }
      Grid grid = Settings.Default.currentGrid;
      grid.Description = descriptionText.Text;
      grid.CalcCurrency = (Grid.Currencies)currencyCombo.SelectedItem;
      grid.ExchangeRateToEuro = rate;
      grid.CalcUnit = (Grid.Unit)unitCombo.SelectedItem;
      // The new list keeps the order shown: checked grid categories first, then checked library
      // ones.
      grid.AvailableDiffs = diffsList.CheckedItems.Cast<DiffCategory>().ToList();
      Close();
    }

    private void backBtn_Click(object sender, EventArgs e) {
      Close();
    }
  }
}
