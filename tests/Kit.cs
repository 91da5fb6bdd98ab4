using System;
using System.Reflection;
using AGRIGRID.Properties;

namespace AGRIGRID.Tests {
  /// <summary>
  /// What the tests share: a new grid to work on, and reaching a window's private controls and
  /// handlers as its own events do.
  /// </summary>
  public static class Kit {
    const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;

    // A Balance_Sheet grid of measure 214 of the library (a new default one when none is given),
    // each calculation with its own tree; the grid and its first calculation are current.
    public static PaymentCalculation NewCalculation(Library lib = null) {
      lib = lib ?? new Library();
      Settings.Default.currentLibrary = lib;
      Grid g = new Grid();
      Settings.Default.currentGrid = g;
      g.Init(214, Grid.Approaches.Balance_Sheet);
      g.InitBalanceSheetTree(lib.FadnHierarchy);
      foreach (PaymentCalculation p in g.PaymentCalcs) {
        p.SetComponents(g.FadnHierarchy);
      }
      Settings.Default.currentCalculation = g.PaymentCalcs[0];
      return g.PaymentCalcs[0];
    }

    public static object Call(object form, string name, params object[] args) {
      return form.GetType().GetMethod(name, Priv).Invoke(form, args);
    }

    public static void Click(object form, string handler, object e = null) {
      Call(form, handler, null, e ?? EventArgs.Empty);
    }

    public static T Get<T>(object form, string name) {
      return (T)form.GetType().GetField(name, Priv).GetValue(form);
    }
  }
}
