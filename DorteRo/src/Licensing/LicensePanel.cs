/*
 * Shows a license summary whose header, message text and purchase links depend on the license
 * level passed to the constructor. InitializeComponent lays out the image panel, two labels and
 * three links with the lowest-level text. The constructor then fills in or replaces that text for
 * the given level and chooses which links stay visible. The Free and Expiring levels also write
 * the NagMonth and NagWeek settings, so what gets stored depends on which levels were shown
 * earlier.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DorteRo.Licensing
{
    public class LicensePanel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_licversion;
        private System.Windows.Forms.Label lbl_license;
        private System.Windows.Forms.LinkLabel ll_buy;
        private System.Windows.Forms.Label lbl_or;
        private System.Windows.Forms.LinkLabel ll_upgrade;

        public enum LicenseType
        {
            Free,
            Expanded,
            Unlimited,
            Expiring
        }

        public LicensePanel(LicenseType licenselevel)
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            // Resizing panel1 to its background image's size, after InitializeComponent has set
            // that image, replaces the 200 by 100 designer size so the whole image shows.
            panel1.Width = panel1.BackgroundImage.Width;
            panel1.Height = panel1.BackgroundImage.Height;
            // The "0,0" format inserts the current culture's group separator, so under an English
            // culture limit1 becomes "1,000" and limit2 becomes "10,000".
            string limit1 = string.Format("{0:0,0}", 1000);
            string limit2 = string.Format("{0:0,0}", 10000);

            if (licenselevel == LicenseType.Free)
            {
                // Clearing both flags here means a later Expiring display starts again at its
                // first branch.
                DorteRo.Properties.Settings.Default.NagMonth = false;
                DorteRo.Properties.Settings.Default.NagWeek = false;
                DorteRo.Properties.Settings.Default.Save();
                // Only this branch keeps the designer text, and it fills both placeholders in it.
                lbl_license.Text = lbl_license.Text.Replace("<limit1>", limit1);
                lbl_license.Text = lbl_license.Text.Replace("<limit2>", limit2);
                ll_buy.Visible = true;
                lbl_or.Visible = true;
                ll_upgrade.Visible = true;
            }
            else if (licenselevel == LicenseType.Expanded)
            {
                lbl_license.Text = "This program offers full functionality for up to <limit2> records. Purchase the unlimited license to remove this limitation.";
                lbl_license.Text = lbl_license.Text.Replace("<limit2>", limit2);
                ll_buy.Visible = true;
                lbl_or.Visible = false;
                ll_upgrade.Visible = false;
            }
            else if (licenselevel == LicenseType.Expiring)
            {
                lbl_licversion.Text = "Your license will expire in " + match_interop.MatchInterop.GetDaysValid() + " days";
                lbl_license.Text = "After your license has expired, CYRADOR Match will revert to the limited license, which allows matching up to <limit1> records. Contact CYRADOR if you wish to renew or upgrade your license.";
                lbl_license.Text = lbl_license.Text.Replace("<limit1>", limit1);
                ll_buy.Visible = true;
                lbl_or.Visible = false;
                ll_upgrade.Visible = false;
                // The first Expiring display sets NagMonth; any later one, while NagMonth is still
                // true, sets NagWeek instead. Each change is saved straight away.
                if (!DorteRo.Properties.Settings.Default.NagMonth)
                {
                    DorteRo.Properties.Settings.Default.NagMonth = true;
                    DorteRo.Properties.Settings.Default.Save();
                }
                else
                {
                    DorteRo.Properties.Settings.Default.NagWeek = true;
                    DorteRo.Properties.Settings.Default.Save();
                }
            }
            else if (licenselevel == LicenseType.Unlimited)
            {
                lbl_licversion.Text = "Welcome back!";
                // The valid-until date is today plus GetDaysValid's day count, so 30 gives the
                // date 30 days from now, in the current culture's short date format.
                lbl_license.Text = "Licensed to " + match_interop.MatchInterop.GetName() + ".\n" +
                            "Valid until " + DateTime.Now.AddDays(match_interop.MatchInterop.GetDaysValid()).ToShortDateString() + ".\n" +
                            "Unlimited license.";

                ll_buy.Visible = false;
                lbl_or.Visible = false;
                ll_upgrade.Visible = false;
            }
        }

        private void ll_upgrade_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.matchvendor.example/match-upgrade");
        }

        private void ll_buy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.matchvendor.example/match-buy");
        }

        private void ll_contact_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// lbl_license starts with the &lt;limit1&gt; and &lt;limit2&gt; placeholders that the Free
        /// branch fills in, and all three link controls start out visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_licversion = new System.Windows.Forms.Label();
            this.lbl_license = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ll_buy = new System.Windows.Forms.LinkLabel();
            this.lbl_or = new System.Windows.Forms.Label();
            this.ll_upgrade = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lbl_licversion
            // 
            this.lbl_licversion.AutoSize = true;
            this.lbl_licversion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_licversion.Location = new System.Drawing.Point(11, 131);
            this.lbl_licversion.Name = "lbl_licversion";
            this.lbl_licversion.Size = new System.Drawing.Size(105, 15);
            this.lbl_licversion.TabIndex = 3;
            this.lbl_licversion.Text = "Limited license";
            // 
            // lbl_license
            // 
            this.lbl_license.Location = new System.Drawing.Point(11, 158);
            this.lbl_license.Name = "lbl_license";
            this.lbl_license.Size = new System.Drawing.Size(340, 40);
            this.lbl_license.TabIndex = 4;
            this.lbl_license.Text = "This version of CYRADOR Match offers full functionality limited to <limit1> record" +
    "s. You can raise this limit to <limit2> records for free or purchase the unlimit" +
    "ed license.";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::DorteRo.Properties.Resources.aboutcyradormatch;
            this.panel1.Location = new System.Drawing.Point(14, 14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 100);
            this.panel1.TabIndex = 0;
            // 
            // ll_buy
            // 
            this.ll_buy.ActiveLinkColor = System.Drawing.Color.Blue;
            this.ll_buy.AutoSize = true;
            this.ll_buy.Location = new System.Drawing.Point(301, 198);
            this.ll_buy.Name = "ll_buy";
            this.ll_buy.Size = new System.Drawing.Size(48, 13);
            this.ll_buy.TabIndex = 9;
            this.ll_buy.TabStop = true;
            this.ll_buy.Text = "Buy now";
            this.ll_buy.VisitedLinkColor = System.Drawing.Color.Blue;
            this.ll_buy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_buy_LinkClicked);
            // 
            // lbl_or
            // 
            this.lbl_or.AutoSize = true;
            this.lbl_or.Location = new System.Drawing.Point(289, 198);
            this.lbl_or.Name = "lbl_or";
            this.lbl_or.Size = new System.Drawing.Size(16, 13);
            this.lbl_or.TabIndex = 6;
            this.lbl_or.Text = "or";
            // 
            // ll_upgrade
            // 
            this.ll_upgrade.ActiveLinkColor = System.Drawing.Color.Blue;
            this.ll_upgrade.AutoSize = true;
            this.ll_upgrade.Location = new System.Drawing.Point(243, 198);
            this.ll_upgrade.Name = "ll_upgrade";
            this.ll_upgrade.Size = new System.Drawing.Size(48, 13);
            this.ll_upgrade.TabIndex = 8;
            this.ll_upgrade.TabStop = true;
            this.ll_upgrade.Text = "Upgrade";
            this.ll_upgrade.VisitedLinkColor = System.Drawing.Color.Blue;
            this.ll_upgrade.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_upgrade_LinkClicked);
            // 
            // LicensePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.ll_upgrade);
            this.Controls.Add(this.ll_buy);
            this.Controls.Add(this.lbl_or);
            this.Controls.Add(this.lbl_license);
            this.Controls.Add(this.lbl_licversion);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "LicensePanel";
            this.Size = new System.Drawing.Size(362, 218);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
