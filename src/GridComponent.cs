using System;

namespace AGRIGRID {
  /// <summary>
  /// Base of the components of a grid (Composite pattern): a title and one value slot per
  /// combination of differentiation elements.
  /// </summary>
  [Serializable]
  public abstract class GridComponent {
    protected string title;
    private ValueInstanceList valuesList = new ValueInstanceList();

    public string Title {
      get { return title; }
      set { title = value; }
    }

    public ValueInstanceList ValuesList {
      get { return valuesList; }
    }

    public GridComponent(string desc) {
      title = desc;
    }

    public abstract bool IsAMatchFor(GridComponent other);
  }
}
