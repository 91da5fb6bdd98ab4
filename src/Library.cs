/*
 * Holds the reference lists that grids draw on, and reads and writes them as a whole with
 * BinaryFormatter. A new Library is seeded with six rural development measures, each with one
 * sub-grid named like the measure. It also gets a gross-margin tree: output sits on the root's
 * positive side and specific costs on its negative side, matching the root code SE131-SE281. The
 * getters hand out the lists themselves, so callers add and remove items in place and those
 * changes are saved with the library.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace AGRIGRID {
  /// <summary>
  /// The reference data that grids are built from: RD measures, RD commitments, baseline
  /// regulations, differentiation categories, sub-masks, practice revenues and costs, and the
  /// standard FADN tree.
  /// </summary>
  [Serializable]
  public class Library {

    #region Prop
    /// <summary>
    /// Returns the live list, not a copy; additions by callers are kept in the library.
    /// </summary>
    public List<RDMeasure> RDMeasures {
      get { return rdMeasures; }
    }

    public List<RDCommitment> RDCommitments {
      get { return rdCommitments; }
    }

    public List<Regulation> Regulations {
      get { return regulations; }
    }

    public List<DiffCategory> DiffCategories {
      get { return diffCategories; }
    }

    public List<SubMask> SubMasks {
      get { return subMasks; }
    }

    public List<FadnComponent> PracticeRevenues {
      get { return practiceRevenues; }
    }

    public List<FadnComponent> PracticeCosts {
      get { return practiceCosts; }
    }

    public FadnComponent FadnHierarchy {
      get { return fadnHierarchy; }
    }
    #endregion

    #region Private Fields
    private List<RDMeasure> rdMeasures = new List<RDMeasure>();
    private List<RDCommitment> rdCommitments = new List<RDCommitment>();
    private List<Regulation> regulations = new List<Regulation>();
    private List<DiffCategory> diffCategories = new List<DiffCategory>();
    private List<SubMask> subMasks = new List<SubMask>();
    private List<FadnComponent> practiceRevenues = new List<FadnComponent>();
    private List<FadnComponent> practiceCosts = new List<FadnComponent>();
    /// <summary>
    /// Root of the standard FADN tree, built by the constructor or restored from a file.
    /// </summary>
    private FadnComponent fadnHierarchy;
    #endregion

    #region Constructor
    // The land-management measures of the rural development regulation (axis 2), one sub-grid
    // each, and a small standard FADN tree of output and specific costs.
    public Library() {
      AddRDMeasure(211, "Natural handicap payments to farmers in mountain areas");
      AddRDMeasure(212, "Payments to farmers in areas with handicaps, other than mountain areas");
      AddRDMeasure(213, "Natura 2000 payments and payments linked to Directive 2000/60/EC");
      AddRDMeasure(214, "Agri-environment payments");
      AddRDMeasure(215, "Animal welfare payments");
      AddRDMeasure(216, "Support for non-productive investments");

      // The root has no parent and is typed Both, as it holds revenue and cost children.
      fadnHierarchy = new FadnComponent(null, "Gross margin", "SE131-SE281", FadnComponent.FadnType.Both, false);
      // Total output is a positive child of the root, while Specific costs below is a negative
      // one. The leaves under each group are all positive within their group.
      FadnComponent output = AddFadnChild(fadnHierarchy, true, "Total output", "SE131", FadnComponent.FadnType.Revenue, false);
      AddFadnChild(output, true, "Total output crops & crop production", "SE135", FadnComponent.FadnType.Revenue, true);
      AddFadnChild(output, true, "Total output livestock & livestock products", "SE206", FadnComponent.FadnType.Revenue, true);
      AddFadnChild(output, true, "Other output", "SE256", FadnComponent.FadnType.Revenue, true);
      FadnComponent costs = AddFadnChild(fadnHierarchy, false, "Specific costs", "SE281", FadnComponent.FadnType.Cost, false);
      AddFadnChild(costs, true, "Seeds and plants", "SE285", FadnComponent.FadnType.Cost, true);
      AddFadnChild(costs, true, "Fertilisers", "SE295", FadnComponent.FadnType.Cost, true);
      AddFadnChild(costs, true, "Crop protection", "SE300", FadnComponent.FadnType.Cost, true);
      AddFadnChild(costs, true, "Feed for grazing livestock", "SE310", FadnComponent.FadnType.Cost, true);
      AddFadnChild(costs, true, "Other livestock specific costs", "SE330", FadnComponent.FadnType.Cost, true);
    }

    private void AddRDMeasure(int code, string title) {
      // The sub-grid list holds only the title, so each measure starts with exactly one payment
      // calculation, named like the measure.
      rdMeasures.Add(new RDMeasure(code, title, new List<string> { title }));
    }

    private FadnComponent AddFadnChild(FadnComponent parent, bool positive, string desc, string code, FadnComponent.FadnType type, bool allow) {
      FadnComponent child = new FadnComponent(parent, desc, code, type, allow);
      (positive ? parent.PositiveSubComponents : parent.NegativeSubComponents).Add(child);
      return child;
    }
    #endregion Constructor

    #region Methods
    public RDMeasure GetRDMeasure(int code) {
      // Find returns null when no measure has the code.
      return rdMeasures.Find(m => m.Code == code);
    }

    // Opens a library file. When quiet, no message is shown and the caller reports the error.
    public static Library OpenFile(string filename, bool quiet) {
      // Every failure, including a missing file, is rethrown, so a caller gets an exception and
      // never a null library.
      try {
        FileStream stream = new FileStream(filename, FileMode.Open);
        try {
          BinaryFormatter formatter = new BinaryFormatter();
          // The binder is set before Deserialize so that it takes part in resolving the stored
          // types.
          formatter.Binder = new FileTypesBinder();
          return (Library)formatter.Deserialize(stream);
        } catch (System.Runtime.Serialization.SerializationException ex) {
          if (!quiet) {
            System.Windows.Forms.MessageBox.Show("De-serialization problem occurred while reading library file: " + ex.Message);
          }
          // The rethrow reaches the outer catch, so when not quiet a serialization error shows a
          // second message there.
          throw;
        } finally {
          // Runs on success and failure alike, so the file is closed whether or not deserializing
          // worked.
          stream.Close();
        }
      } catch (Exception ex) {
        if (!quiet) {
          System.Windows.Forms.MessageBox.Show("Failed to read library file: " + ex.Message);
        }
        throw;
      }
    }

    // Saves a library file.
    public void Save(string filename) {
      try {
        // FileMode.Create replaces any existing file of that name.
        FileStream stream = new FileStream(filename, FileMode.Create);
        BinaryFormatter formatter = new BinaryFormatter();
        try {
          formatter.Serialize(stream, this);
        } catch (System.Runtime.Serialization.SerializationException ex) {
          System.Windows.Forms.MessageBox.Show("Serialization problem occurred while writing library file: " + ex.Message);
          // Also caught by the outer catch, so a serialization error shows both messages.
          throw;
        } finally {
          stream.Close();
        }
      } catch (Exception ex) {
        // Save does not rethrow: the message box is the only sign of a failed save, and the caller
        // returns as normal.
        System.Windows.Forms.MessageBox.Show("Failed to save library file: " + ex.Message);
      }
    }
    #endregion Methods
  }
}
