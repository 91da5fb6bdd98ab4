namespace AGRIGRID {
using System;
using System.Collections.Generic;
using System.Windows.Forms;


/// <summary>
/// Holds one selection per differentiation category for each DiffSelectMode, plus a tree with one
/// layer per category. Both must change together so that a category index means the same thing
/// everywhere.
/// </summary>
[Serializable] // allow for serialization
public class DiffCollection : ISubject
{
  /** 
   * A list of Select Lists, one for each Mode.
   */
  private List<List<DiffSelection>> diffSelectList = new List<List<DiffSelection>>();

  /** 
   * An n-dimensional tree (See MyTreeNode) where each level of the tree represents
   * the categories of the differentiation. It is primarily used here to give GridTableForm
   * a quick and organized way to look up different combinations of categories. 
   */
  private MyTreeNode<bool> diffComboTree = new MyTreeNode<bool>(false, 2, null);

  /** 
   * A list containing the classes that depend on the differentiation.
   */
  private List<object> observers = new List<object>();


  public enum DiffSelectMode {Calc, RDLimit}

  /**
   * Get the differentiation combination tree. See MyTreeNode.
   */
  public MyTreeNode<bool> DiffComboTree {
    get { return diffComboTree; }
  }

  /**
  * Default Constructor.
  */
  public DiffCollection()
  {
    try
    {
	    // add difference selection lists for each difference mode
	    foreach (string modeName in Enum.GetNames(typeof(DiffSelectMode)))
	    {
		    // One list per mode, in enum declaration order, so the enum value can serve as the
		    // list position.
		    diffSelectList.Add(new List<DiffSelection>());
	    }
    }
    catch (Exception ex)
    {
	    MessageBox.Show("An error occured while creating differentiation collection: " + ex.Message);
    }
  }

  /**
  * An internal function to get the list index for a given select mode.
  */
  private int GetIndex(DiffSelectMode mode) {
    // Relies on DiffSelectMode values being 0 and 1, the order the constructor builds the lists
    // in. Giving a member an explicit value would break this lookup.
    return (int)mode;
  }

  /**
   * Get the total number of elements in the category.
   */
  public int GetNumberOfElements(DiffSelectMode mode, int catIndex) {
    return diffSelectList[GetIndex(mode)][catIndex].ElemIndexes.Count;
  }

  /**
   * Get the total number of selected elements in the category.
   */
  public int GetNumberOfSelectedElements(DiffSelectMode mode, int catIndex) {
    int totalSelected = 0;
    DiffSelection selection = diffSelectList[GetIndex(mode)][catIndex];

    for (int i = 0; i < selection.ElemIndexes.Count; i++) {
      if (GetSelection(mode, catIndex, i)) {
        totalSelected++;
      }
    }

    return totalSelected;
  }

  /**
   * Get whether or not an element is selected.
   */
  public bool GetSelection(DiffSelectMode mode, int catIndex, int elemIndex) {
    return diffSelectList[GetIndex(mode)][catIndex].ElemIndexes[elemIndex];
  }

  /**
   * Set an element's selected state at a particular index to a given value.
   */
  public void SetSelection(DiffSelectMode mode, int catIndex, int elemIndex, bool val) {
    diffSelectList[GetIndex(mode)][catIndex].ElemIndexes[elemIndex] = val;
  }

  /**
   * Get the total number of combinations available with the current differentiation scheme.
   */
  public int GetNumberOfCombos(DiffSelectMode mode) {
    // A category with no selected element counts as 1 rather than 0. Example: selected counts 2, 0
    // and 3 give 2 * 1 * 3 = 6 combinations.
    int totalCombos = 1; // 0 (if there are no categories) + 1 = 1
    foreach (DiffSelection category in diffSelectList[GetIndex(mode)])
    {
      int numSelected = 0;
      foreach (bool isSelected in category.ElemIndexes)
      {
        if (isSelected) {
          numSelected++;
        }
      }

      // this is to not multiply through by 0
      if (numSelected > 0) {
        totalCombos *= numSelected;
      }
    }
    return totalCombos;
  }

  /**
   * Add a differentiation category to the list.
   */
  public void AddCategory(int numElems)
  {
    foreach (DiffSelectMode mode in Enum.GetValues(typeof(DiffSelectMode)))
    {
      // Every mode gets the new category so that category indexes stay aligned across modes.
      diffSelectList[GetIndex(mode)].Add(new DiffSelection(numElems));
    }

    diffComboTree.AddLayer(numElems, false);

    // notify observers
    NotifyAddCategory(numElems);
  }

  /**
   * Remove a differentiation category from the list.
   */
  public void RemoveCategory(int index)
  {
    // remove this category from the diffSelect list
    foreach (DiffSelectMode mode in Enum.GetValues(typeof(DiffSelectMode)))
    {
      diffSelectList[GetIndex(mode)].RemoveAt(index);
    }

    // get old
    List<MyTreeNode<bool>> oldLeaves = diffComboTree.GetAllLeafNodes();

    // Leaves must be read before the layer goes. They are matched by ID afterwards rather than by
    // position, because positions shift once the layer is removed.
    diffComboTree.RemoveLayer(index);

    // get new
    List<MyTreeNode<bool>> newLeaves = diffComboTree.GetAllLeafNodes();

    List<int> oldOutIndexes = new List<int>();

    // gather old indexes
    for (int i = 0; i < oldLeaves.Count; i++) {
      MyTreeNode<bool> oldNode = oldLeaves[i];
      bool containedInNew = false;
      foreach (MyTreeNode<bool> newNode in newLeaves) {
        if (oldNode.ID == newNode.ID) {
          containedInNew = true;
        }
      }

      if (!containedInNew) {
        // i only grows, so indexes are collected in ascending order, which NotifyRemoveCategory
        // then reverses.
        oldOutIndexes.Add(i);
      }
    }

    // notify observers
    NotifyRemoveCategory(oldOutIndexes);
  }

  /**
   * Select an element in the list.
   */
  public void SelectElement(DiffSelectMode mode, int catIndex, int elemIndex) {
    if (catIndex != -1)
    {
	    diffSelectList[GetIndex(mode)][catIndex].SelectElement(elemIndex);
	    // The selection list and the tree are updated together. Only -1 is turned away with a
	    // message.
	    diffComboTree.ChangeData(catIndex, elemIndex, true, GetIndex(mode));
    }
    else
    {
	    MessageBox.Show("Invalid category selection, catIndex=" + catIndex);
    }

  }

  /**
   * Deselect an element in the list.
   */
  public void DeselectElement(DiffSelectMode mode, int catIndex, int elemIndex) {
    if (catIndex != -1)
    {
	    diffSelectList[GetIndex(mode)][catIndex].DeselectElement(elemIndex);
	    diffComboTree.ChangeData(catIndex, elemIndex, false, GetIndex(mode));
    }
    else
    {
	    MessageBox.Show("Invalid category selection, catIndex=" + catIndex);
    }

  }

  /**
   * Add an observer.
   */
  public void Attach(IObserver obs) {
    observers.Add(obs);
    // Sync gives a newly attached observer the current leaf count so it starts in step with the
    // tree.
    obs.Sync(diffComboTree.GetAllLeafNodes().Count);
  }
  
  /**
   * Remove an observer.
   */
  public void Detach(IObserver obs) {
    // List.Remove drops only the first match, so an observer attached twice stays attached once.
    observers.Remove(obs);
  }

  /**
   * Notify added category to all observers.
   */
  public void NotifyAddCategory(int numElems) {
    // For 0 or 1 elements, observers are not told, although the lists and the tree already hold
    // the category.
    if (numElems <= 1) {
      MessageBox.Show("Warning, one or less elements detected in differentiation category - this will have no effect on the calculation.");
      return;
    }
    foreach (IObserver obs in GetUniqueObservers()) {
      obs.UpdateAddCategory(numElems);
    }
  }

  /**
  * Notify removed category to all observers.
  * 
  * The list of out indexes is given from smallest index to largest
  * index and is reversed before it is passed on.
  */
  public void NotifyRemoveCategory(List<int> elemIndexes) {
    if (elemIndexes.Count == 0)
    {
      MessageBox.Show("Warning, the removed differentiation category had no elements.");
      return;
    }

    // reverse to descending order
    elemIndexes.Reverse();

    foreach (IObserver obs in GetUniqueObservers()) {
      obs.UpdateRemoveCategory(elemIndexes);
    }
  }

  /**
   * Some observers may be "double" attached (particularly GridTableForm).
   * 
   * Calling this instead of iterating through all observers helps us to make
   * sure that we don't update things more than once.
   */
  private List<IObserver> GetUniqueObservers() {
    // Contains compares with Equals; first-attach order is kept.
    List<IObserver> uniqueObservers = new List<IObserver>();

    foreach (IObserver observer in observers) {
      if (!uniqueObservers.Contains(observer)) {
        uniqueObservers.Add(observer);
      }
    }
    return uniqueObservers;
  }

  /**
   * Get the flattened index for the leaf nodes {useful for conversion between indexes and tree indices}.
   */
  public int GetLeafNodeIndex(int[] elemIndexes) {
    List<MyTreeNode<bool>> leafList = diffComboTree.GetAllLeafNodes();
    MyTreeNode<bool> node = diffComboTree.GetNode(elemIndexes);
    // IndexOf gives -1 when the node is not among the leaves.
    return leafList.IndexOf(node);
  }
}
}
