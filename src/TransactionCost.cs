/*
 * Abstract serializable base for transaction costs. It holds a title, free-text notes and a
 * SubMask reference, and ToString supplies display text from the title.
 */
using System;

namespace AGRIGRID {
  [Serializable]
  public abstract class TransactionCost {

    #region Properties

    public String Title {
      get { return title; }
      set { title = value; }
    }

    public String Notes {
      get { return notes; }
      set { notes = value; }
    }

    #region hierarchy
    public SubMask SubMaskProp {
      get { return subMask; }
      set { subMask = value; }
    }
    #endregion hierarchy

    #endregion Properties

    #region Private Fields

    private String title;
    private String notes;
    private SubMask subMask;

    #endregion Private Fields

    #region Constructors

    /// <summary>
    /// Both strings default to "Unset", and subMask stays null.
    /// </summary>
    public TransactionCost() {
      this.title = "Unset";
      this.notes = "Unset";
    }

    public TransactionCost(String TCtitle, String note) {
      this.title = TCtitle;
      this.notes = note;
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Only an empty title becomes "Untitled". A null title is returned as null, and "Unset" is
    /// shown as it is.
    /// </summary>
    public override string ToString() {
      if (this.title == "") {
        return "Untitled";
      }
      else {
        return this.title;
      }
    }

    #endregion Public Methods
  }
}
