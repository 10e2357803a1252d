namespace HR.API.Installer.Forms.UserControlForms
{
    partial class UfSettings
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

        private void InitializeComponent()
        {
            pnlGroups = new DevExpress.XtraEditors.PanelControl();
            gpDatabase = new DevExpress.XtraEditors.GroupControl();
            btnInfoDatabase = new DevExpress.XtraEditors.SimpleButton();
            lblServer = new DevExpress.XtraEditors.LabelControl();
            lblDatabaseName = new DevExpress.XtraEditors.LabelControl();
            lblUsername = new DevExpress.XtraEditors.LabelControl();
            lblPassword = new DevExpress.XtraEditors.LabelControl();
            tbServer = new DevExpress.XtraEditors.TextEdit();
            tbDatabaseName = new DevExpress.XtraEditors.TextEdit();
            tbDatabaseUsername = new DevExpress.XtraEditors.TextEdit();
            tbDatabasePassword = new DevExpress.XtraEditors.TextEdit();
            gpApi = new DevExpress.XtraEditors.GroupControl();
            btnInfoSettingsApi = new DevExpress.XtraEditors.SimpleButton();
            lblAPIUsername = new DevExpress.XtraEditors.LabelControl();
            lblAPIPassword = new DevExpress.XtraEditors.LabelControl();
            tbAPIUsername = new DevExpress.XtraEditors.TextEdit();
            tbAPIPassword = new DevExpress.XtraEditors.TextEdit();
            btnMultipleUsers = new DevExpress.XtraEditors.SimpleButton();
            pnlButtons = new DevExpress.XtraEditors.PanelControl();
            btnCheckConnection = new DevExpress.XtraEditors.SimpleButton();
            btnSave = new DevExpress.XtraEditors.SimpleButton();
            gpResults = new DevExpress.XtraEditors.GroupControl();
            rtbResults = new RichTextBox();
            SuspendLayout();
            // 
            // pnlGroups
            // 
            pnlGroups.Dock = DockStyle.Top;
            pnlGroups.Size = new Size(603, 148);
            pnlGroups.TabIndex = 0;
            pnlGroups.Name = "pnlGroups";
            // 
            // gpDatabase
            // 
            gpDatabase.Location = new Point(24, 15);
            gpDatabase.Size = new Size(281, 120);
            gpDatabase.TabIndex = 0;
            gpDatabase.Text = "Βάση Δεδομένων";
            gpDatabase.Name = "gpDatabase";
            // 
            // btnInfoDatabase
            // 
            btnInfoDatabase.Location = new Point(259, 0);
            btnInfoDatabase.Size = new Size(22, 22);
            btnInfoDatabase.TabIndex = 4;
            btnInfoDatabase.Text = "?";
            btnInfoDatabase.Click += BtnInfoDatabase_Click;
            btnInfoDatabase.Name = "btnInfoDatabase";
            // 
            // lblServer
            // 
            lblServer.Location = new Point(8, 30);
            lblServer.Text = "Server";
            lblServer.Name = "lblServer";
            // 
            // lblDatabaseName
            // 
            lblDatabaseName.Location = new Point(8, 53);
            lblDatabaseName.Text = "Database";
            lblDatabaseName.Name = "lblDatabaseName";
            // 
            // lblUsername
            // 
            lblUsername.Location = new Point(8, 76);
            lblUsername.Text = "Username";
            lblUsername.Name = "lblUsername";
            // 
            // lblPassword
            // 
            lblPassword.Location = new Point(8, 99);
            lblPassword.Text = "Password";
            lblPassword.Name = "lblPassword";
            // 
            // tbServer
            // 
            tbServer.Location = new Point(106, 25);
            tbServer.Size = new Size(163, 20);
            tbServer.TabIndex = 0;
            tbServer.Name = "tbServer";
            // 
            // tbDatabaseName
            // 
            tbDatabaseName.Location = new Point(106, 48);
            tbDatabaseName.Size = new Size(163, 20);
            tbDatabaseName.TabIndex = 1;
            tbDatabaseName.Name = "tbDatabaseName";
            // 
            // tbDatabaseUsername
            // 
            tbDatabaseUsername.Location = new Point(106, 71);
            tbDatabaseUsername.Size = new Size(163, 20);
            tbDatabaseUsername.TabIndex = 2;
            tbDatabaseUsername.Name = "tbDatabaseUsername";
            // 
            // tbDatabasePassword
            // 
            tbDatabasePassword.Location = new Point(106, 94);
            tbDatabasePassword.Properties.PasswordChar = '•';
            tbDatabasePassword.Size = new Size(163, 20);
            tbDatabasePassword.TabIndex = 3;
            tbDatabasePassword.Name = "tbDatabasePassword";
            // 
            // gpApi
            // 
            gpApi.Location = new Point(311, 15);
            gpApi.Size = new Size(281, 120);
            gpApi.TabIndex = 1;
            gpApi.Text = "Ρύθμισεις API";
            gpApi.Name = "gpApi";
            // 
            // btnInfoSettingsApi
            // 
            btnInfoSettingsApi.Location = new Point(259, 0);
            btnInfoSettingsApi.Size = new Size(22, 22);
            btnInfoSettingsApi.TabIndex = 3;
            btnInfoSettingsApi.Text = "?";
            btnInfoSettingsApi.Click += BtnInfoSettingsApi_Click;
            btnInfoSettingsApi.Name = "btnInfoSettingsApi";
            // 
            // lblAPIUsername
            // 
            lblAPIUsername.Location = new Point(8, 30);
            lblAPIUsername.Text = "Username";
            lblAPIUsername.Name = "lblAPIUsername";
            // 
            // lblAPIPassword
            // 
            lblAPIPassword.Location = new Point(8, 53);
            lblAPIPassword.Text = "Password";
            lblAPIPassword.Name = "lblAPIPassword";
            // 
            // tbAPIUsername
            // 
            tbAPIUsername.Location = new Point(106, 25);
            tbAPIUsername.Size = new Size(163, 20);
            tbAPIUsername.TabIndex = 0;
            tbAPIUsername.Name = "tbAPIUsername";
            // 
            // tbAPIPassword
            // 
            tbAPIPassword.Location = new Point(106, 48);
            tbAPIPassword.Properties.PasswordChar = '•';
            tbAPIPassword.Size = new Size(163, 20);
            tbAPIPassword.TabIndex = 1;
            tbAPIPassword.Name = "tbAPIPassword";
            // 
            // btnMultipleUsers
            // 
            btnMultipleUsers.Location = new Point(106, 75);
            btnMultipleUsers.Size = new Size(163, 24);
            btnMultipleUsers.TabIndex = 2;
            btnMultipleUsers.Text = "Πολλαπλοί χρήστες";
            btnMultipleUsers.Click += BtnMultipleUsers_Click;
            btnMultipleUsers.Name = "btnMultipleUsers";
            // 
            // pnlButtons
            // 
            pnlButtons.Dock = DockStyle.Top;
            pnlButtons.Size = new Size(603, 47);
            pnlButtons.TabIndex = 1;
            pnlButtons.Name = "pnlButtons";
            // 
            // btnCheckConnection
            // 
            btnCheckConnection.Location = new Point(24, 11);
            btnCheckConnection.Size = new Size(160, 29);
            btnCheckConnection.TabIndex = 0;
            btnCheckConnection.Text = "ΕΛΕΓΧΟΣ ΣΥΝΔΕΣΗΣ";
            btnCheckConnection.Click += BtnCheckConnection_Click;
            btnCheckConnection.Name = "btnCheckConnection";
            // 
            // btnSave
            // 
            btnSave.Location = new Point(194, 11);
            btnSave.Size = new Size(120, 29);
            btnSave.TabIndex = 1;
            btnSave.Text = "ΑΠΟΘΗΚΕΥΣΗ";
            btnSave.Click += BtnSave_Click;
            btnSave.Name = "btnSave";
            // 
            // gpResults
            // 
            gpResults.Dock = DockStyle.Fill;
            gpResults.TabIndex = 2;
            gpResults.Text = "Αποτελέσματα";
            gpResults.Name = "gpResults";
            // 
            // rtbResults
            // 
            rtbResults.BackColor = SystemColors.Info;
            rtbResults.Dock = DockStyle.Fill;
            rtbResults.TabIndex = 0;
            rtbResults.Text = "";
            rtbResults.Name = "rtbResults";
            pnlGroups.Controls.Add(gpDatabase);
            pnlGroups.Controls.Add(gpApi);
            gpDatabase.Controls.Add(btnInfoDatabase);
            gpDatabase.Controls.Add(lblServer);
            gpDatabase.Controls.Add(lblDatabaseName);
            gpDatabase.Controls.Add(lblUsername);
            gpDatabase.Controls.Add(lblPassword);
            gpDatabase.Controls.Add(tbServer);
            gpDatabase.Controls.Add(tbDatabaseName);
            gpDatabase.Controls.Add(tbDatabaseUsername);
            gpDatabase.Controls.Add(tbDatabasePassword);
            gpApi.Controls.Add(btnInfoSettingsApi);
            gpApi.Controls.Add(lblAPIUsername);
            gpApi.Controls.Add(lblAPIPassword);
            gpApi.Controls.Add(tbAPIUsername);
            gpApi.Controls.Add(tbAPIPassword);
            gpApi.Controls.Add(btnMultipleUsers);
            pnlButtons.Controls.Add(btnCheckConnection);
            pnlButtons.Controls.Add(btnSave);
            gpResults.Controls.Add(rtbResults);
            // 
            // UfSettings
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gpResults);
            Controls.Add(pnlButtons);
            Controls.Add(pnlGroups);
            Name = "UfSettings";
            Size = new Size(603, 548);
            ResumeLayout(false);
        }

        #endregion
        private DevExpress.XtraEditors.PanelControl pnlGroups;
        private DevExpress.XtraEditors.GroupControl gpDatabase;
        private DevExpress.XtraEditors.SimpleButton btnInfoDatabase;
        private DevExpress.XtraEditors.LabelControl lblServer;
        private DevExpress.XtraEditors.LabelControl lblDatabaseName;
        private DevExpress.XtraEditors.LabelControl lblUsername;
        private DevExpress.XtraEditors.LabelControl lblPassword;
        private DevExpress.XtraEditors.TextEdit tbServer;
        private DevExpress.XtraEditors.TextEdit tbDatabaseName;
        private DevExpress.XtraEditors.TextEdit tbDatabaseUsername;
        private DevExpress.XtraEditors.TextEdit tbDatabasePassword;
        private DevExpress.XtraEditors.GroupControl gpApi;
        private DevExpress.XtraEditors.SimpleButton btnInfoSettingsApi;
        private DevExpress.XtraEditors.LabelControl lblAPIUsername;
        private DevExpress.XtraEditors.LabelControl lblAPIPassword;
        private DevExpress.XtraEditors.TextEdit tbAPIUsername;
        private DevExpress.XtraEditors.TextEdit tbAPIPassword;
        private DevExpress.XtraEditors.SimpleButton btnMultipleUsers;
        private DevExpress.XtraEditors.PanelControl pnlButtons;
        private DevExpress.XtraEditors.SimpleButton btnCheckConnection;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.GroupControl gpResults;
        private RichTextBox rtbResults;
    }
}
