/*
 * Lists the HR API sites that IIS reports as installed and lets the user pick one. On confirmation
 * it reads that site's API settings file and derives the database server, name and credentials
 * from the decrypted backend connection string. The result becomes the program-wide configuration
 * and is saved in the application's startup folder. The constructor fills the combo before FillUI
 * decides, from the item count, whether to show the controls or the info panel. GetInstance keeps
 * one shared instance in a static field. A successful connection asks the main form to set up its
 * flyout menu, while failures are appended to the results memo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using HR.API.Installer.Helpers;
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models.DTOs;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.IISService;
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Forms.UserControlForms
{
    public partial class UfChooseInstallation : XtraUserControl
    {
        #region Forms properties
        /// <summary>
        /// Cached by GetInstance and reused until it is disposed.
        /// </summary>
        public static UfChooseInstallation _instance;
        /// <summary>
        /// These statics are shared by every instance and are overwritten by each constructor call.
        /// </summary>
        public static Control _OwnerControl;
        public static Form _ownerForm;
        private static SplashManager _splashManager;

        /// <summary>
        /// Used only after a successful connection, to call SetupFlyoutMenu.
        /// </summary>
        private static UfMainForm mainForm { get; set; }

        #endregion

        #region Implementation injections
        private readonly IAdminIIS _adminIIS;
        #endregion

        #region Context Services
        /// <summary>
        /// Filled by FillCombo, and the click handler looks up the chosen name here. It stays null
        /// if the IIS query throws.
        /// </summary>
        public List<ServerInfo> getSites;
        #endregion

        public UfChooseInstallation(UfMainForm _mainForm, Control inControl,
            IAdminIIS adminIIS)
        {
            InitializeComponent();
            mainForm = _mainForm;
            _ownerForm = _mainForm;
            _OwnerControl = inControl;
            _splashManager = new SplashManager(_ownerForm, _OwnerControl);
            _adminIIS = adminIIS;
            // FillCombo must run first, because FillUI reads the number of combo items it added.
            FillCombo();
            FillUI();
        }
        /// <summary>
        /// When a live instance exists, the arguments are ignored and the old instance is returned
        /// unchanged.
        /// </summary>
        public static UfChooseInstallation GetInstance(UfMainForm _mainForm, Control inControl, IAdminIIS adminIIS)
        {
            if (_instance == null || _instance.IsDisposed)
            {
                _instance = new UfChooseInstallation(_mainForm, inControl, adminIIS);
            }
            return _instance;
        }
        private void FillCombo()
        {
            // Any exception, including one from the IIS query, is swallowed. The combo keeps
            // whatever items were added, and with none FillUI hides the controls.
            try
            {
                getSites = _adminIIS.GetInstalledHRApis();
                foreach (var server in getSites)
                {
                    cmbApisInstalled.Properties.Items.Add(server.ServerName);
                }
                cmbApisInstalled.SelectedIndex = 0;
            }
            catch (Exception)
            {
            }

        }
        private void FillUI()
        {
            // With zero items only the info panel is shown, and the combo, button and results area
            // are disabled.
            pnlMainCtrls.Visible = cmbApisInstalled.Properties.Items != null && cmbApisInstalled.Properties.Items.Count > 0;
            btnApiApply.Enabled = pnlMainCtrls.Visible;
            lblApis.Enabled = btnApiApply.Enabled;
            cmbApisInstalled.Enabled = btnApiApply.Enabled;
            pnlInfo.Visible = !pnlMainCtrls.Visible;
            gpResults.Enabled = pnlMainCtrls.Visible;
            memoEditResults.Enabled = pnlMainCtrls.Visible;
        }
        /// <summary>
        /// Returns false only when the settings file yields null. Other failures throw to the click
        /// handler.
        /// </summary>
        private bool ConnectedToApi(ServerInfo serverInfo)
        {
            bool retValue = false;
            var appSettings = FileService.GetApiSettings(serverInfo.ApiPath);
            if (appSettings != null)
            {
                // Decrypted only to extract its parts, and the saved config keeps the original
                // value.
                string backConn = appSettings.Backend.ConnString.Decrypt();
                string databaseName = "";
                string databasePassword = "";
                string databaseUsername = "";
                string databaseServer = "";

                // If Type does not parse, planType keeps its default value and all four database
                // fields stay empty.
                if (Enum.TryParse<ProductKind>(appSettings.Backend.Type, out var planType))
                {
                    switch (planType)
                    {
                        // These four kinds are read with the SQL Server builder, and any other
                        // parsed kind is read as Oracle.
                        case ProductKind.Pylon:
                        case ProductKind.PremiumHRM:
                        case ProductKind.HCM:
                        case ProductKind.SHR:
                            var connSqlBackend = Utils.GetConnSqlBuild(backConn);
                            databaseServer = connSqlBackend.DataSource;
                            databaseUsername = connSqlBackend.UserID;
                            databasePassword = connSqlBackend.Password;
                            databaseName = connSqlBackend.InitialCatalog;
                            break;
                        default:
                            var connOracleBackend = Utils.GetConnOracleBuild(backConn);
                            string epsilon = "";
                            string epsilonInstance = "";
                            try
                            {
                                // For example, "host/ORCL" gives server "host" and name "ORCL",
                                // while "host" with no slash gives server "host" and an empty
                                // name. If splitting throws, the raw DataSource becomes the
                                // server.
                                var parts = connOracleBackend.DataSource.Split('/');
                                if (parts.Length > 1)
                                {
                                    epsilon = parts[0];
                                    epsilonInstance = parts[1];
                                }
                                else
                                {
                                    epsilon = connOracleBackend.DataSource;
                                }
                            }
                            catch
                            {
                                epsilon = connOracleBackend.DataSource;
                            }
                            databaseServer = epsilon;
                            databaseName = epsilonInstance;
                            databasePassword = connOracleBackend.Password;
                            databaseUsername = connOracleBackend.UserID;
                            break;
                    }
                }

                AppSettingsConfig apiAppSettings = new()
                {
                    ProductKind = planType,
                    SiteName = serverInfo.ServerName,
                    PathToInstall = serverInfo.ApiPath,
                    FilesLocation = serverInfo.ApiPath,
                    Port = serverInfo.PortNumber.ToString(),
                    ConnectionString = appSettings.Backend.ConnString,
                    DatabaseServer = databaseServer,
                    DatabaseName = databaseName,
                    DatabasePassword = databasePassword,
                    DatabaseUsername = databaseUsername,
                    APIUsername = appSettings.Backend.Usr,
                    APIPassword = appSettings.Backend.Pwd,
                    APIConnectionDuration = appSettings.Backend.Valid,
                    IsColdStart = false
                };
                // Set before the save, so it stays set even if saving throws.
                Program.myAppSettingsConfig = apiAppSettings;
                FileService.SaveAppConfig(Application.StartupPath,apiAppSettings);
                retValue = true;
            }
            return retValue;
        }
        private void btnApiApply_Click(object sender, EventArgs e)
        {
            // Nothing is attempted unless the user answers Yes.
            if (MessageBox.Show("Θα γίνει προσπάθεια σύνδεσης στο Contoso HRAPI που επιλέξατε. Είστε σίγουροι;", "Προσοχή",MessageBoxButtons.YesNo) ==DialogResult.Yes)
            {
                try
                {
                    var selectedItem = cmbApisInstalled.SelectedItem;
                    if (selectedItem != null)
                    {
                        // If no site matches, serverInfo is null and the resulting exception is
                        // caught below.
                        var serverInfo = getSites.Where(t =>t.ServerName == selectedItem).FirstOrDefault();
                        if (ConnectedToApi(serverInfo))
                        {
                            mainForm.SetupFlyoutMenu();
                        }
                        else
                        {
                            memoEditResults.AppendText("[Error ]::Δεν έγινε επιτυχής σύνδεση με το HRAPI");
                        }
                    }
                    else
                    {
                        memoEditResults.AppendText("[Error ]::Δεν βρέθηκε επιλεγμένο HRAPI");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the lookup, the settings read or the save is reported
                    // here by its message.
                    memoEditResults.AppendText("[Error ]::" + ex.Message);
                }
            }
        }
    }
}
