using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms {
  /// <summary>
  /// Library configuration: shows the library file in use and makes, opens and saves library
  /// files. Every open or save sets libraryPath, which is saved when the program ends.
  /// </summary>
  public class LibraryManagementForm : Form {
    private Label fileLabel;
    private TextBox fileBox;
    private FlowLayoutPanel buttonPanel;
    private Button newBtn;
    private Button openBtn;
    private Button saveBtn;
    private Button saveAsBtn;
    private Button backBtn;

    public LibraryManagementForm() {
      InitializeComponent();
      fileBox.Text = Settings.Default.libraryPath;
    }

    private void InitializeComponent() {
      this.fileLabel = new Label();
      this.fileBox = new TextBox();
      this.buttonPanel = new FlowLayoutPanel();
      this.newBtn = BaseGridForm.CreateButton("New", Color.LightYellow, this.newBtn_Click);
      this.openBtn = BaseGridForm.CreateButton("Open", Color.LightYellow, this.openBtn_Click);
      this.saveBtn = BaseGridForm.CreateButton("Save", Color.LightGreen, this.saveBtn_Click);
      this.saveAsBtn = BaseGridForm.CreateButton("Save As", Color.LightGreen, this.saveAsBtn_Click);
      this.backBtn = BaseGridForm.CreateButton("Back", Color.Azure, this.backBtn_Click);
      this.buttonPanel.SuspendLayout();
      this.SuspendLayout();
      this.fileLabel.Dock = DockStyle.Top;
      this.fileLabel.Height = 20;
      this.fileLabel.TextAlign = ContentAlignment.BottomLeft;
      this.fileLabel.Text = "Current library file:";
      this.fileBox.Dock = DockStyle.Top;
      this.fileBox.ReadOnly = true;
      this.fileBox.TabStop = false;
      this.fileBox.Name = "fileBox";
      this.buttonPanel.Dock = DockStyle.Bottom;
      this.buttonPanel.Height = 34;
      this.buttonPanel.Controls.AddRange(new Control[] { newBtn, openBtn, saveBtn, saveAsBtn, backBtn });
      this.ClientSize = new Size(440, 90);
      this.Controls.Add(this.fileBox);
      this.Controls.Add(this.fileLabel);
      this.Controls.Add(this.buttonPanel);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Padding = new Padding(6, 0, 6, 0);
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Library Configuration";
      this.buttonPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Saves the library in currentLibrary (a new one when there is none) under a name the user
    /// picks. Called on first run on a form that is never shown.
    /// </summary>
    public void NewLibrary() {
      SaveAs(Settings.Default.currentLibrary ?? new Library());
    }

    // The file dialogs start in the folder of libraryPath (which is a folder until a file is set).
    private void Prepare(FileDialog dialog) {
      string path = Settings.Default.libraryPath;
      dialog.InitialDirectory = Directory.Exists(path) ? path : Path.GetDirectoryName(path);
      dialog.Filter = "AGRIGRID Library files (*.agl)|*.agl";
      dialog.FilterIndex = 1;
    }

    // The library becomes the current one only once it is saved.
    private void SaveAs(Library library) {
      SaveFileDialog saveDialog = new SaveFileDialog();
      Prepare(saveDialog);
      if (saveDialog.ShowDialog() == DialogResult.OK) {
        library.Save(saveDialog.FileName);
        Settings.Default.currentLibrary = library;
        SetPath(saveDialog.FileName);
      }
    }

    private void SetPath(string path) {
      Settings.Default.libraryPath = path;
      fileBox.Text = path;
    }

    private void newBtn_Click(object sender, EventArgs e) {
      SaveAs(new Library());
    }

    private void openBtn_Click(object sender, EventArgs e) {
      OpenFileDialog openDialog = new OpenFileDialog();
      Prepare(openDialog);
      if (openDialog.ShowDialog() == DialogResult.OK) {
        try {
          Settings.Default.currentLibrary = Library.OpenFile(openDialog.FileName, false);
          SetPath(openDialog.FileName);
        } catch {
          // OpenFile has shown the error; the current library stays.
        }
      }
    }

    private void saveBtn_Click(object sender, EventArgs e) {
      if (Settings.Default.currentLibrary == null) {
        MessageBox.Show("No library selected.");
      } else if (File.Exists(Settings.Default.libraryPath)) {
        Settings.Default.currentLibrary.Save(Settings.Default.libraryPath);
      } else {
        SaveAs(Settings.Default.currentLibrary);
      }
    }

    private void saveAsBtn_Click(object sender, EventArgs e) {
      if (Settings.Default.currentLibrary == null) {
        MessageBox.Show("No library selected.");
      } else {
        SaveAs(Settings.Default.currentLibrary);
      }
    }

    private void backBtn_Click(object sender, EventArgs e) {
      Close();
    }
  }
}
