/*
 * Edits one transaction cost, fixed or percentage, in a dialog. The mode-only constructor creates
 * a blank cost of the matching type and hands it to the editing constructor, which fills the boxes
 * from it. OK parses the value, writes title, notes and value back into that same object, exposes
 * it as formDataTC and closes with DialogResult.OK. A fixed value goes through Money in the
 * current grid's calculation currency.
 */
using System;
using System.Windows.Forms;
using AGRIGRID.Properties;

namespace AGRIGRID.Forms
{
    /// <summary>
    /// Editor of one transaction cost: title, notes and value. A fixed value is an amount in the
    /// current grid's currency, a percentage value a plain number.
    /// </summary>
    public class TransCostSubForm : BaseGridForm
    {
        private TextBox titleBox;
        private TextBox notesBox;
        private TextBox valueBox;
        private Label valueLabel;
        private Button okBtn;
        private Button cancelBtn;

        // the cost edited; also the result after OK
        public TransactionCost formDataTC;
        private TransactionCost tc;

        private void InitializeComponent()
        {
            titleBox = new TextBox { Dock = DockStyle.Fill };
            notesBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
            valueBox = new TextBox { Width = 120 };
            valueLabel = new Label { AutoSize = true };
            okBtn = new Button { Text = "OK", BackColor = System.Drawing.Color.Azure };
            cancelBtn = new Button { Text = "Cancel", BackColor = System.Drawing.Color.Azure };
            okBtn.Click += new EventHandler(okBtn_Click);
            cancelBtn.Click += new EventHandler(cancelBtn_Click);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancelBtn, okBtn });
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Padding = new Padding(4) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            table.Controls.Add(new Label { Text = "Title", AutoSize = true }, 0, 0);
            table.Controls.Add(titleBox, 1, 0);
            table.Controls.Add(new Label { Text = "Notes", AutoSize = true }, 0, 1);
            table.Controls.Add(notesBox, 1, 1);
            table.Controls.Add(valueLabel, 0, 2);
            table.Controls.Add(valueBox, 1, 2);
            table.Controls.Add(buttons, 0, 3);
            table.SetColumnSpan(buttons, 2);
            Controls.Add(table);
            ClientSize = new System.Drawing.Size(380, 220);
            MinimumSize = new System.Drawing.Size(300, 200);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "AGRIGRID - Transaction Cost";
            AcceptButton = okBtn;
        }

        private static Grid.Currencies Currency
        {
            // Needs Settings.Default.currentGrid to be set. It is read at each use: when the form
            // opens and again on OK.
            get { return Settings.Default.currentGrid.CalcCurrency; }
        }

        /// <summary>
        /// A new cost of the mode's type, with empty text boxes.
        /// </summary>
        public TransCostSubForm(PaymentCalculation.TransCostMode mode)
            : this(mode, mode == PaymentCalculation.TransCostMode.Fixed ? (TransactionCost)new FixedTransCost() : new PctTransCost())
        {
            // The other constructor has already filled the boxes from the new cost's fields; this
            // empties them.
            titleBox.Text = notesBox.Text = "";
        }

        /// <summary>
        /// Edits tc in place; its fields fill the text boxes.
        /// </summary>
        public TransCostSubForm(PaymentCalculation.TransCostMode mode, TransactionCost tc)
        {
            InitializeComponent();
            this.tc = tc;
            titleBox.Text = tc.Title;
            notesBox.Text = tc.Notes;
            // The mode must agree with tc's type, or the cast below throws InvalidCastException.
            if (mode == PaymentCalculation.TransCostMode.Fixed)
            {
                valueLabel.Text = "Value (" + Currency + ")";
                // The stored euro amount times the grid's rate is shown with two decimals, e.g. 10
                // euro at rate 2 shows as 20.00.
                valueBox.Text = ((FixedTransCost)tc).Value.GetAmount(Currency).ToString("0.00");
            }
            else
            {
                valueLabel.Text = "Value (%)";
                valueBox.Text = ((PctTransCost)tc).Value.ToString();
            }
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            decimal value;
            // On text that is not a number the dialog stays open and tc is left untouched.
            if (!decimal.TryParse(valueBox.Text, out value))
            {
                MessageBox.Show("The value must be a number.");
                return;
            }
            tc.Title = titleBox.Text;
            tc.Notes = notesBox.Text;
            // This branch goes by tc's actual type, not by the mode the form was opened with.
            if (tc is FixedTransCost)
                ((FixedTransCost)tc).Value.SetAmount(value, Currency);
            else
                ((PctTransCost)tc).Value = (double)value;
            // The same object that was passed in or created, now changed in place.
            formDataTC = tc;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
