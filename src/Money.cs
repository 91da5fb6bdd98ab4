using System;

namespace AGRIGRID {
  /// <summary>
  /// An amount of money, kept in euro. It is read and written in a currency: a currency other
  /// than the euro is converted with the current grid's ExchangeRateToEuro (units of the grid's
  /// calculation currency for one euro).
  /// </summary>
  [Serializable]
  public class Money : ICloneable {
    private decimal euroAmount = 0;

    private static decimal Rate(Grid.Currencies c) {
      Grid grid = Properties.Settings.Default.currentGrid;
      if (c == Grid.Currencies.EUR || grid == null) {
        return 1;
      }
      return (decimal)grid.ExchangeRateToEuro;
    }

    // Rounded to ten places and without trailing zeros, so that a converted amount reads as
    // it was entered.
    public decimal GetAmount(Grid.Currencies c) {
      return decimal.Round(euroAmount * Rate(c), 10) / 1.0000000000000000000000000000m;
    }

    public void SetAmount(decimal amount, Grid.Currencies c) {
      euroAmount = amount / Rate(c);
    }

    public object Clone() {
      return MemberwiseClone();
    }

    // The amount in the current grid's calculation currency.
    public override string ToString() {
      Grid grid = Properties.Settings.Default.currentGrid;
      return GetAmount(grid == null ? Grid.Currencies.EUR : grid.CalcCurrency).ToString();
    }
  }
}
