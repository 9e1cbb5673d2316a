/*
 * Stand-in for Ookii.Dialogs.Wpf's VistaFolderBrowserDialog (the package is not served here):
 * the folder picker hands the work on to WinForms' FolderBrowserDialog.
 */
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; } = string.Empty;

        public bool UseDescriptionForTitle { get; set; }

        public string SelectedPath { get; set; } = string.Empty;

        /// <summary>
        /// Shows the picker; true when the user chose a folder, which SelectedPath then holds.
        /// </summary>
        public bool? ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = Description;
                dialog.SelectedPath = SelectedPath;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
