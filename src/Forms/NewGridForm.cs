/*
 * Builds a new grid from the RD measure and the approach the user picks, makes it the current grid
 * and hands it to a modal grid window. The constructor checks the library first and marks the form
 * Abort when the library has no RD measure. OK then fills the grid in a set order: it makes it
 * current, runs Init, sets the balance-sheet tree and gives each calculation its components. Last,
 * it cuts gridPath down to its folder.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms {
  /// <summary>
  /// Starts a new grid: the user picks an RD measure of the current library and an approach.
  /// </summary>
  public class NewGridForm : BaseGridForm {
    private TableLayoutPanel table;
    private ComboBox rdMeasureCombo;
    private ComboBox approachCombo;
    private FlowLayoutPanel buttons;
    private Button cancelBtn;
    private Button okBtn;

    private void InitializeComponent() {
      table = new TableLayoutPanel();
      rdMeasureCombo = new ComboBox();
      approachCombo = new ComboBox();
      buttons = new FlowLayoutPanel();
      cancelBtn = new Button();
      okBtn = new Button();
      table.SuspendLayout();
      SuspendLayout();
      table.Dock = DockStyle.Fill;
      table.ColumnCount = 2;
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
      table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      table.Controls.Add(new Label { Text = "RD Measure", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
      table.Controls.Add(rdMeasureCombo, 1, 0);
      table.Controls.Add(new Label { Text = "Approach", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
      table.Controls.Add(approachCombo, 1, 1);
      table.Controls.Add(buttons, 0, 2);
      table.SetColumnSpan(buttons, 2);
      rdMeasureCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      rdMeasureCombo.Dock = DockStyle.Fill;
      approachCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      approachCombo.Width = 150;
      buttons.Dock = DockStyle.Fill;
      buttons.Controls.Add(cancelBtn);
      buttons.Controls.Add(okBtn);
      cancelBtn.BackColor = Color.Azure;
      cancelBtn.Text = "Cancel";
      cancelBtn.Click += new EventHandler(cancelBtn_Click);
      okBtn.BackColor = Color.Azure;
      okBtn.Text = "OK";
      okBtn.Click += new EventHandler(okBtn_Click);
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(520, 88);
      Controls.Add(table);
      StartPosition = FormStartPosition.CenterScreen;
      Text = "AGRIGRID - New Grid";
      table.ResumeLayout(false);
      table.PerformLayout();
      ResumeLayout(false);
    }

    /// <summary>
    /// Aborts (the caller then does not show it) when the library holds no RD measure.
    /// </summary>
    public NewGridForm() {
      InitializeComponent();
      Library lib = Settings.Default.currentLibrary;
      if (lib.RDMeasures.Count == 0) {
        MessageBox.Show("The current library holds no RD measure, so no grid can be made from it.");
        DialogResult = DialogResult.Abort;
        return;
      }
      rdMeasureCombo.DataSource = lib.RDMeasures;
      approachCombo.DataSource = Enum.GetValues(typeof(Grid.Approaches));
    }

    private void okBtn_Click(object sender, EventArgs e) {
      Library lib = Settings.Default.currentLibrary;
      RDMeasure rdMeasure = (RDMeasure)rdMeasureCombo.SelectedItem;
      Grid.Approaches approach = (Grid.Approaches)approachCombo.SelectedItem;
      // The grid must be current before Init: the calculations' tree nodes draw their ids from it.
      Grid grid = new Grid();
      Settings.Default.currentGrid = grid;
      grid.Init(rdMeasure.Code, approach);
      FadnComponent tree = lib.FadnHierarchy;
      if (approach == Grid.Approaches.Practices) {
        // For the Practices approach, a new root replaces the library's hierarchy. It holds clones
        // of the practice revenues as positive sub-components and clones of the practice costs as
        // negative ones.
        tree = new FadnComponent(null, "Practices", "", FadnComponent.FadnType.Both, false);
        foreach (FadnComponent fc in lib.PracticeRevenues) {
          tree.PositiveSubComponents.Add(ClonePractice(fc, tree));
        }
        foreach (FadnComponent fc in lib.PracticeCosts) {
          tree.NegativeSubComponents.Add(ClonePractice(fc, tree));
        }
      }
      grid.InitBalanceSheetTree(tree);
      // This runs after the tree is set, so each calculation takes its components from the grid's
      // new hierarchy.
      foreach (PaymentCalculation pc in grid.PaymentCalcs) {
        pc.SetComponents(grid.FadnHierarchy);
      }
      // Keep only the folder, so that the grid window's Save asks for a name.
      string path = Settings.Default.gridPath;
      if (!string.IsNullOrEmpty(path) && Path.GetFileName(path) != "") {
        // For example, a path ending in a file name becomes that file's folder plus a separator,
        // and an existing folder without a trailing separator gets one. A path already ending in a
        // separator is left as it is.
        Settings.Default.gridPath = (Directory.Exists(path) ? path : Path.GetDirectoryName(path)) + Path.DirectorySeparatorChar;
      }
      Hide();
      GridForm gridForm = new GridForm();
      // The grid window is skipped when its constructor has set Abort; this form closes either
      // way.
      if (gridForm.DialogResult != DialogResult.Abort) {
        gridForm.ShowDialog();
      }
      Close();
    }

    private static FadnComponent ClonePractice(FadnComponent fc, FadnComponent root) {
      FadnComponent copy = (FadnComponent)fc.Clone();
      copy.Parent = root;
      return copy;
    }

    private void cancelBtn_Click(object sender, EventArgs e) {
      Close();
    }
  }
}
