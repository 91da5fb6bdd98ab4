namespace AGRIGRID {
using System;

/// <summary>
/// Neither constructor sets Value, so it starts at 0 until assigned.
/// </summary>
[Serializable] // allow for serialization
public class SubMaskElem : ICloneable, IComparable<SubMaskElem>
{
  /*
   * Private data fields.
   */
  private char id; private SubMask subMask;
  private string title = "", dataSource = "", unit = "";
  private double value = 0;

  /*
   * Getter and setter interfaces for the above fields.
   */
  public char ID { get { return this.id; } }
  public string Title { get { return this.title; } set { this.title = value; } }
  public string DataSource { get { return this.dataSource; } set { this.dataSource = value; } }
  public string Unit { get { return this.unit; } set { this.unit = value; } }
  public double Value { get { return this.value; } set { this.value = value; } }
  public SubMask SubMaskProp { get { return this.subMask; } set { this.subMask = value; } }

  /*
   * Construct a sub-mask element with just an ID.
   */
  public SubMaskElem(char elemId)
  {
    this.id = elemId;
  }

  /*
   * Construct a sub-mask element normally.
   */
  public SubMaskElem(char elemId, string elemTitle, 
      string elemDataSource, string elemUnit, SubMask sub) {
    this.id = elemId; this.title = elemTitle;
    this.dataSource = elemDataSource; this.unit = elemUnit;
    this.SubMaskProp = sub;
  }

  /**
   * View a simplified description of this sub-mask element.
   * (to be used in indicator parts of sub-mask formula).
   */
  public string GetDescriptionSimple() {
    // Example: ID 'A', title "Yield", value 2.5, unit "t/ha" gives "\nA (Yield) = 2.5 (t/ha)".
    // Value is formatted in the current culture, so the decimal separator may be a comma.
    return "\n" + this.ID + " (" + this.Title + ") = " + this.Value + " (" + unit + ")";
  }

  /**
   * View a description of this sub-mask element.
   */
  public string GetDescription(bool recursive, int level) {
    if (this.subMask == null || !recursive) {
      // With level 1 this gives "\n(1A) is Yield = 2.5 t/ha".
      return "\n(" + level.ToString() + this.ID + ") is " + this.Title + " = " + this.Value + " " + this.unit;
    }
    else {
      // The nested sub-mask is described one level deeper.
      return "\n(" + level.ToString() + this.ID + ")" + this.subMask.GetDescription(recursive, level + 1);
    }
  }

  /**
   * Support cloning.
   */
  public object Clone() {
    SubMaskElem subMaskElem = new SubMaskElem(this.id);
    if (this.title != null) { subMaskElem.title = (string)this.title.Clone(); }
    if (this.unit != null) { subMaskElem.unit = (string)this.unit.Clone(); }
    if (this.dataSource != null) { subMaskElem.dataSource = (string)this.dataSource.Clone(); }
    subMaskElem.value = this.value;
    // The sub-mask is copied through its own Clone instead of being shared.
    if (this.subMask != null) { subMaskElem.subMask = (SubMask)this.subMask.Clone(); }
    return subMaskElem;
  }

  /**
   * Compares two sub-mask elements alphabetically (by ID).
   */
  public int CompareTo(SubMaskElem other) {
    if (other == null) { return 1; } // by default, this is greater
    // char comparison is ordinal, so 'Z' sorts before 'a'.
    return this.ID.CompareTo(other.ID);
  }
}
}
