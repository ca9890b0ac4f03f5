using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace survarium_launcher
{
    partial class launcher_form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(launcher_form));
            this.footer_panel = new System.Windows.Forms.Panel();
            this.play_button = new System.Windows.Forms.PictureBox();
            this.download_progress = new System.Windows.Forms.PictureBox();
            this.status_label = new System.Windows.Forms.Label();
            this.caption_header = new System.Windows.Forms.Panel();
            this.close_button = new System.Windows.Forms.PictureBox();
            this.web_browser = new System.Windows.Forms.WebBrowser();
            this.play_button_image_list = new System.Windows.Forms.ImageList(this.components);
            this.caption_buttons_image_list = new System.Windows.Forms.ImageList(this.components);
            this.download_progress_substrate = new System.Windows.Forms.PictureBox();
            this.minimize_button = new System.Windows.Forms.PictureBox();
            this.settings_button = new System.Windows.Forms.PictureBox();
            this.footer_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.play_button)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.download_progress)).BeginInit();
            this.caption_header.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.close_button)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.download_progress_substrate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minimize_button)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settings_button)).BeginInit();
            this.SuspendLayout();
            // 
            // footer_panel
            // 
            this.footer_panel.BackColor = System.Drawing.SystemColors.Control;
            this.footer_panel.Controls.Add(this.play_button);
            this.footer_panel.Controls.Add(this.download_progress);
            this.footer_panel.Controls.Add(this.status_label);
            this.footer_panel.Controls.Add(this.download_progress_substrate);
            this.footer_panel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("footer_panel.BackgroundImage")));
            this.footer_panel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.footer_panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footer_panel.Location = new System.Drawing.Point(0, 462);
            this.footer_panel.Name = "footer_panel";
            this.footer_panel.Size = new System.Drawing.Size(899, 64);
            this.footer_panel.TabIndex = 1;
            this.footer_panel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.move_window_MouseDown);
            // 
            // play_button
            // 
            this.play_button.BackColor = System.Drawing.Color.Transparent;
            this.play_button.Location = new System.Drawing.Point(772, -6);
            this.play_button.Name = "play_button";
            this.play_button.Size = new System.Drawing.Size(122, 61);
            this.play_button.TabIndex = 6;
            this.play_button.TabStop = false;
            this.play_button.Click += new System.EventHandler(this.play_button_click);
            // 
            // download_progress
            // 
            this.download_progress.BackColor = System.Drawing.Color.Transparent;
            this.download_progress.BackgroundImage = global::survarium_launcher.Properties.Resources.s_17;
            this.download_progress.Location = new System.Drawing.Point(13, 3);
            this.download_progress.Name = "download_progress";
            this.download_progress.Size = new System.Drawing.Size(0, 47);
            this.download_progress.TabIndex = 3;
            this.download_progress.TabStop = false;
            this.download_progress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.move_window_MouseDown);
            this.download_progress.Paint += new System.Windows.Forms.PaintEventHandler(this.download_progress_Paint);
            // 
            // status_label
            // 
            this.status_label.BackColor = System.Drawing.Color.Transparent;
            this.status_label.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.status_label.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.status_label.Location = new System.Drawing.Point(16, 7);
            this.status_label.Margin = new System.Windows.Forms.Padding(0);
            this.status_label.Name = "status_label";
            this.status_label.Size = new System.Drawing.Size(749, 39);
            this.status_label.TabIndex = 2;
            this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.status_label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.move_window_MouseDown);
            this.status_label.Visible = false;
            // 
            // caption_header
            // 
            this.caption_header.BackgroundImage = global::survarium_launcher.Properties.Resources.s_06;
            this.caption_header.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.caption_header.Controls.Add(this.settings_button);
            this.caption_header.Controls.Add(this.minimize_button);
            this.caption_header.Controls.Add(this.close_button);
            this.caption_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.caption_header.Location = new System.Drawing.Point(0, 0);
            this.caption_header.Name = "caption_header";
            this.caption_header.Size = new System.Drawing.Size(899, 17);
            this.caption_header.TabIndex = 10;
            this.caption_header.MouseDown += new System.Windows.Forms.MouseEventHandler(this.move_window_MouseDown);
            // 
            // close_button
            // 
            this.close_button.Location = new System.Drawing.Point(877, 0);
            this.close_button.Name = "close_button";
            this.close_button.Size = new System.Drawing.Size(19, 19);
            this.close_button.TabIndex = 13;
            this.close_button.TabStop = false;
            this.close_button.Click += new System.EventHandler(this.close_button_Click);
            this.close_button.MouseEnter += new System.EventHandler(this.close_button_MouseEnter);
            this.close_button.MouseLeave += new System.EventHandler(this.close_button_MouseLeave);
            this.close_button.BackColor = System.Drawing.Color.Transparent;
            // 
            // web_browser
            // 
            this.web_browser.AllowWebBrowserDrop = false;
            this.web_browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.web_browser.IsWebBrowserContextMenuEnabled = false;
            this.web_browser.Location = new System.Drawing.Point(0, 17);
            this.web_browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.web_browser.Name = "web_browser";
            this.web_browser.ScrollBarsEnabled = false;
            this.web_browser.Size = new System.Drawing.Size(899, 445);
            this.web_browser.TabIndex = 11;
            this.web_browser.Url = new System.Uri("http://updates.example/launcher", System.UriKind.Absolute);
            this.web_browser.NewWindow += new System.ComponentModel.CancelEventHandler(this.web_browser_NewWindow);
            // 
            // play_button_image_list
            // 
            this.play_button_image_list.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("play_button_image_list.ImageStream")));
            this.play_button_image_list.TransparentColor = System.Drawing.Color.Transparent;
            this.play_button_image_list.Images.SetKeyName(0, "big_1.png");
            this.play_button_image_list.Images.SetKeyName(1, "big_2.png");
            // 
            // caption_buttons_image_list
            // 
            this.caption_buttons_image_list.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("caption_buttons_image_list.ImageStream")));
            this.caption_buttons_image_list.TransparentColor = System.Drawing.Color.Transparent;
            this.caption_buttons_image_list.Images.SetKeyName(0, "cl_1.png");
            this.caption_buttons_image_list.Images.SetKeyName(1, "cl_2.png");
            this.caption_buttons_image_list.Images.SetKeyName(2, "sv_1.png");
            this.caption_buttons_image_list.Images.SetKeyName(3, "sv_2.png");
            this.caption_buttons_image_list.Images.SetKeyName(4, "set_1.png");
            this.caption_buttons_image_list.Images.SetKeyName(5, "set_2.png");
            // 
            // download_progress_substrate
            // 
            this.download_progress_substrate.BackColor = System.Drawing.Color.Transparent;
            this.download_progress_substrate.Location = new System.Drawing.Point(13, 3);
            this.download_progress_substrate.Name = "download_progress_substrate";
            this.download_progress_substrate.Size = new System.Drawing.Size(754, 47);
            this.download_progress_substrate.TabIndex = 4;
            this.download_progress_substrate.TabStop = false;
            this.download_progress_substrate.Paint += new System.Windows.Forms.PaintEventHandler(this.download_progress_substrate_Paint);
            // 
            // minimize_button
            // 
            this.minimize_button.Location = new System.Drawing.Point(858, 0);
            this.minimize_button.Name = "minimize_button";
            this.minimize_button.Size = new System.Drawing.Size(19, 19);
            this.minimize_button.TabIndex = 14;
            this.minimize_button.TabStop = false;
            this.minimize_button.Click += new System.EventHandler(this.minimize_button_Click);
            this.minimize_button.MouseEnter += new System.EventHandler(this.minimize_button_MouseEnter);
            this.minimize_button.MouseLeave += new System.EventHandler(this.minimize_button_MouseLeave);
            this.minimize_button.BackColor = System.Drawing.Color.Transparent;
            // 
            // settings_button
            // 
            this.settings_button.Location = new System.Drawing.Point(839, 0);
            this.settings_button.Name = "settings_button";
            this.settings_button.Size = new System.Drawing.Size(19, 19);
            this.settings_button.TabIndex = 15;
            this.settings_button.TabStop = false;
            this.settings_button.Click += new System.EventHandler(this.settings_button_Click);
            this.settings_button.MouseEnter += new System.EventHandler(this.settings_button_MouseEnter);
            this.settings_button.MouseLeave += new System.EventHandler(this.settings_button_MouseLeave);
            this.settings_button.BackColor = System.Drawing.Color.Transparent;
            // 
            // launcher_form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(899, 526);
            this.ControlBox = false;
            this.Controls.Add(this.web_browser);
            this.Controls.Add(this.caption_header);
            this.Controls.Add(this.footer_panel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "launcher_form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Survarium Launcher";
            this.Load += new System.EventHandler(this.launcher_form_Load);
            this.footer_panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.play_button)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.download_progress)).EndInit();
            this.caption_header.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.close_button)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.download_progress_substrate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minimize_button)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settings_button)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel footer_panel;
        private System.Windows.Forms.Panel caption_header;
        private System.Windows.Forms.WebBrowser web_browser;
        public System.Windows.Forms.ImageList play_button_image_list;
        private System.Windows.Forms.Label status_label;
        private System.Windows.Forms.PictureBox download_progress;
        private System.Windows.Forms.ImageList caption_buttons_image_list;
        private System.Windows.Forms.PictureBox download_progress_substrate;
        private System.Windows.Forms.PictureBox play_button;
        private System.Windows.Forms.PictureBox minimize_button;
        private System.Windows.Forms.PictureBox settings_button;
        private System.Windows.Forms.PictureBox close_button;

        private uint m_play_button_image_index;
    }
}
