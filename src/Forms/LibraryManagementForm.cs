using System.Windows.Forms;

namespace AGRIGRID.Forms {
  public class LibraryManagementForm : Form {
    public void NewLibrary() { }
  }
}
