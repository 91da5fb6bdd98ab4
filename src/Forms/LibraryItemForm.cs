/*
 * Edits or creates one simple library item, choosing its input rows by the list mode passed in. A
 * regulation gets a type combo, every item gets a title, and then comes either a code box for
 * practice revenues and costs or a multi-line box for details or category elements. The
 * constructor fills these rows from an existing item according to its runtime type. OK checks the
 * title, then either updates that item in place or builds a new one into Item, and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mode = AGRIGRID.Forms.ListSelectorForm.TreeViewMode;

namespace AGRIGRID.Forms {
  /// <summary>
  /// Editor of one simple library item: an RD commitment, a regulation, a differentiation
  /// category, or a practice revenue or cost. Only the fields of that kind are shown. On OK the
  /// edited or new item is in Item.
  /// </summary>
  public class LibraryItemForm : Form {
    /// <summary>
    /// The caller reads this after OK. It stays null for a new item until OK succeeds.
    /// </summary>
    public object Item;

    private Mode mode;
    private TableLayoutPanel table;
    private ComboBox typeCombo;
    private TextBox titleBox;
    private TextBox codeBox;
    private TextBox detailsBox;

    // item is null for a new item.
    public LibraryItemForm(Mode mode, object item) {
      this.mode = mode;
      Item = item;
      InitializeComponent();
      // Rows are added in order, so the type row comes first, and only for regulations; typeCombo
      // stays null in every other mode.
      if (mode == Mode.regulationMode) {
        typeCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        foreach (object type in Enum.GetValues(typeof(Regulation.RegulationType))) {
          typeCombo.Items.Add(type);
        }
        typeCombo.SelectedIndex = 0;
        AddRow("Type", typeCombo);
      }
      AddRow("Title", titleBox = new TextBox());
      if (mode == Mode.ppRevenueMode || mode == Mode.ppCostMode) {
        AddRow("Code", codeBox = new TextBox());
      } else {
        AddRow(mode == Mode.diffCategoryMode ? "Elements (one per line)" : "Details", detailsBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Height = 120, AcceptsReturn = true });
      }
      // Fields are filled by the item's type, so the item must match the mode. For example, a
      // DiffCategory needs detailsBox, which exists in every mode except the revenue and cost
      // ones.
      if (item is RDCommitment) {
        titleBox.Text = ((RDCommitment)item).Title;
        detailsBox.Text = ((RDCommitment)item).Details;
      } else if (item is Regulation) {
        Regulation r = (Regulation)item;
        titleBox.Text = r.Title;
        detailsBox.Text = r.Details;
        typeCombo.SelectedItem = r.Type;
      } else if (item is DiffCategory) {
        titleBox.Text = ((DiffCategory)item).Title;
        detailsBox.Lines = ((DiffCategory)item).Elements.ToArray();
      } else if (item is FadnComponent) {
        titleBox.Text = ((FadnComponent)item).Title;
        codeBox.Text = ((FadnComponent)item).FadnCode;
      }
    }

    private void InitializeComponent() {
      table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      Button okBtn = new Button { Text = "OK", BackColor = Color.LightGreen, UseVisualStyleBackColor = false };
      okBtn.Click += okBtn_Click;
      Button cancelBtn = new Button { Text = "Cancel", BackColor = Color.Azure, UseVisualStyleBackColor = false, DialogResult = DialogResult.Cancel };
      FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 33 };
      buttons.Controls.AddRange(new Control[] { okBtn, cancelBtn });
      Controls.Add(table);
      Controls.Add(buttons);
      CancelButton = cancelBtn;
      ClientSize = new Size(420, 230);
      StartPosition = FormStartPosition.CenterScreen;
      Text = "AGRIGRID - Library Item";
    }

    private void AddRow(string label, Control control) {
      control.Dock = DockStyle.Fill;
      // The label and control go into the next free cells of the two-column table, filling it row
      // by row.
      table.Controls.Add(new Label { Text = label, AutoSize = true, Margin = new Padding(3, 6, 3, 0) });
      table.Controls.Add(control);
    }

    private void okBtn_Click(object sender, EventArgs e) {
      string title = titleBox.Text.Trim();
      if (title == "") {
        MessageBox.Show("Please enter a title.");
        return;
      }
      if (mode == Mode.rdCommitmentMode) {
        if (Item == null) {
          Item = new RDCommitment(title, detailsBox.Text);
        } else {
          ((RDCommitment)Item).Title = title;
          ((RDCommitment)Item).Details = detailsBox.Text;
        }
      } else if (mode == Mode.regulationMode) {
        Regulation.RegulationType type = (Regulation.RegulationType)typeCombo.SelectedItem;
        if (Item == null) {
          Item = new Regulation(type, title, detailsBox.Text);
        } else {
          ((Regulation)Item).Modify(type, title, detailsBox.Text);
        }
      } else if (mode == Mode.diffCategoryMode) {
        List<string> elements = new List<string>();
        // Blank lines are dropped and each element is trimmed, so lines "North", "" and " South "
        // give the two elements North and South. Duplicate lines are kept.
        foreach (string line in detailsBox.Lines) {
          if (line.Trim() != "") {
            elements.Add(line.Trim());
          }
        }
        if (Item == null) {
          Item = new DiffCategory(title, elements);
        } else {
          ((DiffCategory)Item).Title = title;
          ((DiffCategory)Item).Elements = elements;
        }
      } else {
        // FadnCode has no setter, so an edit also makes a new component.
        Item = new FadnComponent(null, title, codeBox.Text.Trim(), mode == Mode.ppRevenueMode ? FadnComponent.FadnType.Revenue : FadnComponent.FadnType.Cost, true);
      }
      // Setting DialogResult closes the modal form. An empty title returned earlier and keeps the
      // form open.
      DialogResult = DialogResult.OK;
    }
  }
}
