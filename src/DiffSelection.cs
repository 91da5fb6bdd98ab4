/*
 * Holds one selected flag per element of a differentiation category, all starting false and set or
 * cleared by index.
 */
using System;
using System.Collections.Generic;

namespace AGRIGRID {
  /// <summary>
  /// Which elements of one differentiation category are selected.
  /// </summary>
  [Serializable]
  public class DiffSelection {
    private List<bool> elemIndexes = new List<bool>();

    public List<bool> ElemIndexes {
      get { return elemIndexes; }
    }

    /// <summary>
    /// A count of zero or less leaves the list empty, so any later index throws.
    /// </summary>
    public DiffSelection(int numElems) {
      for (int i = 0; i < numElems; i++) {
        elemIndexes.Add(false);
      }
    }

    public void SelectElement(int i) {
      elemIndexes[i] = true;
    }

    public void DeselectElement(int i) {
      elemIndexes[i] = false;
    }
  }
}
