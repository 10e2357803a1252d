namespace HR.API.Installer.Forms.UserControlForms
{
    partial class UfUpdate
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UfUpdate));
            gpMsg = new DevExpress.XtraEditors.GroupControl();
            pnlMessg = new DevExpress.XtraEditors.PanelControl();
            pnlOne = new DevExpress.XtraEditors.PanelControl();
            btnFileUpdate = new DevExpress.XtraEditors.SimpleButton();
            btnCheckForUpdate = new DevExpress.XtraEditors.SimpleButton();
            rtbResults = new RichTextBox();
            ((System.ComponentModel.ISupportInitialize)gpMsg).BeginInit();
            gpMsg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlMessg).BeginInit();
            pnlMessg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlOne).BeginInit();
            pnlOne.SuspendLayout();
            SuspendLayout();
            // 
            // gpMsg
            // 
            gpMsg.Controls.Add(pnlMessg);
            gpMsg.Dock = DockStyle.Fill;
            gpMsg.Location = new Point(0, 66);
            gpMsg.Margin = new Padding(3, 2, 3, 2);
            gpMsg.Name = "gpMsg";
            gpMsg.Size = new Size(604, 319);
            gpMsg.TabIndex = 5;
            gpMsg.Text = "Αποτελέσματα";
            // 
            // pnlMessg
            // 
            pnlMessg.Controls.Add(rtbResults);
            pnlMessg.Dock = DockStyle.Fill;
            pnlMessg.Location = new Point(2, 23);
            pnlMessg.Name = "pnlMessg";
            pnlMessg.Size = new Size(600, 294);
            pnlMessg.TabIndex = 8;
            // 
            // pnlOne
            // 
            pnlOne.Controls.Add(btnFileUpdate);
            pnlOne.Controls.Add(btnCheckForUpdate);
            pnlOne.Dock = DockStyle.Top;
            pnlOne.Location = new Point(0, 0);
            pnlOne.Name = "pnlOne";
            pnlOne.Size = new Size(604, 66);
            pnlOne.TabIndex = 6;
            // 
            // btnFileUpdate
            // 
            btnFileUpdate.ImageOptions.Image = (Image)resources.GetObject("btnFileUpdate.ImageOptions.Image");
            btnFileUpdate.Location = new Point(211, 5);
            btnFileUpdate.Name = "btnFileUpdate";
            btnFileUpdate.Size = new Size(189, 56);
            btnFileUpdate.TabIndex = 1;
            btnFileUpdate.Text = "Επιλογή Αρχείου";
            btnFileUpdate.Visible = false;
            btnFileUpdate.Click += btnFileUpdate_Click;
            // 
            // btnCheckForUpdate
            // 
            btnCheckForUpdate.ImageOptions.Image = (Image)resources.GetObject("btnCheckForUpdate.ImageOptions.Image");
            btnCheckForUpdate.Location = new Point(5, 5);
            btnCheckForUpdate.Name = "btnCheckForUpdate";
            btnCheckForUpdate.Size = new Size(189, 56);
            btnCheckForUpdate.TabIndex = 0;
            btnCheckForUpdate.Text = "Έλεγχος για ενημερώσεις";
            btnCheckForUpdate.Click += btnCheckForUpdate_Click;
            // 
            // rtbResults
            // 
            rtbResults.BackColor = SystemColors.Info;
            rtbResults.Location = new Point(5, 3);
            rtbResults.Name = "rtbResults";
            rtbResults.Size = new Size(590, 286);
            rtbResults.TabIndex = 0;
            rtbResults.Text = "";
            // 
            // UfUpdate
            // 
            Appearance.ForeColor = Color.Black;
            Appearance.Options.UseForeColor = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gpMsg);
            Controls.Add(pnlOne);
            Name = "UfUpdate";
            Size = new Size(604, 385);
            ((System.ComponentModel.ISupportInitialize)gpMsg).EndInit();
            gpMsg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlMessg).EndInit();
            pnlMessg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlOne).EndInit();
            pnlOne.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
        private DevExpress.XtraEditors.GroupControl gpMsg;
        private DevExpress.XtraEditors.PanelControl pnlMessg;
        private DevExpress.XtraEditors.PanelControl pnlOne;
        private DevExpress.XtraEditors.SimpleButton btnCheckForUpdate;
        private DevExpress.XtraEditors.SimpleButton btnFileUpdate;
        private RichTextBox rtbResults;
    }
}
