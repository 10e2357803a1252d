namespace HR.API.Installer.Forms
{
    partial class UfMessageHelperInfo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UfMessageHelperInfo));
            pnlTop = new DevExpress.XtraEditors.PanelControl();
            pnlBottom = new DevExpress.XtraEditors.PanelControl();
            btnClose = new DevExpress.XtraEditors.SimpleButton();
            pnlMain = new DevExpress.XtraEditors.PanelControl();
            memInfo = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)pnlTop).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlBottom).BeginInit();
            pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pnlMain).BeginInit();
            pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)memInfo.Properties).BeginInit();
            SuspendLayout();
            // 
            // pnlTop
            // 
            pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            pnlTop.Location = new System.Drawing.Point(0, 0);
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new System.Drawing.Size(640, 10);
            pnlTop.TabIndex = 0;
            // 
            // pnlBottom
            // 
            pnlBottom.Controls.Add(btnClose);
            pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlBottom.Location = new System.Drawing.Point(0, 273);
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new System.Drawing.Size(640, 34);
            pnlBottom.TabIndex = 1;
            // 
            // btnClose
            // 
            btnClose.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnClose.ImageOptions.Image");
            btnClose.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            btnClose.Location = new System.Drawing.Point(527, 6);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(95, 23);
            btnClose.TabIndex = 0;
            btnClose.Text = "OK";
            btnClose.Click += btnClose_Click;
            // 
            // pnlMain
            // 
            pnlMain.Controls.Add(memInfo);
            pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlMain.Location = new System.Drawing.Point(0, 10);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new System.Drawing.Size(640, 263);
            pnlMain.TabIndex = 2;
            // 
            // memInfo
            // 
            memInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            memInfo.Location = new System.Drawing.Point(2, 2);
            memInfo.Name = "memInfo";
            memInfo.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            memInfo.Properties.Appearance.BackColor = System.Drawing.Color.LemonChiffon;
            memInfo.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            memInfo.Properties.Appearance.ForeColor = System.Drawing.Color.Navy;
            memInfo.Properties.Appearance.Options.UseBackColor = true;
            memInfo.Properties.Appearance.Options.UseFont = true;
            memInfo.Properties.Appearance.Options.UseForeColor = true;
            memInfo.Size = new System.Drawing.Size(636, 259);
            memInfo.TabIndex = 0;
            // 
            // UfMessageHelperInfo
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(640, 307);
            Controls.Add(pnlMain);
            Controls.Add(pnlBottom);
            Controls.Add(pnlTop);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UfMessageHelperInfo";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Πληροφορία";
            ((System.ComponentModel.ISupportInitialize)pnlTop).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlBottom).EndInit();
            pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pnlMain).EndInit();
            pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)memInfo.Properties).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.PanelControl pnlTop;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.PanelControl pnlMain;
        private DevExpress.XtraEditors.MemoEdit memInfo;
        private DevExpress.XtraEditors.SimpleButton btnClose;
    }
}
