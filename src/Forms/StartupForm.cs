/*
 * Runs the startup window. The constructor sets default grid and library folders in the shared
 * settings object and tries to reload the last library, collecting messages instead of throwing.
 * The Shown handler closes the splash, reports those messages in one box, and on first run offers
 * to create a library. The buttons open the new-grid, open-grid, library and about windows
 * modally, hiding this form until each one closes. Properties.Settings.Default carries state
 * between these windows: currentLibrary gates New and Open, and currentGrid is cleared or loaded
 * before a grid editor form is constructed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AGRIGRID.Forms {
  public partial class StartupForm : Form {
    /// <summary>
    /// Boot runs between two 1.5 second sleeps on the constructing thread, so construction takes at
    /// least 3 seconds. The stored list is read by StartupForm_Shown, which expects it to be
    /// non-null.
    /// </summary>
    public StartupForm() {
      InitializeComponent();
      System.Threading.Thread.Sleep(1500);
      this.startupErrors = this.Boot();
      System.Threading.Thread.Sleep(1500);
    }

    /// <summary>
    /// Each step has its own try block, so a failure in one still lets the later steps run. Each
    /// failure adds one message, and an empty list means every step succeeded.
    /// </summary>
    public List<string> Boot() {
      List<String> errors = new List<string>();
      try {
        // A default is chosen only when no grid path is saved. It is the Grids subfolder next to
        // the executable if that folder exists, e.g. "X\Grids\" with a trailing separator, and
        // otherwise the executable's folder itself.
        if (Properties.Settings.Default.gridPath == null || Properties.Settings.Default.gridPath == "") {
          string gridPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Grids\\";
          if (System.IO.Directory.Exists(gridPath)) {
            Properties.Settings.Default.gridPath = gridPath;
          } else {
            Properties.Settings.Default.gridPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
          }
        }
      } catch (Exception e) {
        errors.Add("Unable to set the last known path to grid files. " + e.Message);
      }
      try {
        // Uses the same fallback as the grid path, with a Libraries subfolder.
        if (Properties.Settings.Default.libraryPath == null || Properties.Settings.Default.libraryPath == "") {
          string libraryPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Libraries\\";
          if (System.IO.Directory.Exists(libraryPath)) {
            Properties.Settings.Default.libraryPath = libraryPath;
          } else {
            Properties.Settings.Default.libraryPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
          }
        }
      } catch (Exception e) {
        errors.Add("Unable to set the last known path to library files. " + e.Message);
      }
      try {
        // Skipped on first run. Otherwise libraryPath must name an existing file. A folder path,
        // such as the defaults set above, fails File.Exists and produces the warning instead.
        if (!Properties.Settings.Default.firstRun) {
          if (System.IO.File.Exists(Properties.Settings.Default.libraryPath)) {
            try {
              Properties.Settings.Default.currentLibrary = Library.OpenFile(Properties.Settings.Default.libraryPath, true);
            } catch (Exception e) {
              errors.Add("Unable to load last known library file. " + e.Message);
            }
          } else {
            errors.Add("Warning: the current library path is invalid. Please use the library configuration window to create or select a valid library.");
          }
        }
      } catch (Exception e) {
        errors.Add("An error occured while loading library. " + e.Message);
      }
      return errors;
    }

    /// <summary>
    /// The collected messages are joined with blank lines. For example, two errors give the header,
    /// a blank line, the first error, a blank line, then the second error.
    /// </summary>
    private void StartupForm_Shown(object sender, EventArgs e) {
      AGRIGRID.Forms.SplashForm.CloseSplash();
      System.Threading.Thread.Sleep(150);
      if (this.startupErrors.Count > 0) {
        string message = "AGRIGRID started with the following warnings:";
        foreach (string error in startupErrors) {
          message = message + "\n\n" + error;
        }
        MessageBox.Show(message);
        System.Threading.Thread.Sleep(150);
      }
      try {
        // The prompt appears only when firstRun is set and no library is loaded. firstRun is
        // cleared whether the answer is Yes or No. If the library creation throws, that line is
        // skipped and the flag stays set.
        if (Properties.Settings.Default.firstRun &&
            Properties.Settings.Default.currentLibrary == null) {
          if (MessageBox.Show("It looks like this is the first time that you have run AGRIGRID. You must create a library before you can create grids. Do you want to create a library now?", "Create library now?", MessageBoxButtons.YesNo) == DialogResult.Yes) {
            // An empty Library is placed in the settings before NewLibrary is called. The
            // management form itself is not shown here.
            Properties.Settings.Default.currentLibrary = new Library();
            Forms.LibraryManagementForm manageForm = new LibraryManagementForm();
            manageForm.NewLibrary();
          } else {
            MessageBox.Show("You can create or manipulate libraries at any time using the library management window.");
          }
          Properties.Settings.Default.firstRun = false;
        }
      } catch (Exception ex) {
        MessageBox.Show("An error occurred while creating the library: " + ex.Message);
      }
    }

    /// <summary>
    /// New requires a loaded library and clears currentGrid before NewGridForm is constructed. If
    /// the form's DialogResult is already Abort after construction, the dialog is not shown and
    /// this form stays visible.
    /// </summary>
    private void newGridBtn_Click(object sender, EventArgs e) {
      try {
        if (Properties.Settings.Default.currentLibrary == null) {
          MessageBox.Show("No library selected. Please create or select a valid library file before creating a grid file.");
          return;
        } else {
          Properties.Settings.Default.currentGrid = null;
          NewGridForm newGridForm = new NewGridForm();
          if (newGridForm.DialogResult != DialogResult.Abort) {
            this.Hide();
            newGridForm.ShowDialog();
            this.Show();
          }
        }
      } catch (System.Exception ex) {
        MessageBox.Show("An error occurred while running new grid editor: " + ex.Message);
      }
    }

    private void webLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      try {
        System.Diagnostics.Process.Start("http://www.research-institute.example/agrigrid/");
      } catch { }//do nothing
    }

    private void libraryBtn_Click(object sender, EventArgs e) {
      try {
        LibraryForm libForm = new LibraryForm();
        this.Hide();
        libForm.ShowDialog();
        this.Show();
      } catch (System.Exception ex) {
        MessageBox.Show("An error occurred while running library editor: " + ex.Message);
      }
    }

    /// <summary>
    /// InitialDirectory is the directory part of gridPath. After a choice, gridPath holds the full
    /// file name, so "D:\G\a.agg" makes the next dialog start in "D:\G". The default "X\Grids\"
    /// also yields "X\Grids".
    /// </summary>
    private void openGridBtn_Click(object sender, EventArgs e) {
      try {
        if (Properties.Settings.Default.currentLibrary == null) {
          MessageBox.Show("No library selected. Please create or select a valid library file before opening a grid file.");
          return;
        }
        OpenFileDialog openDialog = new OpenFileDialog();
        openDialog.InitialDirectory = System.IO.Path.GetDirectoryName(Properties.Settings.Default.gridPath);
        openDialog.Filter = "AGRIGRID Grid files (*.agg)|*.agg";
        openDialog.FilterIndex = 1;

        if (openDialog.ShowDialog() == DialogResult.OK) {
          Properties.Settings.Default.gridPath = openDialog.FileName;
          // Grid.OpenFile shows its own message box or boxes and rethrows. The outer catch below
          // then adds its own message.
          Properties.Settings.Default.currentGrid = Grid.OpenFile(openDialog.FileName);
          // The inner try keeps errors from the grid editor separate from file loading errors, so
          // each gets its own wording.
          try {
            Forms.GridForm gridForm = new GridForm();
            if (gridForm.DialogResult != DialogResult.Abort) {
              this.Hide();
              gridForm.ShowDialog();
              this.Show();
            }
          } catch (System.Exception ex) {
            MessageBox.Show("An error occurred while running grid editor: " + ex.Message);
          }
        }
      } catch (System.Exception ex) {
        MessageBox.Show("An error occurred while loading a grid: " + ex.Message);
      }
    }

    /// <summary>
    /// The about dialog is modal, and this form reappears after it closes.
    /// </summary>
    private void aboutBtn_Click(object sender, EventArgs e) {
      try {
        Forms.AboutForm aboutForm = new AboutForm();
        this.Hide();
        aboutForm.ShowDialog();
        this.Show();
      } catch (System.Exception ex) {
        MessageBox.Show("An error occurred while showing the 'About AGRIGRID' window: " + ex.Message);
      }
    }
  }
}
