using System.Windows.Forms;

namespace AGRIGRID.Forms {
  public class GridOutputForm : BaseGridForm {
  }
}
