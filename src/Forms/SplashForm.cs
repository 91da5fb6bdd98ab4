/*
 * Shows a small borderless, centred loading window before the message loop starts, and closes it
 * on request. The one open instance lives in a static field, so CloseSplash closes something only
 * after ShowSplash has run.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AGRIGRID.Forms {
  /// <summary>
  /// Small borderless window shown on the main thread while the start window boots.
  /// </summary>
  public class SplashForm : Form {
    private static SplashForm splash;

    public SplashForm() {
      FormBorderStyle = FormBorderStyle.None;
      StartPosition = FormStartPosition.CenterScreen;
      ShowInTaskbar = false;
      BackColor = Color.White;
      ClientSize = new Size(300, 100);
      Label label = new Label();
      label.Dock = DockStyle.Fill;
      label.TextAlign = ContentAlignment.MiddleCenter;
      label.Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold);
      label.Text = "AGRIGRID\nloading...";
      Controls.Add(label);
    }

    public static void ShowSplash() {
      splash = new SplashForm();
      splash.Show();
      // Handles pending messages so the window paints now, before the caller goes on to other
      // start-up work.
      Application.DoEvents();
    }

    public static void CloseSplash() {
      if (splash != null) {
        splash.Close();
        splash = null;
      }
    }
  }
}
