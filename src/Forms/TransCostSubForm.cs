using System.Windows.Forms;

namespace AGRIGRID.Forms {
  public class TransCostSubForm : Form {
    public TransactionCost formDataTC;

    public TransCostSubForm(PaymentCalculation.TransCostMode mode) {
    }

    public TransCostSubForm(PaymentCalculation.TransCostMode mode, TransactionCost tc) {
    }
  }
}
