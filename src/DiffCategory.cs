using System;
using System.Collections.Generic;

namespace AGRIGRID {
  /// <summary>
  /// A differentiation category, such as a region or a farm type, and its elements.
  /// </summary>
  [Serializable]
  public class DiffCategory {
    private string title;
    private List<string> elements = new List<string>();

    public string Title {
      get { return title; }
      set { title = value; }
    }

    public List<string> Elements {
      get { return elements; }
      set { elements = value; }
    }

    public DiffCategory(string title, List<string> elements) {
      this.title = title;
      this.elements = elements;
    }

    public override string ToString() {
      return title;
    }
  }
}
