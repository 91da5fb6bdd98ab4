using System;
using System.Windows.Forms;

namespace AGRIGRID
{
    /// <summary>
    /// Summary description for gridValueElem.
    /// </summary>
    [Serializable()]
    public class GridValueElem : System.ICloneable
    {
        /// <summary>
        /// Holds both the Base and the Gross amounts. Clone copies it, so clones never share it.
        /// </summary>
        private Money value = new Money();  // Gives both Base and Gross values
        private string dataSource = "";
        private SubMask subMask;

        public Money Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public SubMask SubMaskProp
        {
            get { return subMask; }
            set { subMask = value; }
        }

        public GridValueElem()
        {
        }

        #region ICloneable Members

        /// <summary>
        /// Deep copy. subMask stays null when the source has none. String Clone returns the same
        /// instance, which makes no difference because strings are immutable.
        /// </summary>
        public object Clone()
        {
            GridValueElem gve = new GridValueElem();
            gve.value = (Money)this.value.Clone();
            gve.dataSource = (string)this.dataSource.Clone();

            if (this.subMask != null)
            {
                gve.subMask = (SubMask)this.subMask.Clone();
            }

            return gve;
        }

        #endregion

        // Prepend and append any sub mask formulas to the value, and
        // return as a string
        public string GetRecursiveValueString(Grid.Currencies curr)
        {
            // The amount is followed directly by the submask description, which begins " is
            // derived from the formula:", giving text such as "12.5 is derived from...". Errors
            // show a message and return "Error" instead of throwing.
            try
            {
                string retString = value.GetAmount(curr).ToString();
                if (subMask != null)
                {
                    retString += subMask.GetDescription(true);
                }
                return retString;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while attempting to record a grid value element as a string: " + ex.Message);
                return "Error";
            }
        }

        // "ToString()" method has been overridden for this class so renders 
        // only the core numerical value - not any accompanying submasks
        public override string ToString()
        {
            return value.ToString();
        }
    }
}
