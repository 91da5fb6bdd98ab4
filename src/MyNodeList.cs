using System;
using System.Collections.ObjectModel;

namespace AGRIGRID
{
	/// <summary>
	/// Represents a collection of nodes forming a collapsable network
	/// </summary>
    [Serializable()]
	public class MyNodeList<T> : Collection<MyTreeNode<T>>
	{
		public MyNodeList() : base() {}

		/// <summary>
		/// Fills the list with initialSize null entries so that positions can later be assigned by
		/// index.
		/// </summary>
		public MyNodeList(int initialSize)
		{
			// Add the specified number of null items
            for (int i = 0; i < initialSize; i++)
                Items.Add(null);
		}

        // Returns a count (integer) of the number of child nodes which match a specified
        // type and data index
        public int NumChildrenMatch(T valToMatch, int dataIndex)
        {
            // Every entry must be non-null here, because Matches is called on each node.
            int nodesMatching = 0;
            foreach (MyTreeNode<T> node in this)
            {
                if (node.Matches(valToMatch, dataIndex))
                {
                    nodesMatching++;
                }
            }
            return nodesMatching;
        }
    }
}
