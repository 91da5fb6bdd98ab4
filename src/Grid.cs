/*
 * Holds one grid: a measure code, a data entry approach, a FadnComponent tree, descriptive text,
 * currency, exchange rate, unit, payment calculations and difference categories. A grid is built
 * with defaults, then Init fills one PaymentCalculation per sub-grid of the measure in the current
 * library, and InitBalanceSheetTree stores the tree. Grids are written and read whole with
 * BinaryFormatter, and reading resolves types through FileTypesBinder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Schema;

namespace AGRIGRID {
  [Serializable]
  /// <summary>
  /// Class containing the required data element for a grid. A grid is a collection of sub-grids
  /// to determine the payment for one RDMeasure.
  /// </summary>
  public class Grid {

    #region Prop
    /// <summary>
    /// RdMeasureCode, DataEntryApproach and FadnHierarchy have no setters. Here they are assigned
    /// only by Init and InitBalanceSheetTree.
    /// </summary>
    public int RdMeasureCode {
      get { return rdMeasureCode; }
    }

    public Approaches DataEntryApproach {
      get { return dataEntryApproach; }
    }

    public FadnComponent FadnHierarchy {
      get { return this.fadnHierarchy; }
    }

    public string SubMeasure {
      get { return subMeasure; }
      set { subMeasure = value; }
    }

    public string Country {
      get { return country; }
      set { country = value; }
    }

    public string Region {
      get { return region; }
      set { region = value; }
    }

    public Currencies CalcCurrency {
      get { return calcCurrency; }
      set { calcCurrency = value; }
    }

    /// <summary>
    /// Starts at 1 to match the default EUR currency. The setter accepts any value, including zero
    /// or negative ones.
    /// </summary>
    public double ExchangeRateToEuro {
      get { return exchangeRateToEuro; }
      set { exchangeRateToEuro = value; }
    }

    public Unit CalcUnit {
      get { return calcUnit; }
      set { calcUnit = value; }
    }

    public string Description {
      get { return description; }
      set { description = value; }
    }

    /// <summary>
    /// The setter replaces the whole list. The field starts as an empty list, but a caller can
    /// assign null.
    /// </summary>
    public List<PaymentCalculation> PaymentCalcs {
      get { return paymentCalcs; }
      set { paymentCalcs = value; }
    }

    public List<DiffCategory> AvailableDiffs {
      get { return availableDiffs; }
      set { availableDiffs = value; }
    }
    #endregion

    #region Private Fields
    /// <summary>
    /// Next value that SetAndIncrementID returns. It is a private field saved with the grid, so
    /// numbering continues after a reload.
    /// </summary>
    private int id = 0;
    private int rdMeasureCode;
    private Approaches dataEntryApproach;
    private FadnComponent fadnHierarchy;
    private string subMeasure;
    private string country;
    private string region;
    //monetary value of the results of the grid are
    //displayed in this currency
    private Currencies calcCurrency;
    private double exchangeRateToEuro;
    private List<PaymentCalculation> paymentCalcs = new List<PaymentCalculation>();
    private List<DiffCategory> availableDiffs = new List<DiffCategory>();
    private Unit calcUnit;
    private string description;
    #endregion

    #region Constructor
    /// <summary>
    /// Only the descriptive fields get defaults here. The measure code, approach and tree stay
    /// unset until Init and InitBalanceSheetTree run.
    /// </summary>
    public Grid() {
      this.subMeasure = "Unset";
      this.country = "Scotland";
      this.region = "None";
      this.calcCurrency = Currencies.EUR;
      this.exchangeRateToEuro = 1;
      this.calcUnit = Unit.Ha;
      this.description = "None";
    }

    /// <summary>
    /// Requires currentLibrary to be set and to know rdMCode. Calculations are appended in sub-grid
    /// order, so a measure with 3 sub-grids adds 3, and a second call would add 3 more.
    /// </summary>
    public void Init(int rdMCode, Approaches approach) {
      this.rdMeasureCode = rdMCode;
      this.dataEntryApproach = approach;
      RDMeasure rdMeasure = Properties.Settings.Default.currentLibrary.GetRDMeasure(this.rdMeasureCode);
      for (int psCount = 0; psCount < rdMeasure.SubGrids.Count; psCount++) {
        PaymentCalculation newPaymentCalc = new PaymentCalculation(rdMeasure.SubGrids[psCount]);
        PaymentCalcs.Add(newPaymentCalc);
      }
    }

    /// <summary>
    /// Stores the result of bsComp.Clone() rather than bsComp itself.
    /// </summary>
    public void InitBalanceSheetTree(FadnComponent bsComp) {
      this.fadnHierarchy = (FadnComponent)bsComp.Clone();
    }

    #endregion Constructor


    #region Enums
    public enum Approaches {
      Balance_Sheet,
      Practices
    }

    public enum Currencies {
      EUR,
      BGN,
      CZK,
      DKK,
      EEK,
      GBP,
      HUF,
      LVL,
      LTL,
      PLN,
      RON,
      SKK,
      SEK
    }

    public enum Unit {
      Ha,
      Livetock_Unit,
      Holding,
      Other
    }
    #endregion Enums
    #region Methods
    /// <summary>
    /// Returns the current value and then advances it: the first call returns 0 and the next
    /// returns 1.
    /// </summary>
    public int SetAndIncrementID() {
      int returnInt = this.id;
      this.id++;
      return returnInt;
    }

    // Opens a Grid file
    public static Grid OpenFile(string filename) {
      // FileMode.Open throws if the file is missing. A SerializationException shows one box, is
      // rethrown, and reaches the outer catch, which shows a second box and rethrows. The finally
      // block closes the stream before the outer catch runs.
      try {
        FileStream stream = new FileStream(filename, FileMode.Open);
        try {
          BinaryFormatter formatter = new BinaryFormatter();
          formatter.Binder = new FileTypesBinder();
          return (Grid)formatter.Deserialize(stream);
        } catch (System.Runtime.Serialization.SerializationException ex) {
          System.Windows.Forms.MessageBox.Show("De-serialization problem occurred while reading grid file: " + ex.Message);
          throw;
        } finally {
          stream.Close();
        }
      } catch (Exception ex) {
        System.Windows.Forms.MessageBox.Show("Failed to read grid file: " + ex.Message);
        throw;
      }
    }

    // Saves a Grid file.
    public void Save(string filename) {
      // FileMode.Create truncates an existing file before serializing, so a failure part-way
      // leaves the file incomplete. Errors are shown and then rethrown to the caller.
      try {
        // Try to open the file to write. Will create a new file if one does not exist
        FileStream stream = new FileStream(filename, FileMode.Create);
        // The binary formatter uses custom binary format
        BinaryFormatter formatter = new BinaryFormatter();
        try {
          formatter.Serialize(stream, this);
        } catch (System.Runtime.Serialization.SerializationException ex) {
          System.Windows.Forms.MessageBox.Show("Serialization problem occurred while writing library file: " + ex.Message);
          throw;
        } finally {
          stream.Close();
        }
      } catch (Exception ex) {
        System.Windows.Forms.MessageBox.Show("Failed to save grid file: " + ex.Message);
        throw;
      }
    }
    #endregion Methods
  }
}
