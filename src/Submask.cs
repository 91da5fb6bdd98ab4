using System;
using System.Collections.Generic;

namespace AGRIGRID
{
    /// <summary>
    /// Represents a formula which may be associated with a single Grid Value. 
    /// Note: implements IComparable in order to support sorting based on Title 
    /// </summary>
    [Serializable()]
    public class SubMask : System.ICloneable, IComparable
    {
        private string title;
        private List<SubMaskElem> elements = new List<SubMaskElem>();
        private string formula;
        /// <summary>
        /// intermediateCalc and result are set only by Evaluate. Clone copies them as they stand.
        /// </summary>
        private string intermediateCalc;    // formula comprising Id's replaced with current values
        private double result = 0;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public List<SubMaskElem> Elements
        {
            get { return elements; }
            set { elements = value; }
        }

        public string Formula
        {
            get { return formula; }
            set { formula = value; }
        }

        public string IntermediateCalc
        {
            get { return intermediateCalc; }
        }

        public double Result
        {
            get { return result; }
        }

        public SubMask(string smTitle)
        {
            title = smTitle;
        }

        public SubMask(string smTitle, string smFormula, List<SubMaskElem> elems)
        {
            title = smTitle;
            formula = smFormula;
            elements = elems;
        }

        #region ICloneable Members

        // used when a grid design is copied from an existing state
        public object Clone()
        {
            // title must be non-null here, because Clone and CompareTo both call methods on it.
            SubMask sm = new SubMask((string)this.title.Clone());
            sm.elements = new List<SubMaskElem>();
            foreach (SubMaskElem sme in this.elements)
            {
                sm.elements.Add((SubMaskElem)(sme.Clone()));
            }

            if (this.formula != null)
            {
                sm.formula = (string)this.formula.Clone();
            }

            if (this.intermediateCalc != null)
            {
                sm.intermediateCalc = (string)this.intermediateCalc.Clone();
            }

            sm.result = this.result;

            return sm;
        }

        #endregion

        #region IComparable Members

        // Used only when sorting submask list prior to use
        public int CompareTo(object other)
        {
            // A null comes after any submask. A non-SubMask argument throws InvalidCastException.
            if (other == null)
            {
                return 1;
            }
            else
            {
                return this.Title.CompareTo(((SubMask)other).Title);
            }
        }

        #endregion

        // computes the expression  - first replacing any variables with current values, and
        // returns a boolean result.  
        public bool Evaluate()
        {
            // formula must be non-null. On failure a message is shown, false is returned, and
            // result keeps its previous value.
            string expr;

            // Check bracketting is correct, and if not, exit
            if (!CheckBrackets())
            {
                System.Windows.Forms.MessageBox.Show("There is a mismatch of brackets in the formula.  " +
                "Please check that the number of open brackets matches the number of close brackets.");
                return false;
            }

            // Copy submask formula so we can operate on a copy
            expr = formula;
            expr = expr.Replace("/", " / ");

            // Replace all Id's with current value
            foreach (SubMaskElem sme in elements)
            {
                // Only the all-upper and all-lower spellings of each ID are replaced, so "a1" and
                // "A1" match but "a1" written as "A1b" style mixed case does not. The value is
                // inserted with ToString in the current culture, which matches the Double.Parse
                // used later.
                expr = expr.Replace(sme.ID.ToString().ToUpper(), sme.Value.ToString());
                expr = expr.Replace(sme.ID.ToString().ToLower(), sme.Value.ToString());
            }

            //Record this for viewing in the client.
            this.intermediateCalc = expr;

            // Now perform the calculations recursively
            try
            {
                this.result = this.EvaluateSingleExpression(expr);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("An error occurred while evaluating the formula. Please check the formula is valid. " + ex.Message);
                return false;
            }
            return true;
        }

        // Recursive algorithm to find a single result from an expression
        private double EvaluateSingleExpression(string expr)
        {
            // The last "(" and the first ")" after it enclose a span with no further brackets.
            // Example: in "2 * (3 + (4 - 1))" the span "4 - 1" becomes 3, giving "2 * (3 +  3 )",
            // then "2 *  6 ", then 12. Spaces around the inserted value keep it a separate
            // operand.
            try
            {
                int innerOpenBracketNdx = expr.LastIndexOf("(");
                if (innerOpenBracketNdx != -1)
                {
                    int innerCloseBracketNdx = expr.IndexOf(")", innerOpenBracketNdx);
                    if (innerCloseBracketNdx != -1)
                    {
                        // Take start of expression from 0 to first open bracket
                        string head = "";
                        if (innerOpenBracketNdx > 0)
                        {
                            head = expr.Substring(0, innerOpenBracketNdx);
                        }

                        // Recurse through and evaluate enclosed expression
                        string bracketed = expr.Substring(innerOpenBracketNdx + 1, innerCloseBracketNdx - innerOpenBracketNdx - 1);

                        // Take remainder of expression from first close bracket to end
                        string tail = "";
                        if (innerCloseBracketNdx < expr.Length - 1)
                        {
                            tail = expr.Substring(innerCloseBracketNdx + 1);
                        }

                        // Now re-combine head + evalutated bracketed parts + tail, and recurse to evaluate
                        // A large value is written without "+" ("1E20", not "1E+20") so that it
                        // is not split as an addition.
                        return EvaluateSingleExpression(head + " " + EvaluateSingleExpression(bracketed).ToString().Replace("E+", "E") + " " + tail);
                    }
                    throw new Exception("There is a mismatch of brackets in the formula: an open bracket has no close bracket after it.");
                }

                // No brackets, so proceed with the calculations
                List<string> exprList = PrepareExpressionList(expr);

                bool modified;
                // Each pass applies one operator. The first "^" is done first, then the leftmost
                // "*" or "/", then the leftmost "+" or "-". Example: "2 + 3 * 4 ^ 2" becomes "2 +
                // 3 * 16", then "2 + 48", then 50. Chained powers run left to right, so 2 ^ 3 ^ 2
                // gives 64.
                do
                {
                    modified = false;
                    // Find any exponential "^" parts
                    int caretNdx = exprList.IndexOf(" ^ ");
                    // Operator tokens are stored as " ^ ", " * " and so on, so IndexOf matches
                    // only operator entries and never operands. An operator at position 0 has no
                    // left operand and is not applied. This leaves more than one entry, which
                    // throws below.
                    if (!modified && caretNdx != -1 && caretNdx != 0)
                    {
                        modified = true;
                        double d = Math.Pow(Double.Parse(exprList[caretNdx - 1]), Double.Parse(exprList[caretNdx + 1]));
                        PostProcessExpressionList(exprList, caretNdx, d);
                    }

                    // Find any multiplication or division parts
                    int multNdx = exprList.IndexOf(" * ");
                    int divNdx = exprList.IndexOf(" / ");
                    if (!modified && multNdx != -1 && multNdx != 0 && (divNdx == -1 || divNdx > multNdx))
                    {
                        modified = true;
                        double d = Double.Parse(exprList[multNdx - 1]) * Double.Parse(exprList[multNdx + 1]);
                        PostProcessExpressionList(exprList, multNdx, d);
                    }
                    else if (!modified && divNdx != -1 && divNdx != 0)
                    {
                        modified = true;
                        double d = Double.Parse(exprList[divNdx - 1]) / Double.Parse(exprList[divNdx + 1]);
                        PostProcessExpressionList(exprList, divNdx, d);
                    }

                    // Find any addition or subtraction parts
                    int addNdx = exprList.IndexOf(" + ");
                    int subNdx = exprList.IndexOf(" - ");
                    if (!modified && addNdx != -1 && addNdx != 0 && (subNdx == -1 || subNdx > addNdx))
                    {
                        modified = true;
                        double d = Double.Parse(exprList[addNdx - 1]) + Double.Parse(exprList[addNdx + 1]);
                        PostProcessExpressionList(exprList, addNdx, d);
                    }
                    else if (!modified && subNdx != -1 && subNdx != 0)
                    {
                        modified = true;
                        double d = Double.Parse(exprList[subNdx - 1]) - Double.Parse(exprList[subNdx + 1]);
                        PostProcessExpressionList(exprList, subNdx, d);
                    }
                } while (modified);

                // If there is more than one item left, then we have a problem
                if (exprList.Count != 1)
                {
                    throw new Exception("Error: invalid number of expressions");
                }

                return Double.Parse(exprList[0]);
            }
            catch (Exception ex)
            {
                // Each recursion level appends its own expression, so a nested failure reports
                // every enclosing expression.
                throw new Exception(ex.Message + "\nError trace: " + expr);
            }
        }

        // Decides how to handle initial processing of an expression based on the operators found
        private List<string> PrepareExpressionList(string expr)
        {
            // See if expression involves an exponent
            int ndx = expr.IndexOf("^");
            // Splitting at any operator recurses on both sides, so the list always alternates
            // operand, operator, operand.
            if (ndx != -1)
            {
                return IsolateOperator(expr, ndx, 1);
            }

            // See if expression involves a simple multiplication
            ndx = expr.IndexOf("*");
            if (ndx != -1)
            {
                return IsolateOperator(expr, ndx, 1);
            }

            // or a simple division
            ndx = expr.IndexOf("/");
            if (ndx != -1)
            {
                return IsolateOperator(expr, ndx, 1);
            }

            // or a simple addition
            ndx = expr.IndexOf("+");
            if (ndx != -1)
            {
                return IsolateOperator(expr, ndx, 1);
            }

            // or a simple subtraction
            ndx = expr.IndexOf("- ");
            // Subtraction is only recognised as "- " followed by a space. That keeps a negative
            // number such as "-3" whole, so "5 - -3" splits into "5", " - ", "-3", while "3-2"
            // stays one operand and fails to parse.
            if (ndx != -1)
            {
                return IsolateOperator(expr, ndx, 2);
            }

            // If we get to here, then there are no operands found to multiply, divide, add or subtract
            // so simply reutrn current contents of string in a list
            List<string> exprList = new List<string>();
            exprList.Add(expr);
            return exprList;
        }

        // Divides an expression string down using a simple binary operator as the  divider
        private List<string> IsolateOperator(string expr, int ndx, int len)
        {
            // len is the length of the operator text in expr: 1, or 2 for "- ".
            List<string> headList = PrepareExpressionList(expr.Substring(0, ndx).Trim());
            List<string> tailList = PrepareExpressionList(expr.Substring(ndx + len).Trim());

            List<string> exprList = new List<string>();
            exprList.AddRange(headList);
            exprList.Add(" " + expr.Substring(ndx, len).Trim() + " ");
            exprList.AddRange(tailList);
            return exprList;
        }

        // Performs housekeeping on an expression list after processing an operator
        private void PostProcessExpressionList(List<string> exprList, int ndx, double val)
        {
            // Remove operand and right hand side
            exprList.RemoveAt(ndx + 1);
            // Replaces the triple operand, operator, operand with one value. Removing the right
            // operand first keeps ndx valid. Example: "2", " * ", "3", " + ", "1" at ndx 1 becomes
            // "6", " + ", "1".
            exprList.RemoveAt(ndx);

            // Overwrite left hand side with value
            exprList[ndx - 1] = val.ToString();
        }

        // ensures a submask formula has matching number of left and right brackets
        private bool CheckBrackets()
        {
            // The formula passes when it has as many "(" as ")". The order of the brackets is not
            // examined.
            string str = formula;
            int parity = 0;
            int brktNdx;
            while ((brktNdx = str.IndexOf("(")) != -1)
            {
                parity++;
                str = str.Remove(brktNdx, 1);
            }

            while ((brktNdx = str.IndexOf(")")) != -1)
            {
                parity--;
                str = str.Remove(brktNdx, 1);
            }

            if (parity == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // Returns a text rendering of a submask, including its associated SubMaskElements
        public string GetTextFormula()
        {
            // Lists only this submask's own elements, without recursing into their submasks.
            string str = formula + "\nWhere:\n";
            foreach (SubMaskElem sme in elements)
            {
                str += sme.GetDescriptionSimple();
            }
            return str;
        }

        // Returns a description of a submask, starting at level 1
        public string GetDescription(bool recursive)
        {
            return GetDescription(recursive, 1);
        }

        // Returns a description of a submask, recursing over its consistuent submask elements
        public string GetDescription(bool recursive, int level)
        {
            // level numbers the formula in the text, for example "(1) A + B". It is passed
            // unchanged to each element's description.
            string retStr = " is derived from the formula:\n(" + level.ToString() + ") " + Formula;

            if (Elements.Count > 0)
            {
                retStr += "\nwhere:";
            }

            for (int i = 0; i < Elements.Count; i++)
            {
                SubMaskElem sme = Elements[i];
                retStr += sme.GetDescription(recursive, level);
            }

            if (Elements.Count > 0)
            {
                retStr += "\n";
            }

            return retStr;
        }
    }
}
