using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AGRIGRID.Tests {
  /// <summary>
  /// Answers the modal windows (editors and message boxes) that a test's action opens, in order,
  /// so that no test is left waiting. A modal window with no answer left is closed with Abort and
  /// counted in Unexpected.
  /// </summary>
  public class Modal {
    public List<string> Seen = new List<string>();
    public int Unexpected;

    public static bool IsMessageBox(Form f) {
      return f.GetType().Name == "MessageBoxForm";
    }

    public static Modal Run(Action action, params Action<Form>[] answers) {
      Modal m = new Modal();
      Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
      HashSet<Form> handled = new HashSet<Form>();
      Timer timer = new Timer();
      timer.Interval = 50;
      timer.Tick += delegate {
        foreach (Form f in Application.OpenForms) {
          if (!f.Modal || !f.Visible || handled.Contains(f)) {
            continue;
          }
          handled.Add(f);
          m.Seen.Add(IsMessageBox(f) ? "MessageBox" : f.GetType().Name);
          if (queue.Count > 0) {
            queue.Dequeue()(f);
          } else {
            m.Unexpected++;
            f.DialogResult = DialogResult.Abort;
          }
          break;
        }
      };
      timer.Start();
      try {
        action();
      } finally {
        timer.Stop();
        timer.Dispose();
      }
      return m;
    }

    // An answer that closes the window with the given result.
    public static Action<Form> Close(DialogResult result) {
      return f => f.DialogResult = result;
    }
  }
}
