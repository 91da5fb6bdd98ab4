using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AGRIGRID
{
    [Serializable()]
    public class MyTreeNode<T> : System.IEquatable<T>
    {
        #region MyTreeNode data Fields
        int id;

        // data
        private List<T> data = new List<T>();
        private MyNodeList<T> children = new MyNodeList<T>();
        private MyTreeNode<T> parent = null;
        #endregion

        #region MyTreeNode public methods
        // Constructor.
        public MyTreeNode(T initDataVal, int numDatas, MyTreeNode<T> parent)
        {
            // The first child added to a parent without children takes over the parent's ID
            if(parent != null && parent.children.Count == 0)
            {
                // The ID is copied, so a parent and its first child hold the same ID. This check
                // runs before the child is added to the list, so during AddLayer only the first of
                // the new siblings sees an empty list and inherits the ID.
                this.id = parent.ID;
            }
            else
            {
                id = AGRIGRID.Properties.Settings.Default.currentGrid.SetAndIncrementID();
            }

            // Every node starts with numDatas copies of initDataVal. AddLayer passes the leaf's
            // own data count, so new children have as many values as their parent.
            for (int i = 0; i < numDatas; i++)
            {
                this.data.Add(initDataVal);
            }
            // The constructor does not add this node to parent.Children. The caller must do that.
            this.parent = parent;
        }

        // Properties.

        public int ID
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Children Property
        /// </summary>
        public MyNodeList<T> Children
        {
            get
            {
                return this.children;
            }
        }

        public MyTreeNode<T> Parent
        {
            get
            {
               return parent;
            }
        }

        public bool Equals(T other)
        {

            return Equals((object)other);

        }
        #endregion
        #region Adding Layers
        /// <summary>
        /// Adds a layer of nodes with defaults, default value based on element
        /// </summary>
        /// <param name="numLeafNodes"></param>
        public void AddLayer(int numLeafNodes, T dataVal)
        {
            AddLayer(numLeafNodes, dataVal, 0);
        }

        private void AddLayer(int numLeafNodes, T dataVal, int depth)
        {
            // Changing this copy has no effect on the recursion below, because each call receives
            // its own copy.
            depth++;
            // at bottom layer
            if(this.children.Count == 0)
            {
                // New nodes go only under current leaves. With two leaves and numLeafNodes 3, six
                // nodes are added, and a value of zero or less adds none.
                for(int i = 0; i < numLeafNodes; i++)
                {
                    children.Add(new MyTreeNode<T>(dataVal, this.data.Count, this));
                }
            }
            else
            {
                // not at bottom layer
                foreach(MyTreeNode<T> child in children)
                {
                    child.AddLayer(numLeafNodes, dataVal, depth);
                }
            }
        }
        #endregion

        #region Removing Layer
        /// <summary>
        /// Removes the node layer specified
        /// </summary>
        /// <param name="depthOfLayerToRemove">The depth of the layer to remove</param>
        public void RemoveLayer(int depthOfLayerToRemove)
        {
            if (depthOfLayerToRemove < 0)
            {
                MessageBox.Show("Invalid tree layer depth specified for removal");
                return;
            }
            RemoveLayer(depthOfLayerToRemove, 0);
        }
        /// <summary>
        /// Removing depth d drops the nodes at depth d+1. For example, RemoveLayer(0) on the root
        /// discards its children and puts the grandchildren in their place.
        /// </summary>
        private void RemoveLayer(int depthOfLayerToRemove, int currentDepth)
        {
            // at the layer specified
            if (currentDepth == depthOfLayerToRemove)
            {
                // There ARE children nodes to remove
                if (children.Count > 0)
                {
                    int i;
                    
                    // Removes the second child on, then reassigns this.children to first child
                    if (children.Count > 1)
                    {
                        // Only the first child is kept, because its children become this node's
                        // children. The subtrees under the other children are lost.
                        for (i = children.Count - 1; i >= 1; i--)
                        {
                            children.RemoveAt(i);
                        }
                    }

                    // if there are more layers
                    children = children[0].children;
                    foreach (MyTreeNode<T> child in children)
                    {
                        // Resetting parent is needed so that path and index lookups do not pass
                        // through the removed node.
                        child.parent = this;
                    }
                }
            }
            else
            {
                foreach (MyTreeNode<T> child in children)
                {
                    child.RemoveLayer(depthOfLayerToRemove, currentDepth + 1);
                }
            }
        }
        #endregion
        #region Changing Data
        /// <summary>
        /// Gets the index'th element of this tree node
        /// </summary>
        /// <param name="index">element index for this tree node</param>
        /// <returns>the object at position i</returns>
        public T GetData(int index)
        {
            if(this.data.Count > index)
                return this.data[index];
            MessageBox.Show("Invalid data index in Tree Node");
            return default(T);
        }

        /// <summary>
        /// Changes the value of the data value at childIndex, dataIndex, by passing dataVal to the node there
        /// </summary>
        /// <param name="depthIndex">the depth of node you are at in tree</param>
        /// <param name="childIndex">the child node relative to current index</param>
        /// <param name="dataVal">the data value that you wish to change in tree node</param>
        /// <param name="dataIndex">the index of dataVal in node at location specified</param>
        public void ChangeData(int depthIndex, int childIndex, T dataVal, int dataIndex)
        {
            ChangeData(depthIndex, childIndex, dataVal, dataIndex, 0);
        }

        /// <summary>
        /// Private method that does the work for the prior public method ChangeData
        /// </summary>
        /// <param name="depthIndex">the depth of node you are at in tree</param>
        /// <param name="childIndex">the child node relative to current index</param>
        /// <param name="dataVal">the data value that you wish to change in tree node</param>
        /// <param name="dataIndex">the index of dataVal in node at location specified</param>
        /// <param name="currentDepth">the current TreeLayer with respect to root node (0)</param>
        private void ChangeData(int depthIndex, int childIndex, T dataVal, int dataIndex, int currentDepth)
        {
            // We have gone too far down the chain
            if(currentDepth > depthIndex)
            {
                return;
            }
            // At level of node I want to change data from
            else if(currentDepth == depthIndex)
            {
                // This writes to the childIndex'th child of every node at depthIndex, so it
                // reaches all nodes at depth depthIndex+1 that have that index. A node with too
                // few children shows its own message, so the message can appear more than once.
                if (children.Count > childIndex)
                {
                    // dataIndex is not range-checked here, so an index beyond the child's data
                    // count throws.
                    children[childIndex].data[dataIndex] = dataVal;
                }
                else
                {
                    MessageBox.Show("Child index invalid, cannot change data value");
                }
            }
            else
            {
                foreach(MyTreeNode<T> child in children)
                {
                    child.ChangeData(depthIndex, childIndex, dataVal, dataIndex, currentDepth + 1);
                }
            }
        }


        #endregion

        #region ToString()

        /// <summary>
        /// Data values are joined with no separator. For example, a node holding 1 and 2 with leaf
        /// children holding 3 and 4 gives "[12]([3]() [4]() )".
        /// </summary>
        public override string ToString()
        {
            string res = "[";

            foreach(T d in data)
            {
                res = res + d.ToString();
            }
            
            res += "]";

            res += "(";

            foreach(MyTreeNode<T> c in children)
            {
                res = res + "" + c.ToString() + " ";
            }

            return res + ")";
        }
        #endregion

        #region Get Node Methods
        /// <summary>
        /// Returns the node reached by following the given child indexes from this node down to a leaf
        /// </summary>
        /// <param name="elemIndexes">child index to follow at each depth</param>
        /// <returns></returns>
        public MyTreeNode<T> GetNode(int[] elemIndexes)
        {
            // This node must have at least one child. Each index selects a child one depth lower.
            // The walk stops at the first leaf and ignores any remaining indexes, and too few
            // indexes throws.
            return children[elemIndexes[0]].GetNode(elemIndexes, 1);
        }

        private MyTreeNode<T> GetNode(int[] elemIndexes, int currentDepth)
        {
            if (children.Count == 0)
            {
                return this;
            }
            else
            {
                return children[elemIndexes[currentDepth]].GetNode(elemIndexes, currentDepth + 1);
            }
        }
        #endregion
        /// <summary>
        /// Leaves are collected depth-first in child order. A node with no children returns only
        /// itself.
        /// </summary>
        public List<MyTreeNode<T>> GetAllLeafNodes()
        {
            List<MyTreeNode<T>> theList = new List<MyTreeNode<T>>();
            GetAllLeafNodes(theList);
            return theList;
        }
        // Needs to be recursive and iterate from root node
        private void GetAllLeafNodes(List<MyTreeNode<T>> theList)
        {
            // We are at lowest level, no more children
            if (children.Count == 0)
            {
                theList.Add(this);
                return;
            }
            // Not at lowest level
            else
            {
                foreach (MyTreeNode<T> node in children)
                {
                    node.GetAllLeafNodes(theList);
                }
            }
        }

        /// <summary>
        /// Returns the list of nodes starting at the root node and ending with that specific node
        /// </summary>
        /// <returns></returns>
        public List<MyTreeNode<T>> GetAllNodesInPath(bool includeRoot)
        {
            List<MyTreeNode<T>> theList = new List<MyTreeNode<T>>();
            GetAllNodesInPath(theList, includeRoot);
            return theList;
        }
        private void GetAllNodesInPath(List<MyTreeNode<T>> theList, bool includeRoot)
        {
            // When called on the root with includeRoot false, this returns an empty list.
            if (this.parent == null && includeRoot)
            {
                // I am root
                theList.Add(this);
            }
            else if(this.parent != null)
            {
                // Recursing before adding keeps the list ordered from the root down to this node.
                this.parent.GetAllNodesInPath(theList, includeRoot);
                theList.Add(this);
            }
        }
        public List<int> GetElementIndexesInPath()
        {
            List<int> theListIndexes = new List<int>();
            GetElementIndexesInPath(theListIndexes);
            return theListIndexes;
        }
        private void GetElementIndexesInPath(List<int> theList)
        {
            // Each entry is the node's position among its parent's children, root side first, and
            // a root gives an empty list. Called from the root, this list leads GetNode back to a
            // leaf.
            if(this.parent != null)
            {
                this.parent.GetElementIndexesInPath(theList);
                theList.Add(this.parent.children.IndexOf(this));
            }
        }
        /// <summary>
        /// Checks whether the data given matches all of the nodes in the path from this node to the root
        /// </summary>
        /// <param name="dataToMatch">The data assessed in parent's nodes</param>
        /// <returns></returns>
        public bool AllNodesInPathMatch(bool includeRoot, T dataToMatch, int dataIndex)
        {
            List<MyTreeNode<T>> theList = new List<MyTreeNode<T>>();
            return AllNodesInPathMatch(theList, includeRoot, dataToMatch, dataIndex);
        }
        private bool AllNodesInPathMatch(List<MyTreeNode<T>> theList, bool includeRoot, T dataToMatch, int dataIndex)
        {         
            if (this.parent == null && includeRoot)
            {
                // I am root, no match means returning false
                return this.Matches(dataToMatch, dataIndex);
            }
            // Root reached without checking it, accepted
            else if (this.parent == null && !includeRoot)
            {
                return true;
            }
            else if (this.parent != null)
            {
                // A node is accepted if it matches, or if none of its siblings match and it is the first child
                return (this.Matches(dataToMatch, dataIndex) || ( parent.children.NumChildrenMatch(dataToMatch, dataIndex) == 0 && this == parent.children[0])) && parent.AllNodesInPathMatch(theList, includeRoot, dataToMatch, dataIndex);
            }
            return false;
        }       
        // Non recursive helper method for checking data in a single node
        public bool Matches(T dataToMatch, int dataIndex)
        {
            // This compares with Equals on the stored value. A dataIndex outside the node's data
            // throws.
            return data[dataIndex].Equals(dataToMatch);
        }
    }

    public interface IObserver
    {
        void UpdateAddCategory(int numElems);
        void UpdateRemoveCategory(List<int> elemIndexes);
        void Sync(int numElems);
    }

    public interface ISubject
    {
        void Attach(IObserver obs);
        void Detach(IObserver obs);

        void NotifyAddCategory(int numElems);
        void NotifyRemoveCategory(List<int> elemIndexes);
    }
}
