/*
 * Collects IIS, database and API settings for one of several products, then installs the HR API
 * from them. The constructor fills the product list and may reload values saved earlier. The
 * install button first makes sure the ASP.NET Core hosting module exists, installing it through
 * winget if needed. RunInstallSteps then copies the text boxes into the static
 * Program.myAppSettingsConfig, validates it, downloads and launches the update package, and asks
 * MainForm to move the binaries, configure IIS, save appsettings and verify the API. Every later
 * step reads that static config, so the mapping step has to run before validation and
 * installation.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using HR.API.Installer.Helpers;
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.Validators;
using HR.API.Installer.Shared.Utilities;
using HR.API.Installer.Shared.Validators.UI.Installer;
using System.Diagnostics;


namespace HR.API.Installer.Forms.UserControlForms
{
    public class UfInstallation : XtraUserControl
    {
        /// <summary>
        /// One cached control per process. GetInstance creates a new one only after this is null or
        /// disposed.
        /// </summary>
        public static UfInstallation _instance;
        /// <summary>
        /// Owner fields are static, so each constructed instance overwrites them for all code in
        /// the class.
        /// </summary>
        public static Control _OwnerControl;
        public static Form _ownerForm;
        /// <summary>
        /// Built in the constructor and used only by the online-install menu item, which installs
        /// through it.
        /// </summary>
        static SplashManager _splashManager;
        /// <summary>
        /// Static because the static GetApiFromWeb reads the update service from it.
        /// </summary>
        public static UfMainForm MainForm { get; set; }
        /// <summary>
        /// Returns the cached instance when one is alive. In that case the arguments of this call
        /// are ignored, so a different main form or host control passed later has no effect.
        /// </summary>
        public static UfInstallation GetInstance(UfMainForm _mainForm, Control inControl)
        {
            if (_instance == null || _instance.IsDisposed)
            {
                _instance = new UfInstallation(_mainForm, inControl);
            }

            return _instance;
        }

        /// <summary>
        /// Relabels the four database fields for the two groups of products. The first group uses
        /// Server/Database at x = 20. The second uses Host:Port and "ServiceName or SID" at x = 8,
        /// which makes room for the longer text. Y positions are kept, and a kind in neither group
        /// leaves the labels unchanged.
        /// </summary>
        private void BuildDBProviderUIByProduct(ProductKind productKind)
        {
            switch (productKind)
            {
                case ProductKind.Pylon:
                case ProductKind.PremiumHRM:
                case ProductKind.HCM:
                case ProductKind.SHR:
                    lblServer.Text = "Server";
                    lblServer.Location = new Point(20, lblServer.Location.Y);
                    lblDatabaseName.Text = "Database";
                    lblDatabaseName.Location = new Point(20, lblDatabaseName.Location.Y);
                    lblUsername.Text = "UserName";
                    lblUsername.Location = new Point(20, lblUsername.Location.Y);
                    lblPassword.Text = "Password";
                    lblPassword.Location = new Point(20, lblPassword.Location.Y);
                    break;

                case ProductKind.ScanHRMS:
                case ProductKind.HCMO:
                case ProductKind.ESS:
                    lblServer.Text = "Host:Port";
                    lblServer.Location = new Point(8, lblServer.Location.Y);
                    lblDatabaseName.Text = "ServiceName or SID";
                    lblDatabaseName.Location = new Point(8, lblDatabaseName.Location.Y);
                    lblUsername.Text = "UserName";
                    lblUsername.Location = new Point(8, lblUsername.Location.Y);
                    lblPassword.Text = "Password";
                    lblPassword.Location = new Point(8, lblPassword.Location.Y);
                    break;
            }
        }

        /// <summary>
        /// Private so that instances come only through GetInstance and its static cache.
        /// </summary>
        private UfInstallation(UfMainForm _mainForm, Control inControl)
        {
            InitializeComponent();
            MainForm = _mainForm;
            _ownerForm = _mainForm;
            _OwnerControl = inControl;
            _splashManager = new SplashManager(_ownerForm, _OwnerControl);
            // rtbResults is read-only to the user, so each write in this class unlocks it, sets
            // the text and locks it again.
            rtbResults.ReadOnly = false;
            rtbResults.Text = Environment.NewLine;
            rtbResults.ReadOnly = true;

            // initializations
            DoInitilizations();

            // needed cause designer has a bug while moving the control c*
            tbPort.Text = tbPort.Text.Replace(",", "");
        }

        /// <summary>
        /// The product list has to be filled before the saved-values prompt, because
        /// LoadUserParameters selects the saved product from those items.
        /// </summary>
        void DoInitilizations()
        {
            // basic
            DoBasicInitilizations();

            // prompt suser to load settings
            PromptUserToLoadPropablyPreviousSavedStatus();
        }

        /// <summary>
        /// Items are the enums' description strings, and CbSelectProduct_SelectedValueChanged and
        /// MapUIPropertiesToAppSettingsConfig turn them back into ProductKind with
        /// GetValueFromDescription, so each description must map back to one kind.
        /// InitializeComponent has already wired the change handler, so selecting the default Pylon
        /// item also relabels the database fields.
        /// </summary>
        void DoBasicInitilizations()
        {
            #region add to combobox items

            // productkind
            cbSelectProduct.Properties.Items.Add(ProductKind.Pylon.ToDescriptionString());
            cbSelectProduct.Properties.Items.Add(ProductKind.ScanHRMS.ToDescriptionString());
            cbSelectProduct.Properties.Items.Add(ProductKind.PremiumHRM.ToDescriptionString());
            cbSelectProduct.Properties.Items.Add(ProductKind.HCM.ToDescriptionString());

            // database kind
            cbSelectProduct.Properties.Items.Add(ProductKind.HCMO.ToDescriptionString());
            cbSelectProduct.Properties.Items.Add(ProductKind.ESS.ToDescriptionString());
            cbSelectProduct.Properties.Items.Add(ProductKind.SHR.ToDescriptionString());
            #endregion


            // default
            cbSelectProduct.SelectedItem = ProductKind.Pylon.ToDescriptionString();
        } // 'DoBasicInitilizations'

        /// <summary>
        /// Offers to restore saved values only when all four checks hold: the app settings loaded,
        /// the result is non-null, a user-parameters file exists, and IsColdStart is set. Saying
        /// Yes replaces the static config with the user-parameters file and copies it into the
        /// form.
        /// </summary>
        void PromptUserToLoadPropablyPreviousSavedStatus()
        {
            var _loadAppConfigResult = FileService.LoadAppSettinsConfig(Application.StartupPath);
            var success = _loadAppConfigResult.Item1;
            // The static config takes the loaded value before success is checked, so later code
            // sees whatever the load returned.
            Program.myAppSettingsConfig = _loadAppConfigResult.Item2;
            var ExistsUserParametersFile = FileService.IsUserParametersFileExist(Application.StartupPath);

            if (success && Program.myAppSettingsConfig != null && ExistsUserParametersFile && Program.myAppSettingsConfig.IsColdStart)
            {
                if (MessageBox.Show("Θέλετε να φορτώσετε τις προσωρινα αποθηκευμένες τιμές;",
                    "Φόρτωση αποθηκευμένων τιμών", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    var _loadUserParamsResult = FileService.LoadUserParameters(Application.StartupPath);
                    var ok = _loadUserParamsResult.Item1;
                    // Overwrites the static config with the second load's result before ok is
                    // tested.
                    Program.myAppSettingsConfig = _loadUserParamsResult.Item2;
                    if (ok && Program.myAppSettingsConfig != null)
                    {
                        LoadUserParameters(Program.myAppSettingsConfig);
                    }
                }
            }
        }

        /// <summary>
        /// Copies saved values into the text boxes. The product is set last, and its change handler
        /// relabels the database section to match.
        /// </summary>
        void LoadUserParameters(AppSettingsConfig parameters)
        {
            tbFilesLocation.Text = parameters.FilesLocation;
            tbSiteName.Text = parameters.SiteName;
            tbPort.Text = parameters.Port;
            tbServer.Text = parameters.DatabaseServer;
            tbDatabaseUsername.Text = parameters.DatabaseUsername;
            tbDatabasePassword.Text = parameters.DatabasePassword;
            tbDatabaseName.Text = parameters.DatabaseName;
            tbAPIUsername.Text = parameters.APIUsername;
            tbAPIPassword.Text = parameters.APIPassword;
            cbSelectProduct.SelectedItem = parameters.ProductKind.ToDescriptionString();
        }

        /// <summary>
        /// Returns true only after the package was downloaded, passed the size check and was
        /// started. If MainForm or the config is null, the update status is neither On nor Offline,
        /// or the download fails, it returns false with no message. Offline shows an information
        /// box and also returns false.
        /// </summary>
        private static async Task<bool> GetApiFromWeb()
        {
            var success = false;

            if (MainForm != null && Program.myAppSettingsConfig != null)
            {
                var updFile = await MainForm._updateFileService.GetUpdateFile(Program.myAppSettingsConfig, UpdateType.HRAPI, SetupActions.IsInitSetup);
                if (updFile != null && updFile.Status == (int)UpdateStatusType.On)
                {

                    var downloaded = await MainForm._updateFileService.GetUpdateBinary(Application.StartupPath, updFile, UpdateType.HRAPI);


                    if (downloaded)
                    {
                        // Appliccation startup path
                        string filePath = Path.Combine(Application.StartupPath, Utils.HRAPIupd);

                        // FileInfo.Length throws FileNotFoundException when the file is absent,
                        // and that exception also ends in RunInstallSteps' catch.
                        FileInfo fileInfo = new FileInfo(filePath);
                        long fileSize = fileInfo.Length;
                        // 5242880 bytes is 5 × 1024 × 1024, the 5 MB in the message. A 3 MB file
                        // throws here, and RunInstallSteps shows the message through
                        // XtraMessageBox.
                        if (fileSize == 0 || fileSize < 5242880)
                        {
                            var ex = new Exception("Το αρχείο δεν υπάρχει ή είναι μικρότερο από 5MB.");
                            success = false;
                            throw ex;
                        }
                        else
                        {
                            // The started process is not kept or awaited. The two delays below
                            // give it a fixed 6.5 seconds before the install continues.
                            Process.Start(filePath);
                            await Task.Delay(3000);
                            await Task.Delay(3500);
                            success = true;
                        }
                    }
                }
                else if (updFile != null && updFile.Status == (int)UpdateStatusType.Offline)
                {
                    MessageBox.Show("Αυτή τη στιγμή δεν είναι δυνατή η εγκατάσταση του Contoso HR API, λόγω εργασιών στους servers."
                                          + Environment.NewLine + "Παρακαλώ δοκιμάστε αργότερα.", "Ενημέρωση", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            return success;
        }

        /// <summary>
        /// async void event handler, so every failure is caught here. InstallDotNetHostingBundle
        /// swallows its own errors, so RunInstallSteps runs even when the bundle could not be
        /// installed.
        /// </summary>
        private async void BtnInstall_Click(object sender, EventArgs e)
        {
            try
            {
                await InstallDotNetHostingBundle();
                await RunInstallSteps();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs mapping, validation and installation under wait forms, with the download in
        /// between. An early return or an exception still passes through finally, but the
        /// application pool is checked only when success is true.
        /// </summary>
        async Task<bool> RunInstallSteps()
        {
            var success = false;
            try
            {
                // waiting form manager
                var SM = new SplashManager(MainForm.ActiveControl);

                // set wait form with method
                SM.SetWaiterForm(MapUIPropertiesToAppSettingsConfig);

                if (!SM.SetWaiterFormAndReturn(DoChecksAndValidations))
                {
                    return success;
                }

                var isDownloaded = await GetApiFromWeb();
                // Fixed two-second pause between the launched package and the binary move.
                await Task.Delay(2000);

                if (isDownloaded)
                {
                    success = SM.SetWaiterFormAndReturn(InstallWebAPI);
                }


            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
            finally
            {
                // The pool is looked up by the site name. If it is stopped, the site is switched
                // on and the pool recycled, then checked once more, and the user is warned if it
                // is still stopped.
                if (success && MainForm != null)
                {

                    // Ελεγχος αν το Application pool τρέχει 
                    if (!MainForm._adminIIS.IsApplicationPoolRunning(Program.myAppSettingsConfig.SiteName))
                    {
                        MainForm._adminIIS.SwitchSite(true, Program.myAppSettingsConfig);
                        MainForm._adminIIS.RecycleApplicationPool(Program.myAppSettingsConfig);
                    }

                    // Επανέλεγχος αν το Application pool τρέχει 
                    if (!MainForm._adminIIS.IsApplicationPoolRunning(Program.myAppSettingsConfig.SiteName))
                    {
                        MessageBox.Show("Το Application Pool δεν έχει ενεργοποιηθεί. Παρακαλώ ενεργοποιήστε το χειροκίνητα.", "Προσοχή",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Builds a fresh AppSettingsConfig on each call, so any property not set here keeps the
        /// class default. For example, files location "C:\inetpub\" and site "HRApi" give
        /// PathToInstall "C:\inetpub\HRApi" through Path.Combine.
        /// </summary>
        void MapUIPropertiesToAppSettingsConfig()
        {
            var appSettingsConfig = new AppSettingsConfig();
            appSettingsConfig.FilesLocation = tbFilesLocation.Text;
            appSettingsConfig.PathToInstall = Path.Combine(tbFilesLocation.Text, tbSiteName.Text);
            appSettingsConfig.SiteName = tbSiteName.Text;
            appSettingsConfig.Port = tbPort.Text;
            appSettingsConfig.DatabaseServer = tbServer.Text;
            appSettingsConfig.DatabaseUsername = tbDatabaseUsername.Text;
            appSettingsConfig.DatabasePassword = tbDatabasePassword.Text;
            appSettingsConfig.DatabaseName = tbDatabaseName.Text;
            appSettingsConfig.APIUsername = tbAPIUsername.Text;
            appSettingsConfig.APIPassword = tbAPIPassword.Text;
            // Fixed value of "365". Audience and Issuer below both come from Utils.GetAudience.
            appSettingsConfig.APIConnectionDuration = "365";
            appSettingsConfig.Audience = Utils.GetAudience();
            appSettingsConfig.Issuer = Utils.GetAudience();
            appSettingsConfig.SecretKey = Utils.GetSecretKey();

            // Reads the shown text, not SelectedItem, and also updates _selectedProductKind, which
            // DoChecksAndValidations passes on.
            var selectedProduct = cbSelectProduct.Text;
            if (selectedProduct != null)
            {
                var _productKind = selectedProduct.GetValueFromDescription<ProductKind>();
                appSettingsConfig.ProductKind = _productKind;
                _selectedProductKind = _productKind;
            }
            // Replaces the static config that validation, download and installation read next.
            Program.myAppSettingsConfig = appSettingsConfig;
        }

        /// <summary>
        /// Stops at the first failure. MainForm's checks run only after UI validation passes, and
        /// they write their findings to rtbResults.
        /// </summary>
        bool DoChecksAndValidations()
        {
            if (!AttemptToDoUIValidations())
            {
                return false;
            }

            return MainForm != null && MainForm.TryToDoPreliminaryAndLogicChecks(_selectedProductKind, rtbResults);
        }

        /// <summary>
        /// Installs the .NET 8 Hosting Bundle silently using winget when the ASP.NET Core Module is missing.
        /// </summary>
        private async Task InstallDotNetHostingBundle()
        {
            // The action prompts only while the module is missing. If the module is still missing
            // after the first pass, for example because the user chose No, the prompt appears a
            // second time. Errors are shown here and not passed on.
            try
            {
                await InstallDotNetHostingAction();
                // Final verification
                if (!CheckAspNetModule())
                {
                    await InstallDotNetHostingAction();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Σφάλμα κατα την εγκατάσταση του .NET 8 Hosting Bundle : " + ex.Message);
            }
        }

        /// <summary>
        /// Does nothing when CheckAspNetModule already passes. Otherwise, after a Yes, it shows a
        /// wait form around the winget install. A winget failure still closes the form in finally
        /// and then reaches InstallDotNetHostingBundle's catch.
        /// </summary>
        private async Task InstallDotNetHostingAction()
        {
            if (!CheckAspNetModule())
            {
                DialogResult dialogResult = XtraMessageBox.Show(
               "Η εφαρμογή απαιτεί εγκατάσταση .NET 8 Hosting Bundle για σωστή λειτουργία.\nΘέλετε να συνεχίσετε στην εγκατάσταση;",
               "Εγκατάσταση",
               MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    // Create splash screen 
                    var waitForm = new WaitForm1();
                    waitForm.SetCaption("Εγκατάσταση .NET 8");
                    waitForm.SetDescription("Hosting Bundle εγκαθίσταται...");
                    waitForm.Show();
                    // Lets the message loop paint the wait form before the await starts the long
                    // install.
                    Application.DoEvents();

                    try
                    {
                        // Install ASP.NET Core
                        await InstallHostingBundle();
                    }
                    finally
                    {
                        waitForm.Hide();
                        // Close splash screen
                        waitForm.Invoke(new Action(() => waitForm.Close()));
                    }
                }
            }
        }

        /// <summary>
        /// Checks if ASP.NET Core Module is installed and functional
        /// </summary>
        /// <returns>True if ASP.NET Core is installed</returns>
        public bool CheckAspNetModule()
        {
            // Looks for aspnetcorev2.dll under Program Files and reads the first two characters of
            // its file version. "18.0.x" gives 18, which is at least 16, so the result is true.
            // "9.0.x" gives "9.", which is not all digits, so the result stays false. A missing
            // file also gives false.
            var result = false;
            // Location of aspnetcorev2.dll
            string[] modulePaths = new[]
            {
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\IIS\Asp.Net Core Module\V2\aspnetcorev2.dll"
            };


            // The result is overwritten on each path that exists, so with several paths the last
            // one found decides.
            foreach (string path in modulePaths)
            {

                if (File.Exists(path))
                {
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(path);
                    if (versionInfo != null && versionInfo.FileVersion != null)
                    {
                        var verDigit = versionInfo.FileVersion.Substring(0, 2);
                        if (verDigit.IsDigitsOnly())
                        {
                            result = int.Parse(verDigit) >= 16;
                        }
                    }
                }
                
            }
            return result;
        }

        /// <summary>
        /// Runs winget silently, accepting package and source agreements and forcing the install. A
        /// nonzero exit code becomes an exception that carries winget's stderr text, and the catch
        /// rethrows it unchanged.
        /// </summary>
        private async Task InstallHostingBundle()
        {
            try
            {
                var (exitCode, output, error) = await RunProcessAsync(
                  "winget.exe",
                  "install Microsoft.DotNet.HostingBundle.8 --silent --accept-package-agreements --accept-source-agreements --force");

                if (exitCode != 0)
                    throw new Exception($"Winget failed (code {exitCode}): {error}");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs a process and captures its output.
        /// </summary>
        private async Task<(int exitCode, string output, string error)> RunProcessAsync(string exe, string args)
        {
            // Redirects both output streams and uses no shell or window. Standard output is read
            // to the end first, then standard error, and then the method waits for exit and
            // returns the exit code with both texts.
            var psi = new ProcessStartInfo
            {
                FileName = exe,
                Arguments = args,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            // With UseShellExecute false, an executable that cannot be found makes Process.Start
            // throw, not return.
            using var process = Process.Start(psi);
            var output = await process.StandardOutput.ReadToEndAsync();
            var error = await process.StandardError.ReadToEndAsync();

            await process.WaitForExitAsync();
            return (process.ExitCode, output, error);
        }

        #region Helpers


        /// <summary>
        /// On failure, shows the message in rtbResults and offers to save the just-mapped config as
        /// user parameters. PromptUserToLoadPropablyPreviousSavedStatus can offer those values
        /// again on a later start.
        /// </summary>
        bool AttemptToDoUIValidations()
        {
            var _result = DoUIValidations();
            var success = _result.Item1;
            var msg = _result.Item2;

            if (!success)
            {
                rtbResults.ReadOnly = false;
                rtbResults.Text = _result.Item2;
                rtbResults.ReadOnly = true;

                if (MessageBox.Show($"{msg}. Θέλετε να αποθηκεύσετε τις τιμές για μελλοντική χρήση;",
                    "Σφάλμα", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    FileService.SaveUserParameters(Application.StartupPath, Program.myAppSettingsConfig);
                }
            }

            return success;
        }

        /// <summary>
        /// Applies fluent validation
        /// </summary>
        /// <returns>An item with bool indicating if validation succeeded and a message in case validation failed</returns>
        static Tuple<bool, string> DoUIValidations()
        {
            var uiInstallerValidator = new InstallerUIValidator();
            // A null config gives a generic failure, before the validator is used.
            if (Program.myAppSettingsConfig == null)
            {
                return new Tuple<bool, string>(false, "Κάτι πήγε στραβά");
            }

            var result = uiInstallerValidator.Validate(Program.myAppSettingsConfig);
            // Only a generic "fill in all fields" message is returned, and the validator's
            // individual errors are not passed on.
            return new Tuple<bool, string>(result.IsValid, result.IsValid ? "" : "Παρακαλώ συμπληρώστε όλα τα πεδία");
        }

        /// <summary>
        /// Moves the binaries, configures IIS, saves appsettings and verifies the API, in that
        /// order, and stops at the first failure. Returning false makes RunInstallSteps skip the
        /// application pool check.
        /// </summary>
        bool InstallWebAPI()
        {
            // Do here all stuff related to api binaries
            if (!MainForm.TryMoveAPIFromTempFolderToWwwRoot(tbFilesLocation.Text + "\\" + tbSiteName.Text, rtbResults))
            {
                return false;
            }

            // DO here all stuff related to IIS
            if (!MainForm.AreIISConfigurationsSucceded(rtbResults))
            {
                return false;
            }

            // Do here all stuff related to appSettings.json
            FileService.SaveAppSettingsParameters(Application.StartupPath, Program.myAppSettingsConfig);

            if (MainForm == null) return false;

            HRAPI _hrapi = null;
            if (Program.myAppSettingsConfig != null)
            {
                // The config is passed by ref, so this call may replace
                // Program.myAppSettingsConfig. A null result counts as success, and only a
                // returned API marked invalid fails.
                _hrapi = MainForm._hrApiInstallerDirector.GetApiAfterInstalled(ref Program.myAppSettingsConfig);
                if (_hrapi != null && !_hrapi.IsValid)
                {
                    rtbResults.ReadOnly = false;
                    rtbResults.Text = Environment.NewLine + _hrapi.GetErrorMessage();
                    rtbResults.ReadOnly = true;
                    rtbResults.ForeColor = Color.Red;

                    return false;
                }
            }
            // On success, the main form rebuilds its flyout menu and switches to its settings
            // form.
            XtraMessageBox.Show(MainForm.lookAndFeelInfo, "Το Contoso HR API εγκαταστάθηκε με επιτυχία.", "Επιτυχής εγκατάσταση");
            MainForm.SetupFlyoutMenu();
            MainForm.ShowSettingsForm();
            return true;
        }

        /// <summary>
        /// Appends a trailing backslash to the chosen folder, for example "D:\Sites" becomes
        /// "D:\Sites\".
        /// </summary>
        private void BtnSelectFolder_Click(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                tbFilesLocation.Text = (dialog.SelectedPath) + "\\";
            }
        }

        /// <summary>
        /// Starts as Pylon to match the default combo item. Both the combo handler and
        /// MapUIPropertiesToAppSettingsConfig update it.
        /// </summary>
        ProductKind _selectedProductKind = ProductKind.Pylon;
        /// <summary>
        /// Turns the chosen description back into a ProductKind, stores it and relabels the
        /// database fields. A cleared selection changes nothing.
        /// </summary>
        private void CbSelectProduct_SelectedValueChanged(object sender, EventArgs e)
        {
            var cb = sender as ComboBoxEdit;
            if (cb != null && cb.SelectedItem != null)
            {
                var selectedProduct = cb.SelectedItem?.ToString();
                if (selectedProduct != null)
                {
                    var _productKind = selectedProduct.GetValueFromDescription<ProductKind>();
                    _selectedProductKind = _productKind;

                    BuildDBProviderUIByProduct(_selectedProductKind);
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens a modal help dialog owned by this control. The IIS and API buttons below do the
        /// same for their own sections.
        /// </summary>
        private void BtnInfoServer_Click(object sender, EventArgs e)
        {
            var frm = new UfMessageHelperInfo(MessageInfoType.Database);
            frm.ShowDialog(this);
        }

        private void BtnInfoIIS_Click(object sender, EventArgs e)
        {
            var frm = new UfMessageHelperInfo(MessageInfoType.IIS);
            frm.ShowDialog(this);
        }

        private void BtnInfoSettingsApi_Click(object sender, EventArgs e)
        {
            var frm = new UfMessageHelperInfo(MessageInfoType.API_Settings);
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Opens popupInstallationMenu, which holds the online and file install items.
        /// </summary>
        private void BtnOptions_Click(object sender, EventArgs e)
        {
            btnOptions.ShowDropDown();
        }

        /// <summary>
        /// Queues the install on the UI thread through the constructor's static splash manager.
        /// Unlike BtnInstall_Click, it skips the hosting bundle check. The catch covers only the
        /// queuing, and RunInstallSteps handles its own errors.
        /// </summary>
        private void BarButtonOnlineInstall_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                this.BeginInvoke(new Action(() =>
                {
                    _splashManager?.SetWaiterFormAndTask(RunInstallSteps);
                }));

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void BarButtonFileInstall_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MessageBox.Show("dd");
        }

        /// <summary>
        /// Disposing the container also frees the popup menu and bar manager created with it.
        /// GetInstance then builds a new instance because IsDisposed is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private GroupControl groupControl1;
        private LabelControl lblSiteName;
        private LabelControl lblFilesLocation;
        private TextEdit tbSiteName;
        private TextEdit tbFilesLocation;
        private GroupControl groupControl2;
        private LabelControl lblDatabaseName;
        private LabelControl lblPassword;
        private LabelControl lblUsername;
        private LabelControl lblServer;
        private TextEdit tbDatabaseName;
        private TextEdit tbDatabasePassword;
        private TextEdit tbDatabaseUsername;
        private TextEdit tbServer;
        private GroupControl groupControl3;
        private SimpleButton btnInstall;
        private GroupControl groupControl4;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private TextEdit tbAPIPassword;
        private TextEdit tbAPIUsername;
        private ComboBoxEdit cbSelectProduct;
        private SimpleButton btnSelectFolder;
        private LabelControl labelControl7;
        private TextEdit tbPort;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private PanelControl panelControl3;
        private PanelControl panelControl4;
        private SimpleButton btnInfoServer;
        private SimpleButton btnInfoIIS;
        private SimpleButton btnInfoSettingsApi;
        private DevExpress.XtraEditors.DropDownButton btnOptions;
        private DevExpress.XtraBars.PopupMenu popupInstallationMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonOnlineInstall;
        private DevExpress.XtraBars.BarButtonItem barButtonFileInstall;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private RichTextBox rtbResults;

        /// <summary>
        /// The top-docked panels are added in reverse, which WinForms docks from the last-added
        /// inward, so from top to bottom they stack as product bar, IIS and database, API and
        /// buttons. The results group docks at the bottom. The event handlers are wired here,
        /// before the constructor fills the product list.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UfInstallation));
            DevExpress.Utils.SimpleContextButton simpleContextButton1 = new DevExpress.Utils.SimpleContextButton();
            groupControl1 = new GroupControl();
            btnInfoIIS = new SimpleButton();
            btnSelectFolder = new SimpleButton();
            labelControl7 = new LabelControl();
            lblSiteName = new LabelControl();
            lblFilesLocation = new LabelControl();
            tbPort = new TextEdit();
            tbSiteName = new TextEdit();
            tbFilesLocation = new TextEdit();
            groupControl2 = new GroupControl();
            btnInfoServer = new SimpleButton();
            lblDatabaseName = new LabelControl();
            lblPassword = new LabelControl();
            lblUsername = new LabelControl();
            lblServer = new LabelControl();
            tbDatabaseName = new TextEdit();
            tbDatabasePassword = new TextEdit();
            tbDatabaseUsername = new TextEdit();
            tbServer = new TextEdit();
            groupControl3 = new GroupControl();
            rtbResults = new RichTextBox();
            btnInstall = new SimpleButton();
            groupControl4 = new GroupControl();
            btnInfoSettingsApi = new SimpleButton();
            labelControl2 = new LabelControl();
            labelControl3 = new LabelControl();
            tbAPIPassword = new TextEdit();
            tbAPIUsername = new TextEdit();
            cbSelectProduct = new ComboBoxEdit();
            panelControl1 = new PanelControl();
            panelControl2 = new PanelControl();
            btnOptions = new DevExpress.XtraEditors.DropDownButton();
            popupInstallationMenu = new DevExpress.XtraBars.PopupMenu(components);
            barButtonOnlineInstall = new DevExpress.XtraBars.BarButtonItem();
            barButtonFileInstall = new DevExpress.XtraBars.BarButtonItem();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            panelControl3 = new PanelControl();
            panelControl4 = new PanelControl();
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tbPort.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tbSiteName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tbFilesLocation.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tbDatabaseName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tbDatabasePassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tbDatabaseUsername.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tbServer.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControl3).BeginInit();
            groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl4).BeginInit();
            groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tbAPIPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tbAPIUsername.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbSelectProduct.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl2).BeginInit();
            panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)popupInstallationMenu).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl3).BeginInit();
            panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl4).BeginInit();
            panelControl4.SuspendLayout();
            SuspendLayout();
            // 
            // groupControl1
            // 
            groupControl1.CaptionImageOptions.Image = (Image)resources.GetObject("groupControl1.CaptionImageOptions.Image");
            groupControl1.Controls.Add(btnInfoIIS);
            groupControl1.Controls.Add(btnSelectFolder);
            groupControl1.Controls.Add(labelControl7);
            groupControl1.Controls.Add(lblSiteName);
            groupControl1.Controls.Add(lblFilesLocation);
            groupControl1.Controls.Add(tbPort);
            groupControl1.Controls.Add(tbSiteName);
            groupControl1.Controls.Add(tbFilesLocation);
            groupControl1.Location = new Point(24, 15);
            groupControl1.Margin = new Padding(3, 2, 3, 2);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new Size(267, 120);
            groupControl1.TabIndex = 0;
            groupControl1.Text = "Ρύθμισεις IIS";
            // 
            // btnInfoIIS
            // 
            btnInfoIIS.ImageOptions.Image = (Image)resources.GetObject("btnInfoIIS.ImageOptions.Image");
            btnInfoIIS.Location = new Point(245, 0);
            btnInfoIIS.Name = "btnInfoIIS";
            btnInfoIIS.Size = new Size(22, 22);
            btnInfoIIS.TabIndex = 6;
            btnInfoIIS.Click += BtnInfoIIS_Click;
            // 
            // btnSelectFolder
            // 
            btnSelectFolder.Location = new Point(229, 29);
            btnSelectFolder.Name = "btnSelectFolder";
            btnSelectFolder.Size = new Size(22, 20);
            btnSelectFolder.TabIndex = 1;
            btnSelectFolder.Text = "...";
            btnSelectFolder.Click += BtnSelectFolder_Click;
            // 
            // labelControl7
            // 
            labelControl7.Location = new Point(17, 80);
            labelControl7.Margin = new Padding(3, 2, 3, 2);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new Size(20, 13);
            labelControl7.TabIndex = 1;
            labelControl7.Text = "Port";
            // 
            // lblSiteName
            // 
            lblSiteName.Location = new Point(17, 57);
            lblSiteName.Margin = new Padding(3, 2, 3, 2);
            lblSiteName.Name = "lblSiteName";
            lblSiteName.Size = new Size(53, 13);
            lblSiteName.TabIndex = 1;
            lblSiteName.Text = "Όνομα site";
            // 
            // lblFilesLocation
            // 
            lblFilesLocation.Location = new Point(17, 34);
            lblFilesLocation.Margin = new Padding(3, 2, 3, 2);
            lblFilesLocation.Name = "lblFilesLocation";
            lblFilesLocation.Size = new Size(91, 13);
            lblFilesLocation.TabIndex = 1;
            lblFilesLocation.Text = "Τοποθεσία αρχείων";
            // 
            // tbPort
            // 
            tbPort.Location = new Point(117, 75);
            tbPort.Margin = new Padding(3, 2, 3, 2);
            tbPort.Name = "tbPort";
            tbPort.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            tbPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            tbPort.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            tbPort.Properties.MaskSettings.Set("mask", "d");
            tbPort.Properties.MaskSettings.Set("culture", null);
            tbPort.Properties.MaskSettings.Set("valueType", null);
            tbPort.Properties.MaskSettings.Set("hideInsignificantZeros", null);
            tbPort.Properties.MaskSettings.Set("autoHideDecimalSeparator", null);
            tbPort.Size = new Size(134, 20);
            tbPort.TabIndex = 3;
            // 
            // tbSiteName
            // 
            tbSiteName.Location = new Point(117, 52);
            tbSiteName.Margin = new Padding(3, 2, 3, 2);
            tbSiteName.Name = "tbSiteName";
            tbSiteName.Size = new Size(134, 20);
            tbSiteName.TabIndex = 2;
            // 
            // tbFilesLocation
            // 
            tbFilesLocation.Location = new Point(117, 29);
            tbFilesLocation.Margin = new Padding(3, 2, 3, 2);
            tbFilesLocation.Name = "tbFilesLocation";
            tbFilesLocation.Size = new Size(111, 20);
            tbFilesLocation.TabIndex = 0;
            // 
            // groupControl2
            // 
            groupControl2.CaptionImageOptions.Image = (Image)resources.GetObject("groupControl2.CaptionImageOptions.Image");
            groupControl2.Controls.Add(btnInfoServer);
            groupControl2.Controls.Add(lblDatabaseName);
            groupControl2.Controls.Add(lblPassword);
            groupControl2.Controls.Add(lblUsername);
            groupControl2.Controls.Add(lblServer);
            groupControl2.Controls.Add(tbDatabaseName);
            groupControl2.Controls.Add(tbDatabasePassword);
            groupControl2.Controls.Add(tbDatabaseUsername);
            groupControl2.Controls.Add(tbServer);
            groupControl2.Location = new Point(298, 15);
            groupControl2.Margin = new Padding(3, 2, 3, 2);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new Size(281, 120);
            groupControl2.TabIndex = 1;
            groupControl2.Text = "Βάση Δεδομένων";
            // 
            // btnInfoServer
            // 
            btnInfoServer.ImageOptions.Image = (Image)resources.GetObject("btnInfoServer.ImageOptions.Image");
            btnInfoServer.Location = new Point(259, 0);
            btnInfoServer.Name = "btnInfoServer";
            btnInfoServer.Size = new Size(22, 22);
            btnInfoServer.TabIndex = 4;
            btnInfoServer.Click += BtnInfoServer_Click;
            // 
            // lblDatabaseName
            // 
            lblDatabaseName.Location = new Point(8, 53);
            lblDatabaseName.Margin = new Padding(3, 2, 3, 2);
            lblDatabaseName.Name = "lblDatabaseName";
            lblDatabaseName.Size = new Size(46, 13);
            lblDatabaseName.TabIndex = 1;
            lblDatabaseName.Text = "Database";
            // 
            // lblPassword
            // 
            lblPassword.Location = new Point(8, 99);
            lblPassword.Margin = new Padding(3, 2, 3, 2);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(46, 13);
            lblPassword.TabIndex = 1;
            lblPassword.Text = "Password";
            // 
            // lblUsername
            // 
            lblUsername.Location = new Point(8, 76);
            lblUsername.Margin = new Padding(3, 2, 3, 2);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new Size(48, 13);
            lblUsername.TabIndex = 1;
            lblUsername.Text = "Username";
            // 
            // lblServer
            // 
            lblServer.Location = new Point(8, 30);
            lblServer.Margin = new Padding(3, 2, 3, 2);
            lblServer.Name = "lblServer";
            lblServer.Size = new Size(32, 13);
            lblServer.TabIndex = 1;
            lblServer.Text = "Server";
            // 
            // tbDatabaseName
            // 
            tbDatabaseName.Location = new Point(106, 48);
            tbDatabaseName.Margin = new Padding(3, 2, 3, 2);
            tbDatabaseName.Name = "tbDatabaseName";
            tbDatabaseName.Size = new Size(163, 20);
            tbDatabaseName.TabIndex = 1;
            // 
            // tbDatabasePassword
            // 
            tbDatabasePassword.Location = new Point(106, 94);
            tbDatabasePassword.Margin = new Padding(3, 2, 3, 2);
            tbDatabasePassword.Name = "tbDatabasePassword";
            tbDatabasePassword.Properties.PasswordChar = '•';
            tbDatabasePassword.Size = new Size(163, 20);
            tbDatabasePassword.TabIndex = 3;
            // 
            // tbDatabaseUsername
            // 
            tbDatabaseUsername.Location = new Point(106, 71);
            tbDatabaseUsername.Margin = new Padding(3, 2, 3, 2);
            tbDatabaseUsername.Name = "tbDatabaseUsername";
            tbDatabaseUsername.Size = new Size(163, 20);
            tbDatabaseUsername.TabIndex = 2;
            // 
            // tbServer
            // 
            tbServer.Location = new Point(106, 25);
            tbServer.Margin = new Padding(3, 2, 3, 2);
            tbServer.Name = "tbServer";
            tbServer.Size = new Size(163, 20);
            tbServer.TabIndex = 0;
            // 
            // groupControl3
            // 
            groupControl3.Controls.Add(rtbResults);
            groupControl3.Dock = DockStyle.Bottom;
            groupControl3.Location = new Point(0, 361);
            groupControl3.Margin = new Padding(3, 2, 3, 2);
            groupControl3.Name = "groupControl3";
            groupControl3.Size = new Size(603, 187);
            groupControl3.TabIndex = 4;
            groupControl3.Text = "Αποτελέσματα";
            // 
            // rtbResults
            // 
            rtbResults.BackColor = SystemColors.Info;
            rtbResults.Location = new Point(5, 26);
            rtbResults.Name = "rtbResults";
            rtbResults.Size = new Size(593, 156);
            rtbResults.TabIndex = 9;
            rtbResults.Text = "";
            // 
            // btnInstall
            // 
            btnInstall.Location = new Point(263, 11);
            btnInstall.LookAndFeel.SkinMaskColor = Color.Lime;
            btnInstall.LookAndFeel.SkinMaskColor2 = Color.Lime;
            btnInstall.LookAndFeel.SkinName = "DevExpress Dark Style";
            btnInstall.LookAndFeel.UseDefaultLookAndFeel = false;
            btnInstall.Margin = new Padding(3, 2, 3, 2);
            btnInstall.Name = "btnInstall";
            btnInstall.Size = new Size(101, 29);
            btnInstall.TabIndex = 0;
            btnInstall.Text = "ΕΓΚΑΤΑΣΤΑΣΗ";
            btnInstall.Click += BtnInstall_Click;
            // 
            // groupControl4
            // 
            groupControl4.CaptionImageOptions.Image = (Image)resources.GetObject("groupControl4.CaptionImageOptions.Image");
            groupControl4.Controls.Add(btnInfoSettingsApi);
            groupControl4.Controls.Add(labelControl2);
            groupControl4.Controls.Add(labelControl3);
            groupControl4.Controls.Add(tbAPIPassword);
            groupControl4.Controls.Add(tbAPIUsername);
            groupControl4.Location = new Point(24, 8);
            groupControl4.Margin = new Padding(3, 2, 3, 2);
            groupControl4.Name = "groupControl4";
            groupControl4.Size = new Size(267, 77);
            groupControl4.TabIndex = 0;
            groupControl4.Text = "Ρύθμισεις API";
            // 
            // btnInfoSettingsApi
            // 
            btnInfoSettingsApi.ImageOptions.Image = (Image)resources.GetObject("btnInfoSettingsApi.ImageOptions.Image");
            btnInfoSettingsApi.Location = new Point(245, 0);
            btnInfoSettingsApi.Name = "btnInfoSettingsApi";
            btnInfoSettingsApi.Size = new Size(22, 22);
            btnInfoSettingsApi.TabIndex = 5;
            btnInfoSettingsApi.Click += BtnInfoSettingsApi_Click;
            // 
            // labelControl2
            // 
            labelControl2.Location = new Point(17, 55);
            labelControl2.Margin = new Padding(3, 2, 3, 2);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new Size(46, 13);
            labelControl2.TabIndex = 1;
            labelControl2.Text = "Password";
            // 
            // labelControl3
            // 
            labelControl3.Location = new Point(17, 32);
            labelControl3.Margin = new Padding(3, 2, 3, 2);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new Size(48, 13);
            labelControl3.TabIndex = 1;
            labelControl3.Text = "Username";
            // 
            // tbAPIPassword
            // 
            tbAPIPassword.Location = new Point(117, 51);
            tbAPIPassword.Margin = new Padding(3, 2, 3, 2);
            tbAPIPassword.Name = "tbAPIPassword";
            tbAPIPassword.Properties.PasswordChar = '•';
            tbAPIPassword.Size = new Size(134, 20);
            tbAPIPassword.TabIndex = 1;
            // 
            // tbAPIUsername
            // 
            tbAPIUsername.Location = new Point(117, 28);
            tbAPIUsername.Margin = new Padding(3, 2, 3, 2);
            tbAPIUsername.Name = "tbAPIUsername";
            tbAPIUsername.Size = new Size(134, 20);
            tbAPIUsername.TabIndex = 0;
            // 
            // cbSelectProduct
            // 
            cbSelectProduct.Location = new Point(214, 12);
            cbSelectProduct.Margin = new Padding(3, 2, 3, 2);
            cbSelectProduct.Name = "cbSelectProduct";
            cbSelectProduct.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            simpleContextButton1.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Center;
            simpleContextButton1.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Far;
            simpleContextButton1.Id = new Guid("440fc9ad-1bcf-45cd-85f1-d6fcab4e5757");
            simpleContextButton1.ImageOptionsCollection.ItemNormal.UseDefaultImage = true;
            simpleContextButton1.Name = "simpleContextButton1";
            cbSelectProduct.Properties.ContextButtons.Add(simpleContextButton1);
            cbSelectProduct.Size = new Size(134, 20);
            cbSelectProduct.TabIndex = 0;
            cbSelectProduct.SelectedValueChanged += CbSelectProduct_SelectedValueChanged;
            // 
            // panelControl1
            // 
            panelControl1.Appearance.BackColor = Color.Cyan;
            panelControl1.Appearance.Options.UseBackColor = true;
            panelControl1.Controls.Add(cbSelectProduct);
            panelControl1.Dock = DockStyle.Top;
            panelControl1.Location = new Point(0, 0);
            panelControl1.Margin = new Padding(3, 2, 3, 2);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(603, 40);
            panelControl1.TabIndex = 0;
            // 
            // panelControl2
            // 
            panelControl2.Controls.Add(btnOptions);
            panelControl2.Controls.Add(btnInstall);
            panelControl2.Dock = DockStyle.Top;
            panelControl2.Location = new Point(0, 284);
            panelControl2.Margin = new Padding(3, 2, 3, 2);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new Size(603, 47);
            panelControl2.TabIndex = 3;
            // 
            // btnOptions
            // 
            btnOptions.DropDownControl = popupInstallationMenu;
            btnOptions.ImageOptions.Image = (Image)resources.GetObject("btnOptions.ImageOptions.Image");
            btnOptions.Location = new Point(397, 11);
            btnOptions.Name = "btnOptions";
            btnOptions.Size = new Size(135, 29);
            btnOptions.TabIndex = 1;
            btnOptions.Text = "Εγκατάσταση";
            btnOptions.Visible = false;
            btnOptions.Click += BtnOptions_Click;
            // 
            // popupInstallationMenu
            // 
            popupInstallationMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(barButtonOnlineInstall),
                new DevExpress.XtraBars.LinkPersistInfo(barButtonFileInstall)});
            popupInstallationMenu.Manager = barManager1;
            popupInstallationMenu.Name = "popupInstallationMenu";
            // 
            // barButtonOnlineInstall
            // 
            barButtonOnlineInstall.Caption = "Online Εγκατάσταση ";
            barButtonOnlineInstall.Id = 0;
            barButtonOnlineInstall.ImageOptions.Image = (Image)resources.GetObject("barButtonOnlineInstall.ImageOptions.Image");
            barButtonOnlineInstall.ImageOptions.LargeImage = (Image)resources.GetObject("barButtonOnlineInstall.ImageOptions.LargeImage");
            barButtonOnlineInstall.Name = "barButtonOnlineInstall";
            barButtonOnlineInstall.ItemClick += BarButtonOnlineInstall_ItemClick;
            // 
            // barButtonFileInstall
            // 
            barButtonFileInstall.Caption = "Εγκατάσταση από αρχείο";
            barButtonFileInstall.Id = 1;
            barButtonFileInstall.ImageOptions.Image = (Image)resources.GetObject("barButtonFileInstall.ImageOptions.Image");
            barButtonFileInstall.ImageOptions.LargeImage = (Image)resources.GetObject("barButtonFileInstall.ImageOptions.LargeImage");
            barButtonFileInstall.Name = "barButtonFileInstall";
            barButtonFileInstall.ItemClick += BarButtonFileInstall_ItemClick;
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { barButtonOnlineInstall, barButtonFileInstall });
            barManager1.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new Size(603, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 548);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new Size(603, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 0);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new Size(0, 548);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(603, 0);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new Size(0, 548);
            // 
            // panelControl3
            // 
            panelControl3.Controls.Add(groupControl1);
            panelControl3.Controls.Add(groupControl2);
            panelControl3.Dock = DockStyle.Top;
            panelControl3.Location = new Point(0, 40);
            panelControl3.Margin = new Padding(3, 2, 3, 2);
            panelControl3.Name = "panelControl3";
            panelControl3.Size = new Size(603, 148);
            panelControl3.TabIndex = 1;
            // 
            // panelControl4
            // 
            panelControl4.Controls.Add(groupControl4);
            panelControl4.Dock = DockStyle.Top;
            panelControl4.Location = new Point(0, 188);
            panelControl4.Margin = new Padding(3, 2, 3, 2);
            panelControl4.Name = "panelControl4";
            panelControl4.Size = new Size(603, 96);
            panelControl4.TabIndex = 2;
            // 
            // UfInstallation
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelControl2);
            Controls.Add(panelControl4);
            Controls.Add(panelControl3);
            Controls.Add(panelControl1);
            Controls.Add(groupControl3);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "UfInstallation";
            Size = new Size(603, 548);
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)tbPort.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)tbSiteName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)tbFilesLocation.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)tbDatabaseName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)tbDatabasePassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)tbDatabaseUsername.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)tbServer.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControl3).EndInit();
            groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl4).EndInit();
            groupControl4.ResumeLayout(false);
            groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)tbAPIPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)tbAPIUsername.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbSelectProduct.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl2).EndInit();
            panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)popupInstallationMenu).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl3).EndInit();
            panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl4).EndInit();
            panelControl4.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
