/*
 * Lets the user pick a folder and writes a grid's rows there as a CSV file, with one method for an
 * ASGridControl and one for a DevExpress GridView; nothing is written when the dialog is
 * cancelled.
 */
using DevExpress.XtraGrid.Views.Grid;
using Welrotec.PatchPublisher.Controls.Core;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Services
{
    public class ExportGridService
    {
        public static void ExportGridData(ASGridControl gridControl, string fileName)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // The name is appended with no separator, so fileName must start with one: folder
                // C:\Out and "\list.csv" give C:\Out\list.csv.
                var filePath = $"{folderBrowserDialog.SelectedPath}{fileName}";
                gridControl.ExportToCsv(filePath);
            }
        }


        public static void ExportGridViewData(GridView gridView, string fileName)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                var filePath = $"{folderBrowserDialog.SelectedPath}{fileName}";
                gridView.ExportToCsv(filePath);
            }
        }
    }
}
