using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/**********************************
 * Part of form that is common among the 3 grid input forms,
 * and other commonalities,
 * such as saving grid files
 * * *******************************/

namespace AGRIGRID.Forms
{
    public partial class BaseGridForm : Form
    {
        /// <summary>
        /// Stays null unless designer-created components are added, which is why Dispose checks it
        /// before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs whether or not disposing is true.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseGridForm));
            this.SuspendLayout();
            // 
            // BaseGridForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BaseGridForm";
            this.Text = "BaseGridForm";
            this.ResumeLayout(false);
        }
    }
}
