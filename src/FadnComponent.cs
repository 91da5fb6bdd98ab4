using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace AGRIGRID
{
    /// <summary>
    /// Component of a grid (via the Composite pattern) that represents FADN 
    /// baseline components such as revenue and costs.
    /// </summary>
    [Serializable()]
    public class FadnComponent : GridComponent, ICloneable
    {
        /// <summary>
        /// Codes indicating whether FADN component should have positive or negative effect in grid.
        /// </summary>
        public enum FadnType { Cost, Revenue, Both };

        // FADN code for which this object is a GridComponent (different from this object ID)
        private string fadnCode;
        /// <summary>
        /// Get the FADN code for the object.
        /// </summary>
        public string FadnCode 
        {
            get
            {
                return fadnCode;
            }
        }

        // List of GridComponent sub-objects [these sub-objects in aggregate comprise the base FADN category] with a positive effect
        private List<FadnComponent> positiveSubComponents = new List<FadnComponent>();
        /// <summary>
        /// List of FADN component sub-objects that have a positive effect.
        /// </summary>
        public List<FadnComponent> PositiveSubComponents
        {
            get
            {
                return positiveSubComponents;
            }
            set
            {
                positiveSubComponents = value;
            }
        }
        // List of GridComponent sub-objects [these sub-objects in aggregate comprise the base FADN category] with a negative effect
        private List<FadnComponent> negativeSubComponents = new List<FadnComponent>();

        /// <summary>
        /// List of FADN component sub-objects that have a negative effect.
        /// </summary>
        public List<FadnComponent> NegativeSubComponents
        {
            get
            {
                return negativeSubComponents;
            }
            set
            {
                negativeSubComponents = value;
            }
        }


        // Flag to say whether this FadnComponent and its sub-tree is used in a grid
        private bool inUse = true;

        /// <summary>
        /// Get the FADN type of the object.
        /// </summary>
        public FadnType Type 
        { 
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Get whether FADN component is allowed to be directly entered by user or only system.
        /// </summary>
        public bool Allowed 
        {
            get
            {
                return allowed;
            }
        }

        /// <summary>
        /// Reference to parent GridComponent (within the Composite pattern).
        /// </summary>
        public FadnComponent Parent 
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        /// <summary>
        /// Returns whether this FadnComponent is included in the grid (other items in sub-tree do not necessarily have same status).
        /// </summary>
        public bool InUse
        {
            get
            {
                return inUse;
            }
        }


        // Parent GridComponent (within the Composite pattern)
        private FadnComponent parent;

        // Codes indicating FADN type
        private FadnType type;

        // Flags to say whether user or only system can enter information into this category
        private bool allowed;



        /// <summary>
        /// Constructor initializes the Title, FADN code, FADNType and Allowed properties.
        /// </summary>
        /// <param name="parentComp">The parent to the grid component.</param>
        /// <param name="desc">The description of the grid component.</param>
        /// <param name="fCode">The FADN code to be associated with the grid component.</param>
        /// <param name="t">The FADN type associated with the grid component.</param>
        /// <param name="allow">Whether or not FADN info can be directly entered.</param>
        public FadnComponent(FadnComponent parentComp, string desc, string fCode,
                                FadnType t, bool allow) : base(desc)
        {
            // This sets only the upward link. The sub-component lists of parentComp are not
            // changed, so the caller must also add this object to one of them.
            parent = parentComp;
            fadnCode = fCode;
            type = t;
            allowed = allow;
        }

        /// <summary>
        /// Creates a deep copy of the object.  Note that 'this' cannot be included in a
        /// library when it is copied otherwise infinite recursion results.  'this' also cannot
        /// be in a Grid when cloned or the grid itself will be cloned.  Instead, careful work
        /// should be used when copying a tree to a library so that a new grid is generated with
        /// the tree copied into it, and that new grid is added to the library.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public object Clone()
        {
            // The copy starts detached with a null parent, so the caller must set Parent if it
            // goes under another node. The title string is copied; the code, type and allowed flag
            // are carried over.
            FadnComponent copy = new FadnComponent(null, (string)this.Title.Clone(), this.fadnCode, this.type, this.allowed);

            //Create a deep copy of all the sub-components.
            foreach (FadnComponent fc in this.negativeSubComponents)
            {
                FadnComponent subCopy = (FadnComponent)fc.Clone();
                copy.negativeSubComponents.Add(subCopy);
                // Point each copied child at the new node, so the copied tree never links back
                // into the original one.
                subCopy.parent = copy;
            }

            foreach (FadnComponent fc in this.positiveSubComponents)
            {
                FadnComponent subCopy = (FadnComponent)fc.Clone();
                copy.positiveSubComponents.Add(subCopy);
                subCopy.parent = copy;
            }


            return copy;
        }

        /// <summary>
        /// Attaches the FadnComponent to a subject class (via the Observer pattern) so that changes to the 
        /// underlying grid may be recognized and trigger itself and parents to update their values.
        /// </summary>
        /// <param name="SubjectToAttachTo">the object implementing ISubject (Grid class) for this object to trigger the update.</param>
        public void AttachTree(ISubject SubjectToAttachTo)
        {
            // Attach this node's values first, then recurse, so every node in both sub-lists
            // registers with the same subject.
            SubjectToAttachTo.Attach(this.ValuesList);
            //Attach all the sub-components as well.
            foreach (FadnComponent fc in this.negativeSubComponents)
            {
                fc.AttachTree(SubjectToAttachTo);
            }

            foreach (FadnComponent fc in this.positiveSubComponents)
            {
                fc.AttachTree(SubjectToAttachTo);
            }

        }

        /// <summary>
        /// Returns the number of sub-components of this object that are in use.
        /// </summary>
        public int NumberOfInUseSubComponents()
        {
            // Only direct children are counted; in-use grandchildren are not included.
            int numInUse = 0;
            foreach (FadnComponent fc in negativeSubComponents)
            {
                if (fc.InUse)
                {
                    numInUse++;
                }
            }
            foreach (FadnComponent fc in positiveSubComponents)
            {
                if (fc.InUse)
                {
                    numInUse++;
                }
            }

            return numInUse;
        }


        /// <summary>
        /// Returns whether the passed grid component is a match for this object.
        /// Match is defined as two FADN components with the same FADN code.
        /// </summary>
        /// <param name="other">The other grid component to compare to 'this'.</param>
        public override bool IsAMatchFor(GridComponent other)
        {
            // The exact type must be FadnComponent, so an instance of a subclass never matches,
            // even with the same FADN code.
            if (other.GetType() != typeof(FadnComponent) || this.FadnCode != ((FadnComponent)other).FadnCode)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns a string concatenation of the FADN code and the title.
        /// </summary>
        public override string ToString()
        {
            // Joins the code and title with one space, for example "120 Wheat".
            return this.fadnCode + " " + this.title;
        }

        /// <summary>
        /// Recursive function to determine whether either this object or any of its parents is in the passed grid component list.
        /// </summary>
        /// <param name="gcList">The GridComponent list to check against.</param>
        /// <returns>True if 'this' or its parent is in the list, flase otherwise.</returns>
        public bool ContainsThisOrAnyParent(List<GridComponent> gcList)
        {

            // Walks up the parent links; a root that is not in the list returns false.
            if (gcList.Contains(this))
            {
                return true;
            }
            else if (this.Parent != null)
            {
                return parent.ContainsThisOrAnyParent(gcList);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Recursive function to determine whether either this object or any of its children is in the passed grid component list.
        /// </summary>
        /// <param name="gcList">The GridComponent list to check against.</param>
        /// <returns>True if 'this' or any child is in the list, false otherwise.</returns>
        public bool ContainsThisOrAnyChild(List<GridComponent> gcList)
        {
            if (gcList.Contains(this))
            {
                return true;
            }
            else if (this.positiveSubComponents.Count + this.negativeSubComponents.Count > 0)
            {
                bool containsAChild = false;
                foreach (FadnComponent fc in positiveSubComponents )
                {
                    // Once containsAChild is true, the || skips the remaining recursive calls, so
                    // the search stops at the first hit in either list.
                    containsAChild = containsAChild || fc.ContainsThisOrAnyChild(gcList);
                }

                foreach (FadnComponent fc in negativeSubComponents)
                {
                    containsAChild = containsAChild || fc.ContainsThisOrAnyChild(gcList);
                }

                return containsAChild;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Recursive update function to update parent grid component's values when a decendent changes.  Updates base and commitment
        ///  values and removes regulated values and payment restrictions since they can't be added together.
        /// </summary>
        /// <param name="c">The currency format for the values to be formatted as.</param>
        public void UpdateValues(Grid.Currencies c)
        {
            try
            {
                //Update each value in the list of ValueInstanceSlots based on what is currently in each value instance:
                for (int i = 0; i < this.ValuesList.Count; i++)
                {
                    // For each slot i, positive children add and negative children subtract. For
                    // example, positive baselines of 100 and 40 and a negative baseline of 30 give
                    // 110. Every child must have at least as many slots as this node, or the index
                    // throws.
                    decimal baselineSum = 0;
                    // The commitment total is built with the same signs as the baseline total.
                    decimal commitmentSum = 0;

                    foreach(FadnComponent fc in this.positiveSubComponents)
                    {
                        baselineSum += fc.ValuesList[i].Baseline.Value.GetAmount(c);
                        commitmentSum += fc.ValuesList[i].Commitment.Value.GetAmount(c);
                    }

                    foreach(FadnComponent fc in this.negativeSubComponents)
                    {
                        baselineSum -= fc.ValuesList[i].Baseline.Value.GetAmount(c);
                        commitmentSum -= fc.ValuesList[i].Commitment.Value.GetAmount(c);
                    }

                    this.ValuesList[i].Baseline.Value.SetAmount(baselineSum, c);
                    this.ValuesList[i].Commitment.Value.SetAmount(commitmentSum, c);

                    // Runs only after both totals have been stored on this slot.
                    this.ValuesList[i].CalcAdditionalCommitment(this);

                    this.ValuesList[i].Baseline.DataSource = "Derived from more detailed grid components";
                    this.ValuesList[i].Commitment.DataSource = "Derived from more detailed grid components";
                    this.ValuesList[i].AdditionalCommitment.DataSource = "Derived from more detailed grid components";
                    // Summed values drop their sub-mask property and are labelled as derived,
                    // since they no longer come from a single entry.
                    this.ValuesList[i].Baseline.SubMaskProp = null;
                    this.ValuesList[i].Commitment.SubMaskProp = null;
                    this.ValuesList[i].AdditionalCommitment.SubMaskProp = null;
                }

            
                if (this.parent != null)
                {
                    // Moves upward only after this node is complete, so a change at a leaf
                    // recomputes every ancestor up to the root.
                    parent.UpdateValues(c);
                }
            }
            catch(Exception e)
            {
                // The error is shown and not rethrown. If this node fails, its ancestors are not
                // recomputed.
                System.Windows.Forms.MessageBox.Show("An error occurred while updating the parent values for a grid component: " + e.Message);
            }
        }


        /// <summary>
        /// Recursive function to set this component and its sub-tree to in-use or not in-use.
        /// </summary>
        /// <param name="thisInUse">Indicates whether 'this' component is in use.</param>
        /// <param name="subInUse">Indicates whether all child components are in use.</param>
        /// <param name="recurseTree">Indicates whether to recurse through the remaining sub-components, or only the next level.</param>
        public void SetInUse(bool thisInUse, bool subInUse, bool recurseTree)
        {
            // thisInUse applies only to this node.
            this.inUse = thisInUse;
            foreach (FadnComponent fc in this.NegativeSubComponents)
            {
                if (recurseTree)
                {
                    // With recursion, each child receives subInUse for both flags, so the whole
                    // subtree below takes that one value.
                    fc.SetInUse(subInUse, subInUse, recurseTree);
                }
                else
                {
                    // Without recursion, only direct children change; deeper levels keep their
                    // current flags.
                    fc.inUse = subInUse;
                }
            }

            foreach (FadnComponent fc in this.PositiveSubComponents)
            {
                if (recurseTree)
                {
                    fc.SetInUse(subInUse, subInUse, recurseTree);
                }
                else
                {
                    fc.inUse = subInUse;
                }
            }
        }
    }
}
