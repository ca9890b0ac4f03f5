using System;
using System.Drawing;
using System.Windows.Forms;

namespace survarium_launcher
{
    partial class settings_form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.folder_label = new System.Windows.Forms.Label();
            this.folder_text_box = new System.Windows.Forms.TextBox();
            this.browse_button = new System.Windows.Forms.Button();
            this.direct_radio_button = new System.Windows.Forms.RadioButton();
            this.torrent_radio_button = new System.Windows.Forms.RadioButton();
            this.ok_button = new System.Windows.Forms.Button();
            this.cancel_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // folder_label
            // 
            this.folder_label.AutoSize = true;
            this.folder_label.Location = new System.Drawing.Point(12, 15);
            this.folder_label.Name = "folder_label";
            this.folder_label.Text = "Download folder:";
            // 
            // folder_text_box
            // 
            this.folder_text_box.Location = new System.Drawing.Point(12, 35);
            this.folder_text_box.Name = "folder_text_box";
            this.folder_text_box.Size = new System.Drawing.Size(300, 20);
            this.folder_text_box.TabIndex = 0;
            // 
            // browse_button
            // 
            this.browse_button.Location = new System.Drawing.Point(318, 33);
            this.browse_button.Name = "browse_button";
            this.browse_button.Size = new System.Drawing.Size(75, 23);
            this.browse_button.TabIndex = 1;
            this.browse_button.Text = "Browse...";
            this.browse_button.Click += new System.EventHandler(this.browse_button_Click);
            // 
            // direct_radio_button
            // 
            this.direct_radio_button.AutoSize = true;
            this.direct_radio_button.Location = new System.Drawing.Point(12, 68);
            this.direct_radio_button.Name = "direct_radio_button";
            this.direct_radio_button.TabIndex = 2;
            this.direct_radio_button.Text = "Direct link";
            // 
            // torrent_radio_button
            // 
            this.torrent_radio_button.AutoSize = true;
            this.torrent_radio_button.Location = new System.Drawing.Point(130, 68);
            this.torrent_radio_button.Name = "torrent_radio_button";
            this.torrent_radio_button.TabIndex = 3;
            this.torrent_radio_button.Text = "Torrent";
            // 
            // ok_button
            // 
            this.ok_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_button.Location = new System.Drawing.Point(237, 100);
            this.ok_button.Name = "ok_button";
            this.ok_button.Size = new System.Drawing.Size(75, 23);
            this.ok_button.TabIndex = 4;
            this.ok_button.Text = "OK";
            // 
            // cancel_button
            // 
            this.cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_button.Location = new System.Drawing.Point(318, 100);
            this.cancel_button.Name = "cancel_button";
            this.cancel_button.Size = new System.Drawing.Size(75, 23);
            this.cancel_button.TabIndex = 5;
            this.cancel_button.Text = "Cancel";
            // 
            // settings_form
            // 
            this.AcceptButton = this.ok_button;
            this.CancelButton = this.cancel_button;
            this.ClientSize = new System.Drawing.Size(405, 135);
            this.Controls.Add(this.folder_label);
            this.Controls.Add(this.folder_text_box);
            this.Controls.Add(this.browse_button);
            this.Controls.Add(this.direct_radio_button);
            this.Controls.Add(this.torrent_radio_button);
            this.Controls.Add(this.ok_button);
            this.Controls.Add(this.cancel_button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "settings_form";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label folder_label;
        private System.Windows.Forms.TextBox folder_text_box;
        private System.Windows.Forms.Button browse_button;
        private System.Windows.Forms.RadioButton direct_radio_button;
        private System.Windows.Forms.RadioButton torrent_radio_button;
        private System.Windows.Forms.Button ok_button;
        private System.Windows.Forms.Button cancel_button;
    }
}
