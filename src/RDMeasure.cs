using System;
using System.Collections.Generic;

namespace AGRIGRID {
  /// <summary>
  /// A rural development measure; each of its sub-grids is one payment calculation.
  /// </summary>
  [Serializable]
  public class RDMeasure {
    private int code;
    private string title;
    private List<string> subGrids;

    public int Code {
      get { return code; }
    }

    public string Title {
      get { return title; }
    }

    public List<string> SubGrids {
      get { return subGrids; }
    }

    public RDMeasure(int code, string title, List<string> subGrids) {
      this.code = code;
      this.title = title;
      this.subGrids = subGrids;
    }

    public override string ToString() {
      return code + " " + title;
    }
  }

  /// <summary>
  /// A commitment that a rural development measure asks of the farmer.
  /// </summary>
  [Serializable]
  public class RDCommitment : IComparable {
    private string title;
    private string details;

    public string Title {
      get { return title; }
      set { title = value; }
    }

    public string Details {
      get { return details; }
      set { details = value; }
    }

    public RDCommitment(string title, string details) {
      this.title = title;
      this.details = details;
    }

    public int CompareTo(object other) {
      return other == null ? 1 : title.CompareTo(((RDCommitment)other).Title);
    }

    public override string ToString() {
      return title;
    }
  }
}
