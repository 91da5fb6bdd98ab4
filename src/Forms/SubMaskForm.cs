/*
 * Lets the user edit a sub-mask's title, formula and element grid, and try the formula. The
 * constructor copies the sub-mask into the controls. ReadForm builds a separate SubMask from them,
 * and Evaluate runs on that copy. OK writes the copy's title, formula and element list back into
 * the sub-mask that was passed in. Cancel leaves that sub-mask unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AGRIGRID.Forms {
  /// <summary>
  /// Edits a sub-mask in place: title, formula and elements (one-character id, title, data
  /// source, unit, value). Evaluate shows the formula with the values put in and its result.
  /// </summary>
  public class SubMaskForm : Form {
    /// <summary>
    /// The caller's sub-mask; only OK changes it.
    /// </summary>
    private SubMask subMask;
    private TextBox titleBox;
    private TextBox formulaBox;
    private DataGridView elemGrid;
    private Label resultLabel;

    public SubMaskForm(SubMask subMask) {
      this.subMask = subMask;
      InitializeComponent();
      titleBox.Text = subMask.Title;
      formulaBox.Text = subMask.Formula;
      foreach (SubMaskElem sme in subMask.Elements) {
        // Cell order matches the columns built in InitializeComponent: id, title, source, unit,
        // value.
        elemGrid.Rows.Add(sme.ID.ToString(), sme.Title, sme.DataSource, sme.Unit, sme.Value.ToString());
      }
    }

    private void InitializeComponent() {
      titleBox = new TextBox { Dock = DockStyle.Fill };
      formulaBox = new TextBox { Dock = DockStyle.Fill };
      elemGrid = new DataGridView { Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
      elemGrid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Id", MaxInputLength = 1, FillWeight = 25 });
      elemGrid.Columns.Add("title", "Title");
      elemGrid.Columns.Add("source", "Data source");
      elemGrid.Columns.Add("unit", "Unit");
      elemGrid.Columns.Add("value", "Value");
      resultLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
      TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5 };
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      table.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
      table.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
      table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      table.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
      table.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
      table.Controls.Add(new Label { Text = "Title", AutoSize = true }, 0, 0);
      table.Controls.Add(titleBox, 1, 0);
      table.Controls.Add(new Label { Text = "Formula", AutoSize = true }, 0, 1);
      table.Controls.Add(formulaBox, 1, 1);
      table.Controls.Add(elemGrid, 0, 2);
      table.SetColumnSpan(elemGrid, 2);
      Button evaluateBtn = new Button { Text = "Evaluate", BackColor = Color.LightYellow, UseVisualStyleBackColor = false };
      evaluateBtn.Click += evaluateBtn_Click;
      table.Controls.Add(evaluateBtn, 0, 3);
      table.Controls.Add(resultLabel, 1, 3);
      Button okBtn = new Button { Text = "OK", BackColor = Color.LightGreen, UseVisualStyleBackColor = false };
      okBtn.Click += okBtn_Click;
      Button cancelBtn = new Button { Text = "Cancel", BackColor = Color.Azure, UseVisualStyleBackColor = false, DialogResult = DialogResult.Cancel };
      FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
      buttons.Controls.AddRange(new Control[] { okBtn, cancelBtn });
      table.Controls.Add(buttons, 0, 4);
      table.SetColumnSpan(buttons, 2);
      Controls.Add(table);
      CancelButton = cancelBtn;
      ClientSize = new Size(560, 360);
      StartPosition = FormStartPosition.CenterScreen;
      Text = "AGRIGRID - Sub-mask";
    }

    private static string Cell(DataGridViewRow row, int col) {
      // Convert.ToString gives an empty string for a cell with no value, so Trim and the checks
      // below never meet null.
      return Convert.ToString(row.Cells[col].Value).Trim();
    }

    // A sub-mask made from what the window shows, or null (after a message) when an id is not
    // one character or a value is not a number. An empty value counts as 0.
    private SubMask ReadForm() {
      // Commits a cell that is still being edited, so its typed text is read too.
      elemGrid.EndEdit();
      List<SubMaskElem> elements = new List<SubMaskElem>();
      foreach (DataGridViewRow row in elemGrid.Rows) {
        // The grid's blank row for adding elements is not an element.
        if (row.IsNewRow) {
          continue;
        }
        double value = 0;
        if (Cell(row, 0).Length != 1) {
          MessageBox.Show("Each element needs a one-character id.");
          return null;
        }
        // A blank value skips parsing and keeps 0. Any other text that TryParse rejects stops the
        // whole read.
        if (Cell(row, 4) != "" && !double.TryParse(Cell(row, 4), out value)) {
          MessageBox.Show("The value of element " + Cell(row, 0) + " is not a number.");
          return null;
        }
        SubMaskElem sme = new SubMaskElem(Cell(row, 0)[0], Cell(row, 1), Cell(row, 2), Cell(row, 3), null);
        sme.Value = value;
        elements.Add(sme);
      }
      return new SubMask(titleBox.Text.Trim(), formulaBox.Text, elements);
    }

    // Evaluates a copy, so Cancel still leaves the sub-mask as it was.
    private void evaluateBtn_Click(object sender, EventArgs e) {
      SubMask sm = ReadForm();
      if (sm != null && sm.Evaluate()) {
        resultLabel.Text = sm.IntermediateCalc + " = " + sm.Result;
      }
    }

    private void okBtn_Click(object sender, EventArgs e) {
      SubMask sm = ReadForm();
      if (sm == null) {
        return;
      }
      if (sm.Title == "") {
        MessageBox.Show("Please enter a title.");
        return;
      }
      subMask.Title = sm.Title;
      subMask.Formula = sm.Formula;
      // The copy's list replaces the old one whole, so rows deleted in the grid are gone from the
      // sub-mask.
      subMask.Elements = sm.Elements;
      DialogResult = DialogResult.OK;
    }
  }
}
