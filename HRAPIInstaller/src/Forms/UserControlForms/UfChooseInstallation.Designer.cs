using System;
using System.Drawing;
using System.Windows.Forms;

namespace HR.API.Installer.Forms.UserControlForms
{
    partial class UfChooseInstallation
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
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.pnlMainCtrls = new DevExpress.XtraEditors.PanelControl();
            this.btnApiApply = new DevExpress.XtraEditors.SimpleButton();
            this.lblApis = new System.Windows.Forms.Label();
            this.cmbApisInstalled = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pnlInfo = new DevExpress.XtraEditors.PanelControl();
            this.lblInfo = new System.Windows.Forms.Label();
            this.gpResults = new DevExpress.XtraEditors.GroupControl();
            this.memoEditResults = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMainCtrls)).BeginInit();
            this.pnlMainCtrls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbApisInstalled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlInfo)).BeginInit();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpResults)).BeginInit();
            this.gpResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditResults.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(200, 100);
            this.panelControl1.TabIndex = 0;
            // 
            // pnlMainCtrls
            // 
            this.pnlMainCtrls.Controls.Add(this.btnApiApply);
            this.pnlMainCtrls.Controls.Add(this.lblApis);
            this.pnlMainCtrls.Controls.Add(this.cmbApisInstalled);
            this.pnlMainCtrls.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMainCtrls.Location = new System.Drawing.Point(0, 0);
            this.pnlMainCtrls.Name = "pnlMainCtrls";
            this.pnlMainCtrls.Size = new System.Drawing.Size(524, 90);
            this.pnlMainCtrls.TabIndex = 4;
            // 
            // btnApiApply
            // 
            this.btnApiApply.Location = new System.Drawing.Point(250, 50);
            this.btnApiApply.LookAndFeel.SkinMaskColor = System.Drawing.Color.Lime;
            this.btnApiApply.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.Lime;
            this.btnApiApply.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnApiApply.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnApiApply.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnApiApply.Name = "btnApiApply";
            this.btnApiApply.Size = new System.Drawing.Size(115, 29);
            this.btnApiApply.TabIndex = 6;
            this.btnApiApply.Text = "ΣΥΝΔΕΣΗ";
            this.btnApiApply.Click += new System.EventHandler(this.btnApiApply_Click);
            // 
            // lblApis
            // 
            this.lblApis.AutoSize = true;
            this.lblApis.Location = new System.Drawing.Point(13, 19);
            this.lblApis.Name = "lblApis";
            this.lblApis.Size = new System.Drawing.Size(133, 13);
            this.lblApis.TabIndex = 5;
            this.lblApis.Text = "Διαθέσιμα ContosoHR Apis :";
            // 
            // cmbApisInstalled
            // 
            this.cmbApisInstalled.Location = new System.Drawing.Point(154, 16);
            this.cmbApisInstalled.Name = "cmbApisInstalled";
            this.cmbApisInstalled.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbApisInstalled.Size = new System.Drawing.Size(211, 20);
            this.cmbApisInstalled.TabIndex = 4;
            // 
            // pnlInfo
            // 
            this.pnlInfo.Controls.Add(this.lblInfo);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInfo.Location = new System.Drawing.Point(0, 90);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(524, 29);
            this.pnlInfo.TabIndex = 5;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)))), System.Drawing.GraphicsUnit.Point);
            this.lblInfo.ForeColor = System.Drawing.Color.Red;
            this.lblInfo.Location = new System.Drawing.Point(13, 8);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(260, 13);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "* Δεν βρέθηκε εγκατεστημένο Contoso HRAPI";
            // 
            // gpResults
            // 
            this.gpResults.Controls.Add(this.memoEditResults);
            this.gpResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpResults.Location = new System.Drawing.Point(0, 119);
            this.gpResults.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gpResults.Name = "gpResults";
            this.gpResults.Size = new System.Drawing.Size(524, 191);
            this.gpResults.TabIndex = 8;
            this.gpResults.Text = "Λάθη";
            // 
            // memoEditResults
            // 
            this.memoEditResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEditResults.Enabled = false;
            this.memoEditResults.Location = new System.Drawing.Point(2, 23);
            this.memoEditResults.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.memoEditResults.Name = "memoEditResults";
            this.memoEditResults.Properties.Appearance.BackColor = System.Drawing.Color.LemonChiffon;
            this.memoEditResults.Properties.Appearance.Options.UseBackColor = true;
            this.memoEditResults.Size = new System.Drawing.Size(520, 166);
            this.memoEditResults.TabIndex = 3;
            // 
            // UfChooseInstallation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpResults);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.pnlMainCtrls);
            this.Name = "UfChooseInstallation";
            this.Size = new System.Drawing.Size(524, 310);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMainCtrls)).EndInit();
            this.pnlMainCtrls.ResumeLayout(false);
            this.pnlMainCtrls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbApisInstalled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlInfo)).EndInit();
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpResults)).EndInit();
            this.gpResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditResults.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl pnlMainCtrls;
        private DevExpress.XtraEditors.SimpleButton btnApiApply;
        private System.Windows.Forms.Label lblApis;
        private DevExpress.XtraEditors.ComboBoxEdit cmbApisInstalled;
        private DevExpress.XtraEditors.PanelControl pnlInfo;
        private System.Windows.Forms.Label lblInfo;
        private DevExpress.XtraEditors.GroupControl gpResults;
        private DevExpress.XtraEditors.MemoEdit memoEditResults;
    }
}
