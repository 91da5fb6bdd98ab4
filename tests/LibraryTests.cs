/*
 * Exercises library and grid file handling through LibraryManagementForm and StartupForm,
 * answering Mono's file dialogs with Pick and the message boxes with Modal.Close. Settings.Default
 * is then checked after new, save, open, boot and first run. Foreign is a serializable class of
 * the tests' own, written with BinaryFormatter into files with library or grid extensions. Its
 * Built flag shows whether opening such a file ever built the object. Each test instance works in
 * its own temp folder, and Dispose puts back the four settings the tests change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using AGRIGRID.Forms;
using AGRIGRID.Properties;
using Xunit;

using static AGRIGRID.Tests.Kit;

namespace AGRIGRID.Tests {
  // A class of the tests' own that a grid or library file must not be able to build.
  [Serializable]
  public class Foreign {
    /// <summary>
    /// Static and never reset, so once any Foreign is deserialized it stays true for every later
    /// check in the run.
    /// </summary>
    public static bool Built;

    /// <summary>
    /// BinaryFormatter calls this after it finishes deserializing an object, which is the only
    /// place that sets Built.
    /// </summary>
    [OnDeserialized]
    void Done(StreamingContext c) {
      Built = true;
    }

    public static string Write(string path) {
      using (FileStream stream = File.Create(path)) {
        // The stream holds a Foreign object, not a Library or Grid, whatever extension the path
        // carries.
        new BinaryFormatter().Serialize(stream, new Foreign());
      }
      return path;
    }
  }

  // Each test runs in its own temp folder (the folder of libraryPath); the settings it changes are
  // put back in Dispose.
  public class LibraryTests : IDisposable {
    Settings s = Settings.Default;
    bool firstRun;
    string libraryPath, gridPath;
    Library library;
    /// <summary>
    /// A new Guid gives each test instance its own folder, so files from one test cannot reach
    /// another.
    /// </summary>
    string dir = Path.Combine(Path.GetTempPath(), "agl-test-" + Guid.NewGuid());

    public LibraryTests() {
      firstRun = s.firstRun;
      libraryPath = s.libraryPath;
      gridPath = s.gridPath;
      library = s.currentLibrary;
      Directory.CreateDirectory(dir);
      s.libraryPath = dir;
    }

    public void Dispose() {
      s.firstRun = firstRun;
      s.libraryPath = libraryPath;
      s.gridPath = gridPath;
      s.currentLibrary = library;
      // The recursive delete also removes any files the test saved into the folder.
      Directory.Delete(dir, true);
    }

    static T Find<T>(Control parent, Func<T, bool> match) where T : Control {
      foreach (Control c in parent.Controls) {
        // Depth first: a control that matches is returned before its children are searched, and a
        // control of type T that does not match is still searched inside. The result is null when
        // nothing matches.
        T found = c is T && match((T)c) ? (T)c : Find(c, match);
        if (found != null) {
          return found;
        }
      }
      return null;
    }

    // Answers Mono's file dialog: types the file name and presses Open / Save.
    static Action<Form> Pick(string file) {
      return f => {
        // The editable combo box (DropDown style) is taken to be the file name field of the
        // dialog.
        Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
        // Matching on "Open" or "Save" lets one answer serve both the open and the save dialog.
        Find<Button>(f, b => b.Text.Contains("Open") || b.Text.Contains("Save")).PerformClick();
      };
    }

    [Fact]
    public void NewSaveAndOpenThroughTheWindowKeepTheLists() {
      string file = Path.Combine(dir, "lib.agl");
      using (LibraryManagementForm f = new LibraryManagementForm()) {
        // newBtn_Click asks for a file, and the chosen path becomes libraryPath.
        Modal m = Modal.Run(() => Click(f, "newBtn_Click"), Pick(file));
        Assert.Equal(file, s.libraryPath);
        Library lib = s.currentLibrary;
        lib.RDCommitments.Add(new RDCommitment("Keep hedges", "2 m strip"));
        lib.Regulations.Add(new Regulation(Regulation.RegulationType.GAEC, "Soil cover", ""));
        lib.DiffCategories.Add(new DiffCategory("Soil", new List<string> { "Clay", "Sand" }));
        lib.SubMasks.Add(new SubMask("Yield"));
        lib.PracticeRevenues.Add(new FadnComponent(null, "Hay sold", "P1", FadnComponent.FadnType.Revenue, true));
        lib.PracticeCosts.Add(new FadnComponent(null, "Mowing", "P2", FadnComponent.FadnType.Cost, true));
        // No answers are given, so save is expected to write to the known path without opening any
        // window.
        m.Seen.AddRange(Modal.Run(() => Click(f, "saveBtn_Click")).Seen);
        // Clearing the library makes the asserts below prove that openBtn_Click loaded a new one.
        s.currentLibrary = null;
        m.Seen.AddRange(Modal.Run(() => Click(f, "openBtn_Click"), Pick(file)).Seen);
        // Two windows in all, both answered: the new dialog and the open dialog, with none from
        // saving.
        Assert.Equal(0, m.Unexpected);
        Assert.Equal(2, m.Seen.Count);
        Library o = s.currentLibrary;
        Assert.Equal(new[] { "Keep hedges", "Soil cover", "Soil", "Yield", "Hay sold", "Mowing" },
          new[] { o.RDCommitments[0].Title, o.Regulations[0].Title, o.DiffCategories[0].Title, o.SubMasks[0].Title, o.PracticeRevenues[0].Title, o.PracticeCosts[0].Title });
        // The form's first text box shows the current library path.
        Assert.Equal(file, Find<TextBox>(f, t => true).Text);
      }
    }

    [Fact]
    public void OpeningADamagedFileShowsTheErrorAndKeepsTheLibrary() {
      string bad = Path.Combine(dir, "bad.agl");
      File.WriteAllText(bad, "not a library");
      Library current = new Library();
      s.currentLibrary = current;
      using (LibraryManagementForm f = new LibraryManagementForm()) {
        Modal m = Modal.Run(() => Click(f, "openBtn_Click"), Pick(bad), Modal.Close(DialogResult.OK), Modal.Close(DialogResult.OK));
        // Entry 0 is the file dialog, so the two message boxes are entries 1 and 2.
        Assert.Equal(new[] { "MessageBox", "MessageBox" }, m.Seen.GetRange(1, 2));
        Assert.Equal(0, m.Unexpected);
        Assert.Same(current, s.currentLibrary);
        // libraryPath still names the test folder, so a failed open does not store the chosen
        // path.
        Assert.Equal(dir, s.libraryPath);
        // a file that holds another class is refused before anything of it is built
        string other = Foreign.Write(Path.Combine(dir, "other.agl"));
        m = Modal.Run(() => Click(f, "openBtn_Click"), Pick(other), Modal.Close(DialogResult.OK), Modal.Close(DialogResult.OK));
        // Built staying false shows the Foreign object was never constructed while the file was
        // refused.
        Assert.False(Foreign.Built);
        Assert.Equal(0, m.Unexpected);
        Assert.Same(current, s.currentLibrary);
      }
    }

    [Fact]
    public void OpeningAGridThatCannotBeReadShowsTheErrorsAndKeepsTheStartWindow() {
      string other = Foreign.Write(Path.Combine(dir, "other.agg"));
      using (StartupForm f = new StartupForm()) {
        s.gridPath = other;
        s.currentLibrary = new Library();
        Settings.Default.currentGrid = null;
        Action<Form> ok = Modal.Close(DialogResult.OK);
        // One file dialog answer, then three OK answers for the three expected message boxes.
        Modal m = Modal.Run(() => Click(f, "openGridBtn_Click"), Pick(other), ok, ok, ok);
        Assert.False(Foreign.Built);
        Assert.Equal(new[] { "MessageBox", "MessageBox", "MessageBox" }, m.Seen.GetRange(1, 3));
        Assert.Equal(0, m.Unexpected);
        // No grid becomes current when the file cannot be read.
        Assert.Null(Settings.Default.currentGrid);
      }
    }

    [Fact]
    public void BootLoadsTheLibraryOfTheSettingsAndReportsMissingAndDamagedFiles() {
      string good = Path.Combine(dir, "good.agl"), bad = Path.Combine(dir, "bad.agl");
      Library saved = new Library();
      saved.RDCommitments.Add(new RDCommitment("Keep hedges", ""));
      saved.Save(good);
      File.WriteAllText(bad, "not a library");
      using (StartupForm f = new StartupForm()) {
        // With firstRun false, Boot loads the library named by libraryPath and returns its error
        // messages, which are empty on success.
        s.firstRun = false;
        s.libraryPath = good;
        s.currentLibrary = null;
        Assert.Empty(f.Boot());
        Assert.Equal("Keep hedges", s.currentLibrary.RDCommitments[0].Title);
        s.libraryPath = Path.Combine(dir, "missing.agl");
        // A path to a file that does not exist gives the "invalid path" message rather than a load
        // error.
        Assert.Contains(f.Boot(), e => e.Contains("library path is invalid"));
        s.libraryPath = bad;
        Assert.Contains(f.Boot(), e => e.StartsWith("Unable to load last known library file."));
      }
    }

    [Fact]
    public void FirstRunSavesANewLibraryWithTheDefaultMeasures() {
      string file = Path.Combine(dir, "first.agl");
      s.firstRun = true;
      s.currentLibrary = null;
      using (StartupForm f = new StartupForm()) {
        // On first run the startup window asks a question, answered Yes, and then opens a save
        // dialog for the new library.
        Modal m = Modal.Run(() => Click(f, "StartupForm_Shown"), Modal.Close(DialogResult.Yes), Pick(file));
        Assert.Equal(0, m.Unexpected);
        Assert.Equal("MessageBox", m.Seen[0]);
        Assert.False(s.firstRun);
        Assert.Equal(file, s.libraryPath);
        // The saved file holds the default measures, including code 214.
        Assert.Equal("Agri-environment payments", Library.OpenFile(file, true).GetRDMeasure(214).Title);
      }
    }
  }
}
