using System.Windows.Forms;

namespace AGRIGRID.Forms {
  public class SubMaskForm : Form {
    public SubMaskForm(SubMask subMask) {
    }
  }
}
