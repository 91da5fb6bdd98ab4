/*
 * A menu dialog that opens the library editors. Each Edit handler first checks that the
 * application settings name a current library. It then builds a ListSelectorForm in library edit
 * mode for its category and hides this form while the editor runs modally. When the editor closes,
 * it shows this form again and disposes the editor. Most handlers skip the editor when the new
 * form already reports Abort. Config opens LibraryManagementForm the same way without the library
 * check, Back closes the dialog, and any exception in a handler is reported in a message box
 * instead of propagating.
 */
namespace AGRIGRID.Forms {
using System;
using System.Windows.Forms;


public partial class LibraryForm : Form
{
  public LibraryForm()
  {
    InitializeComponent();
  }

  private void backBtn_Click(object sender, EventArgs e)
  {
    Close();
  }

  private void rdComBtn_Click(object sender, EventArgs e)
  {
    try
    {
	    // Returning here means no editor is constructed at all when no library is selected.
	    if(Properties.Settings.Default.currentLibrary == null)
	    {
		    MessageBox.Show("No library selected.");
		    return;
	    }
	    ListSelectorForm form = new ListSelectorForm(ListSelectorForm.TreeViewMode.rdCommitmentMode, ListSelectorForm.EditMode.libraryMode, false, true);
	    // DialogResult is read before ShowDialog, so Abort here can only have been set while the
	    // ListSelectorForm was being constructed. In that case the editor is never shown and this
	    // form stays visible.
	    if(form.DialogResult != DialogResult.Abort)
	    {
		    // Hide comes before the modal ShowDialog call, which blocks until the editor closes.
		    // Show therefore brings this form back only after editing is finished, so only one
		    // window is on screen at a time.
		    this.Hide();
		    form.ShowDialog();
		    this.Show();
		    form.Dispose();
	    }
    }
    catch(Exception ex)
    {
	    MessageBox.Show("An error occurred while running library editor for RD commitment: "+ex.Message);
    }
  }

  private void blineBtn_Click(object sender, EventArgs e)
  {
    try
    {
	    if(Properties.Settings.Default.currentLibrary == null)
	    {
		    MessageBox.Show("No library selected.");
		    return;
	    }
	    ListSelectorForm form = new ListSelectorForm(ListSelectorForm.TreeViewMode.regulationMode, ListSelectorForm.EditMode.libraryMode, false, true);
	    if(form.DialogResult != DialogResult.Abort)
	    {
		    this.Hide();
		    form.ShowDialog();
		    this.Show();
		    form.Dispose();
	    }
    }
    catch(Exception ex)
    {
	    MessageBox.Show("An error occurred while running library editor for baseline: "+ex.Message);
    }

  }

  // differentiation
  private void diffBtn_Click(object sender, EventArgs e)
  {
    try
    {
	    if(Properties.Settings.Default.currentLibrary == null)
	    {
		    MessageBox.Show("No library selected.");
		    return;
	    }
	    // Unlike the commitment, baseline and sub-mask editors, this one passes false as the last
	    // constructor argument, as do the revenue and cost editors.
	    ListSelectorForm form = new ListSelectorForm(ListSelectorForm.TreeViewMode.diffCategoryMode, ListSelectorForm.EditMode.libraryMode, false, false);
	    if(form.DialogResult != DialogResult.Abort)
	    {
		    this.Hide();
		    form.ShowDialog();
		    this.Show();
		    form.Dispose();
	    }
    }
    catch(Exception ex)
    {
	    MessageBox.Show("An error occurred while running library editor for differentiation: "+ex.Message);
    }
  }

  // sub-mask
  private void subMaskBtn_Click(object sender, EventArgs e)
  {
    try
    {
	    if(Properties.Settings.Default.currentLibrary == null)
	    {
		    MessageBox.Show("No library selected.");
		    return;
	    }
	    // There is no Abort check here, so the sub-mask editor is shown even if its constructor
	    // set DialogResult to Abort.
	    ListSelectorForm form = new ListSelectorForm(ListSelectorForm.TreeViewMode.subMaskMode, ListSelectorForm.EditMode.libraryMode, false, true);
	    this.Hide();
	    form.ShowDialog();
	    this.Show();
	    form.Dispose();
    }
    catch(Exception ex)
    {
	    MessageBox.Show("An error occurred while running library editor for sub-mask: "+ex.Message);
    }
  }

  private void ppRevBtn_Click(object sender, EventArgs e)
  {
    try
    {
	    if(Properties.Settings.Default.currentLibrary == null)
	    {
		    MessageBox.Show("No library selected.");
		    return;
	    }
	    ListSelectorForm form = new ListSelectorForm(ListSelectorForm.TreeViewMode.ppRevenueMode, ListSelectorForm.EditMode.libraryMode, false, false);
	    if(form.DialogResult != DialogResult.Abort)
	    {
		    this.Hide();
		    form.ShowDialog();
		    this.Show();
		    form.Dispose();
	    }
    }
    catch(Exception ex)
    {
	    MessageBox.Show("An error occurred while running library editor for practices revenues: "+ex.Message);
    }
  }

  private void ppCostActBtn_Click(object sender, EventArgs e)
  {
    try
    {
	    if(Properties.Settings.Default.currentLibrary == null)
	    {
		    MessageBox.Show("No library selected.");
		    return;
	    }
	    ListSelectorForm form = new ListSelectorForm(ListSelectorForm.TreeViewMode.ppCostMode, ListSelectorForm.EditMode.libraryMode, false, false);
	    if(form.DialogResult != DialogResult.Abort)
	    {
		    this.Hide();
		    form.ShowDialog();
		    this.Show();
		    form.Dispose();
	    }
    }
    catch(Exception ex)
    {
	    MessageBox.Show("An error occurred while running library editor for practices costs/practices: "+ex.Message);
    }
  }

  private void configBtn_Click(object sender, EventArgs e)
  {
    try
    {
	    // No current-library check is made, so the management form opens even when no library is
	    // selected.
	    LibraryManagementForm form = new LibraryManagementForm();
	    this.Hide();
	    form.ShowDialog();
	    this.Show();
	    form.Dispose();
    }
    catch(Exception ex)
    {
	    MessageBox.Show("An error occurred while running library management editor: "+ex.Message);
    }
  }
}
}
