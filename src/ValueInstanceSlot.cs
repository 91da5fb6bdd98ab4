using System;
using System.Collections.Generic;

namespace AGRIGRID {
  /// <summary>
  /// The values of a grid component for one combination of differentiation elements.
  /// </summary>
  [Serializable]
  public class ValueInstanceSlot : ICloneable {
    private GridValueElem baseline = new GridValueElem();
    private GridValueElem commitment = new GridValueElem();
    private GridValueElem additionalCommitment = new GridValueElem();
    // the RD limit of this combination, kept on a calculation's root component only
    private Money rdLimit = new Money();

    public GridValueElem Baseline {
      get { return baseline; }
    }

    public GridValueElem Commitment {
      get { return commitment; }
    }

    public GridValueElem AdditionalCommitment {
      get { return additionalCommitment; }
    }

    public Money RDLimit {
      get { return rdLimit; }
    }

    // The additional amount is the extra cost (commitment - baseline) for a cost and the income
    // foregone (baseline - commitment) for a revenue, worked out in the grid's currency as the
    // values were entered.
    public void CalcAdditionalCommitment(FadnComponent fc) {
      Grid grid = Properties.Settings.Default.currentGrid;
      Grid.Currencies cur = grid == null ? Grid.Currencies.EUR : grid.CalcCurrency;
      decimal b = baseline.Value.GetAmount(cur);
      decimal c = commitment.Value.GetAmount(cur);
      decimal additional = fc.Type == FadnComponent.FadnType.Cost ? c - b : b - c;
      additionalCommitment.Value.SetAmount(additional, cur);
    }

    public object Clone() {
      ValueInstanceSlot slot = new ValueInstanceSlot();
      slot.baseline = (GridValueElem)baseline.Clone();
      slot.commitment = (GridValueElem)commitment.Clone();
      slot.additionalCommitment = (GridValueElem)additionalCommitment.Clone();
      slot.rdLimit = (Money)rdLimit.Clone();
      return slot;
    }
  }

  /// <summary>
  /// The value slots of a grid component, one per leaf of the differentiation combination tree,
  /// in the tree's leaf order. It observes the DiffCollection so that it stays in step.
  /// </summary>
  [Serializable]
  public class ValueInstanceList : List<ValueInstanceSlot>, IObserver {
    public ValueInstanceList() {
      Add(new ValueInstanceSlot());
    }

    public void Sync(int numElems) {
      while (Count < numElems) {
        Add(new ValueInstanceSlot());
      }
      if (Count > numElems) {
        RemoveRange(numElems, Count - numElems);
      }
    }

    // Each leaf gets numElems children, so each slot becomes numElems copies in its place.
    public void UpdateAddCategory(int numElems) {
      for (int i = Count - 1; i >= 0; i--) {
        for (int k = 1; k < numElems; k++) {
          Insert(i + 1, (ValueInstanceSlot)this[i].Clone());
        }
      }
    }

    // The indexes come largest first, so each removal leaves the others in place.
    public void UpdateRemoveCategory(List<int> elemIndexes) {
      foreach (int index in elemIndexes) {
        RemoveAt(index);
      }
    }
  }
}
