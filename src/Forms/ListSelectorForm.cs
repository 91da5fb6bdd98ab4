using System.Windows.Forms;

namespace AGRIGRID.Forms {
  public class ListSelectorForm : Form {
    public enum TreeViewMode { rdCommitmentMode, regulationMode, diffCategoryMode, subMaskMode, ppRevenueMode, ppCostMode }
    public enum EditMode { libraryMode }

    public ListSelectorForm(TreeViewMode mode, EditMode editMode, bool a, bool sort) {
    }
  }
}
