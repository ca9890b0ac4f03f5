/*
 * A dialog that edits the download folder and download method: the constructor fills the controls
 * from the given values, and the two read-only properties read the controls back after the dialog
 * closes.
 */
using System;
using System.Windows.Forms;

namespace survarium_launcher
{
    public partial class settings_form : Form
    {
        public settings_form(String downloads_folder, downloader_type download_type)
        {
            InitializeComponent();
            folder_text_box.Text = downloads_folder;
            direct_radio_button.Checked = (download_type == downloader_type.direct);
            torrent_radio_button.Checked = (download_type == downloader_type.torrent);
        }

        public String downloads_folder
        {
            get { return folder_text_box.Text; }
        }

        public downloader_type download_type
        {
            // If neither button is checked, the result falls back to torrent.
            get { return direct_radio_button.Checked ? downloader_type.direct : downloader_type.torrent; }
        }

        private void browse_button_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = folder_text_box.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                folder_text_box.Text = dialog.SelectedPath;
            }
        }
    }
}
