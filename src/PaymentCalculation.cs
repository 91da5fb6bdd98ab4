using System;
using System.Collections.Generic;

namespace AGRIGRID {
  /// <summary>
  /// One payment calculation (sub-grid) of a grid: its own copy of the component tree, its
  /// differentiation, transaction costs and the library items it is linked to.
  /// </summary>
  [Serializable]
  public class PaymentCalculation {
    public enum TransCostMode { Fixed, Percent }

    private string description;
    private TransCostMode tcMode = TransCostMode.Fixed;
    private List<TransactionCost> transCosts = new List<TransactionCost>();
    private DiffCollection diffs = new DiffCollection();
    private List<DiffCategory> diffCategories = new List<DiffCategory>();
    private FadnComponent components;
    private List<RDCommitment> rdCommitments = new List<RDCommitment>();
    private List<Regulation> regulations = new List<Regulation>();

    public string Description {
      get { return description; }
      set { description = value; }
    }

    public TransCostMode TCMode {
      get { return tcMode; }
      set { tcMode = value; }
    }

    public List<TransactionCost> TransCosts {
      get { return transCosts; }
    }

    public DiffCollection Diffs {
      get { return diffs; }
    }

    // The applied categories, in the category order of Diffs.
    public List<DiffCategory> DiffCategories {
      get { return diffCategories; }
    }

    public FadnComponent Components {
      get { return components; }
    }

    public List<RDCommitment> RDCommitments {
      get { return rdCommitments; }
    }

    public List<Regulation> Regulations {
      get { return regulations; }
    }

    public PaymentCalculation(string subGrid) {
      description = subGrid;
    }

    // Takes its own copy of the grid's component tree and attaches it to the differentiation.
    public void SetComponents(FadnComponent tree) {
      components = (FadnComponent)tree.Clone();
      components.AttachTree(diffs);
    }
  }
}
