using System;

namespace AGRIGRID {
  /// <summary>
  /// A transaction cost of a fixed amount.
  /// </summary>
  [Serializable]
  public class FixedTransCost : TransactionCost {
    private Money value = new Money();

    public Money Value {
      get { return value; }
      set { this.value = value; }
    }
  }

  /// <summary>
  /// A transaction cost given as a percentage of the base payment.
  /// </summary>
  [Serializable]
  public class PctTransCost : TransactionCost {
    private double value;

    public double Value {
      get { return value; }
      set { this.value = value; }
    }
  }
}
