using Welrotec.PatchPublisher.Core.Model.Patch;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    /// <summary>
    /// This class is used to Display the package language selection window.
    /// </summary>
    public partial class VPMPackageLanguageForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// This variable is used to store selected package languages
        /// </summary>
        public PackageLanguages selectedPackageLanguages = new PackageLanguages();

        public VPMPackageLanguageForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This function is used to set data source of language grid
        /// </summary>
        public void LoadVPMPackageLanguageForm(List<AvailableLanguages> allLanguages)
        {
            // A null list leaves whatever data source the grid already had.
            if (allLanguages == null)
            {
                return;
            }
            // Checkbox selection is bound to each item's IsSelected field, so items that already
            // have it set show as ticked when the grid loads.
            gridControlLanguage.DataSource = allLanguages;
        }

        /// <summary>
        /// This is event on Cancel button click
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This is event on Ok button click
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            //Set Dialog result to Ok
            DialogResult = DialogResult.OK;
            //Initialize selectedPackageLanguages.Rows if it is null
            if (this.selectedPackageLanguages.Rows == null)
            {
                // Rows is not cleared here, so ticked languages are appended to anything the list
                // already holds.
                this.selectedPackageLanguages.Rows = new List<AvailableLanguages>();
            }
            //Traverse through each selected row in this.gridViewLanguage
            foreach (int i in gridViewLanguage.GetSelectedRows())
            {
                //Get data soruce row of each selected information
                AvailableLanguages root = this.gridViewLanguage.GetRow(i) as AvailableLanguages;
                // GetRow can return null or another type for handles that are not data rows, so
                // those are skipped.
                if (root != null)
                {
                    //Add each seleted row to selectedPackageLanguages.Rows
                    this.selectedPackageLanguages.Rows.Add(root);
                }
            }
            Close();
        }
    }
}
