using System;
using System.Reflection;
using System.Windows.Forms;

namespace AGRIGRID.Forms {
  internal partial class AboutForm : Form {
    public AboutForm() {
      InitializeComponent();
      this.labelVersion.Text = String.Format("Version {0}", AssemblyVersion);
    }

    #region Assembly Attribute Accessors

    /// <summary>
    /// Only the first Title attribute is used. When there is none, or its title is empty, the file
    /// name of the assembly's CodeBase is returned without its extension, e.g. a CodeBase ending in
    /// "AGRIGRID.exe" gives "AGRIGRID".
    /// </summary>
    public string AssemblyTitle {
      get {
        // Get all Title attributes on this assembly
        object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
        // If there is at least one Title attribute
        if (attributes.Length > 0) {
          // Select the first one
          AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];

          // If it is not an empty string, return it
          if (titleAttribute.Title != "") {
            return titleAttribute.Title;
          }
        }
        // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
        return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
      }
    }

    public string AssemblyVersion {
      get {
        return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
      }
    }

    /// <summary>
    /// When the attribute is absent this returns "". Otherwise it returns the first attribute's
    /// value, which may itself be empty. The three accessors below follow the same pattern.
    /// </summary>
    public string AssemblyDescription{
      get {
        object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
        if (attributes.Length == 0) {
          return "";
        }
        return ((AssemblyDescriptionAttribute)attributes[0]).Description;
      }
    }

    public string AssemblyProduct {
      get {
        object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
        if (attributes.Length == 0) {
          return "";
        }
        return ((AssemblyProductAttribute)attributes[0]).Product;
      }
    }

    public string AssemblyCopyright {
      get {
        object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
        if (attributes.Length == 0) {
          return "";
        }
        return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
      }
    }

    public string AssemblyCompany {
      get {
        object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
        if (attributes.Length == 0) {
          return "";
        }
        return ((AssemblyCompanyAttribute)attributes[0]).Company;
      }
    }
    #endregion

    /// <summary>
    /// Process.Start with a URL hands it to the system's default handler. The empty catch means a
    /// failed launch does nothing visible.
    /// </summary>
    private void webLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      try {
        System.Diagnostics.Process.Start("http://www.research-institute.example/agrigrid/");
      } catch { }//do nothing
    }

    /// <summary>
    /// Behaves like webLink_LinkClicked: it launches a different address and ignores any failure.
    /// </summary>
    private void euPictureBox_Click(object sender, EventArgs e) {
      try {
        System.Diagnostics.Process.Start("http://ec.europa.eu/research/fp6/");
      } catch { }//do nothing
    }
  }
}
