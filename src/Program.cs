using System;
using System.Windows.Forms;

namespace AGRIGRID {
  static class Program {
    /// <summary>
    /// The splash shows while the start window boots; the settings are saved when the program
    /// ends, so the next start knows the library.
    /// </summary>
    [STAThread]
    static void Main() {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Forms.SplashForm.ShowSplash();
      Application.Run(new Forms.StartupForm());
      Properties.Settings.Default.Save();
    }
  }
}
