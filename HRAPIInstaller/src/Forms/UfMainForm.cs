/*
 * Runs the installer's main window, which switches between pages from a side menu, checks for a
 * newer installer on load, and carries the validation, IIS setup and reinstall steps that the
 * pages call. The constructor stores the injected services, applies skins, sets the title and
 * picks the visible menu items from the saved config's cold-start flag. Each menu item docks a
 * single-instance user control in the fluent container and brings it to the front. The validation,
 * IIS and reinstall methods share Program.myAppSettingsConfig, which director calls may replace by
 * ref.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using HR.API.Installer.Forms.UserControlForms;
using HR.API.Installer.Helpers;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.IISService;
using HR.API.Installer.Shared.Services.Settings;
using HR.API.Installer.Shared.Services.Updater;
using HR.API.Installer.Shared.Services.Validators;
using HR.API.Installer.Shared.Utilities;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Utils = HR.API.Installer.Shared.Utilities.Utils;

namespace HR.API.Installer.Forms;

/// <summary>
/// Represents the main form of the application.
/// </summary>
public partial class UfMainForm : FluentDesignForm
{
    /// <summary>
    /// Director that builds and validates the HRAPI description from the settings config;
    /// UfSettings also receives it.
    /// </summary>
    public readonly IHRApiInstallerDirector _hrApiInstallerDirector;
    /// <summary>
    /// Service that creates the IIS site and pushes settings changes to it.
    /// </summary>
    private readonly IApiInstallOnIISService _apiInstallOnIISService;
    private readonly ISettingsService _settingsService;
    /// <summary>
    /// Fetches update metadata and binaries; used here only for the installer's own self-update.
    /// </summary>
    public readonly IUpdateFileService _updateFileService;
    /// <summary>
    /// Stops and starts the IIS application pool; also handed to UfChooseInstallation.
    /// </summary>
    public readonly IAdminIIS _adminIIS;
    /// <summary>
    /// The interpolated string escapes braces, so {{0}} becomes a literal {0} placeholder that
    /// CheckForInstallerUPD fills through string.Format with the trimmed update version.
    /// </summary>
    public string msgSelfUpd = $"Υπάρχει διαθέσιμη νέα έκδοση του Calnenia HR API Installer (v{{0}}) και θα πρέπει να πραγματοποιηθεί η απαραίτητη{Environment.NewLine}" +
            $"αναβάθμιση.{Environment.NewLine}" +
            $"Κατά τη διάρκεια της αναβάθμισης, η παρούσα εφαρμογή θα κλείσει και θα ξανανοίξει μόλις ολοκληρωθεί η διαδικασία,{Environment.NewLine}" +
            $"στην τελευταία της πλέον έκδοση.{Environment.NewLine}" +
            $"Εάν επιθυμείτε να αναβαθμίσετε τώρα το Calnenia HR API Installer, πατήστε το κουμπί 'Yes' και περιμένετε να{Environment.NewLine}" +
            $"ολοκληρωθεί η παραπάνω διαδικασία.{Environment.NewLine}" +
            $"Εάν δεν επιθυμείτει να αναθμίσετε τώρα το Calnenia HR API Installer, πατήστε το κουμπί 'No' και η παρούσα{Environment.NewLine}" +
            $"εφαρμογή θα κλείσει";
    /// <summary>
    /// Separate look-and-feel objects for error and info message boxes, passed as the first
    /// argument to XtraMessageBox.Show.
    /// </summary>
    public DevExpress.LookAndFeel.UserLookAndFeel lookAndFeelError;
    public DevExpress.LookAndFeel.UserLookAndFeel lookAndFeelInfo;

    #region CTOR
    /// <summary>
    /// Takes its services from the caller, so every page built later shares the same instances.
    /// </summary>
    public UfMainForm(
        IHRApiInstallerDirector hrApiInstallerDirector,
        IApiInstallOnIISService apiInstallOnIISService,
        ISettingsService settingsService,
        IUpdateFileService updateFileService,
        IAdminIIS adminIIS)
    {
        // Must run before SetupFlyoutMenu below, which reads accordionControlMain and the menu
        // elements that InitializeComponent creates.
        InitializeComponent();
        
        _hrApiInstallerDirector = hrApiInstallerDirector;
        _apiInstallOnIISService = apiInstallOnIISService;
        _settingsService = settingsService;
        _updateFileService = updateFileService;
        _adminIIS = adminIIS;

        StartPosition = FormStartPosition.CenterScreen;

        // Form skins and AllowCustomLookAndFeel must be on for the per-box look-and-feel objects
        // below to affect XtraMessageBox.
        SkinManager.EnableFormSkins();

        UserLookAndFeel.Default.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
        UserLookAndFeel.Default.SetSkinStyle("Office 2010 Blue");
        XtraMessageBox.AllowCustomLookAndFeel = true;
        lookAndFeelError = new DevExpress.LookAndFeel.UserLookAndFeel(this);
        lookAndFeelError.SkinName = "svSkinMessageError";
        lookAndFeelError.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
        lookAndFeelError.SetSkinStyle("Office 2010 Blue");
        // Turning off the default look-and-feel lets this object keep its own skin name instead of
        // following UserLookAndFeel.Default.
        lookAndFeelError.UseDefaultLookAndFeel = false;

        lookAndFeelInfo = new DevExpress.LookAndFeel.UserLookAndFeel(this);
        lookAndFeelInfo.SkinName = "svSkinMessageInfo";
        lookAndFeelInfo.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
        lookAndFeelInfo.SetSkinStyle("Office 2010 Blue");
        lookAndFeelInfo.UseDefaultLookAndFeel = false;

        // The title uses the file version of the running assembly, not its assembly version.
        var fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        Text = $"CalneniaHR HR API Installer v{fileVersionInfo.FileVersion[..^2]} " +
            $"| {RuntimeInformation.OSDescription} " +
            $"| {RuntimeInformation.FrameworkDescription}";

        // Done in the constructor so the right page and menu items show before the form appears.
        SetupFlyoutMenu();
    }
    #endregion

    #region LOADS

    /// <summary>
    /// Guards the .NET runtime check so it runs only on the first Load of this form instance.
    /// </summary>
    private bool isRunningOnStartup = false;
    /// <summary>
    /// Async void event handler, so all failures are caught here and shown in an error box instead
    /// of escaping the UI thread.
    /// </summary>
    private async void UfMainForm_Load(object sender, EventArgs e)
    {
        try
        {
            if (!isRunningOnStartup)
            {
                await Program.CheckAndInstallDotNetAsync();
            }
            isRunningOnStartup = true;
            
            // Exceptions from the self-update check end up in the catch below.
            await CheckForInstallerUPD();
        }
        catch (Exception ex)
        {
            XtraMessageBox.Show(lookAndFeelError, "Σφάλμα ::" + ex.Message);
        }
    }
    #endregion

    #region Setup FlyoutMenu
    public void SetupFlyoutMenu()
    {
        // Item1 reports whether the settings file loaded and Item2 holds the parsed config.
        var loadedSettings = FileService.LoadAppSettinsConfig(Application.StartupPath);
        var success = loadedSettings.Item1;
        var appSettingsConfig = loadedSettings.Item2;
        var aInstallerItem = accordionControlMain.Elements.FirstOrDefault(x => x.Name.Equals("aInstaller"));
        // The "other" items are every child except the installer and choose-installed entries,
        // which are the settings and updater items in the designer.
        var aOthersItems = accordionControlMain.Elements.Where(x => !x.Name.Equals("aInstaller") && !x.Name.Equals("aChooseInstalledApi")).ToList();
        // If the settings fail to load or the config is null, no page is shown and the menu keeps
        // its current visibility.
        if (aInstallerItem != null && aOthersItems != null && success && appSettingsConfig != null)
        {
            // Cold start: only a new install or picking an existing one makes sense, so only those
            // two items show and the installer page opens.
            if (appSettingsConfig.IsColdStart)
            {
                ShowInstallerForm();
                aInstallerItem.Visible = true;
                aChooseInstalledApi.Visible = true;
                foreach (var item in aOthersItems)
                {
                    item.Visible = false;
                }
                return;
            }

            // After an install exists, the settings page opens and the install entries give way to
            // settings and update.
            ShowSettingsForm();
            aInstallerItem.Visible = false;
            aChooseInstalledApi.Visible = false;
            foreach (var item in aOthersItems)
            {
                item.Visible = true;
            }
        }
    }

    /// <summary>
    /// Same pattern as the other Show methods: GetInstance returns the page's single instance,
    /// which is added and docked the first time and only brought to the front later.
    /// </summary>
    public void ShowInstallerForm()
    {
        try
        {
            if (!ControlContainer.Controls.Contains(UfInstallation.GetInstance(this, ControlContainer)))
            {
                ControlContainer.Controls.Add(UfInstallation.GetInstance(this, ControlContainer));
                if (UfInstallation._instance is not null)
                {
                    UfInstallation._instance.Dock = DockStyle.Fill;
                    UfInstallation._instance.BringToFront();
                }
            }
            // Also true right after the add above, so a page just added gets BringToFront twice.
            if (ControlContainer.Controls.Contains(UfInstallation.GetInstance(this, ControlContainer)))
            {
                UfInstallation._instance?.BringToFront();
            }
        }
        catch (Exception)
        {

        }
    }

    public void ShowUpdaterForm()
    {
        try
        {
            if (!ControlContainer.Controls.Contains(UfUpdate.GetInstance(this, ControlContainer)))
            {
                ControlContainer.Controls.Add(UfUpdate.GetInstance(this, ControlContainer));
                if (UfUpdate._instance is not null)
                {
                    UfUpdate._instance.Dock = DockStyle.Fill;
                    UfUpdate._instance.BringToFront();
                }
            }
            if (ControlContainer.Controls.Contains(UfUpdate.GetInstance(this, ControlContainer)))
            {
                UfUpdate._instance?.BringToFront();
            }
        }
        catch (Exception)
        {

        }
    }

    public void ShowSettingsForm()
    {
        try
        {
            // The settings page takes the services it needs from this form.
            if (!ControlContainer.Controls.Contains(UfSettings.GetInstance(this, ControlContainer, _settingsService, _hrApiInstallerDirector, _apiInstallOnIISService)))
            {
                ControlContainer.Controls.Add(UfSettings.GetInstance(this, ControlContainer, _settingsService, _hrApiInstallerDirector, _apiInstallOnIISService));
                if (UfSettings._instance is not null)
                {
                    UfSettings._instance.Dock = DockStyle.Fill;
                    UfSettings._instance.BringToFront();
                }
            }
            if (ControlContainer.Controls.Contains(UfSettings.GetInstance(this, ControlContainer, _settingsService, _hrApiInstallerDirector, _apiInstallOnIISService)))
            {
                UfSettings._instance?.BringToFront();
            }
        }
        catch (Exception)
        {

        }
    }
    
    public void ShowChooseInstallationForm()
    {
        try
        {
            // The choose-installation page receives the IIS admin service.
            if (!ControlContainer.Controls.Contains(UfChooseInstallation.GetInstance(this, ControlContainer, _adminIIS)))
            {
                ControlContainer.Controls.Add(UfChooseInstallation.GetInstance(this, ControlContainer, _adminIIS));
                if (UfChooseInstallation._instance is not null)
                {
                    UfChooseInstallation._instance.Dock = DockStyle.Fill;
                    UfChooseInstallation._instance.BringToFront();
                }
            }
            if (ControlContainer.Controls.Contains(UfChooseInstallation.GetInstance(this, ControlContainer, _adminIIS)))
            {
                UfChooseInstallation._instance?.BringToFront();
            }
        }
        catch (Exception)
        {

        }
    }
    #endregion

    #region Flyout Menu Events
    private void AInstaller_Click(object sender, EventArgs e)
    {
        ShowInstallerForm();
    }

    private void AUpdater_Click(object sender, EventArgs e)
    {
        ShowUpdaterForm();
    }

    private void ASettings_Click(object sender, EventArgs e)
    {
        ShowSettingsForm();
    }

    private void aChooseInstalledApi_Click(object sender, EventArgs e)
    {
        ShowChooseInstallationForm();
    }
    #endregion

    #region IIS Methods
    /// <summary>
    /// Returns false with no console output when no config is loaded; otherwise the service result
    /// decides the value and the colour of the message.
    /// </summary>
    public bool AreIISConfigurationsSucceded(RichTextBox rtbResults)
    {
        if (Program.myAppSettingsConfig is null)
        {
            return false;
        }

        UtilsInstaller.WriteToConsole("Εγκατάσταση του site και ρυθμίσεις στον IIS...", Color.Black, rtbResults);
        var result = _apiInstallOnIISService.Start(Program.myAppSettingsConfig);
        if (result.Result)
        {
            UtilsInstaller.WriteToConsole(result.Message, Color.Green, rtbResults);
        }
        else
        {
            UtilsInstaller.WriteToConsole(result.Message, Color.Red, rtbResults);
        }
        return result.Result;
    }

    /// <summary>
    /// Re-installs or updates the HRAPI by performing the following steps:
    /// 1. Closes/opens the IIS pool site.
    /// 2. Moves the HRAPI folder from the temporary folder to the wwwroot folder.
    /// 3. Makes the necessary IIS configurations.
    /// 4. Updates the AppSettingsConfig.
    /// </summary>
    /// <param name="destinationPath">The destination path of the HRAPI folder.</param>
    /// <param name="rtbResults">The rich text box to display the results.</param>
    /// <param name="updFileVersion">The version of the update file.</param>
    /// <returns>True if the re-installation or update is successful, otherwise false.</returns>
    public async Task<bool> ReInstallHRAPI(string destinationPath, RichTextBox rtbResults, string updFileVersion = null)
    {
        // Every return path, including the finally block's flow, resets the wait cursor.
        UseWaitCursor = true;

        bool hasExceptions = false;
        ResultData iisSiteHRAPIResult;

        try
        {
            // Fixed pauses around stopping the pool give IIS time before and after the state
            // change.
            await Task.Delay(2000); //to close the pool site

            iisSiteHRAPIResult = _adminIIS.OpenClosePoolSite(false, Program.myAppSettingsConfig);
            // A null result counts as a failed stop, which leads to the else branch below.
            bool iisSiteHRAPIClosed = iisSiteHRAPIResult != null && iisSiteHRAPIResult.Result;

            await Task.Delay(4000);

            if (iisSiteHRAPIClosed)
            {
                UtilsInstaller.WriteToConsole(iisSiteHRAPIResult.Message, Color.Black, rtbResults);

                //Μετακίνηση του φακέλου HRAPI από τον προσωρινό φακελο στο wwwroot
                if (!TryMoveAPIFromTempFolderToWwwRoot(destinationPath, rtbResults))
                {
                    hasExceptions = true;
                    UseWaitCursor = false;
                    return false;
                }

                //Update AppSettings στον IIS
                iisSiteHRAPIResult = _apiInstallOnIISService.EditAppSettingsChangesOnIIS(Program.myAppSettingsConfig);

                // Only an explicit false result fails here; a null result lets the reinstall
                // continue.
                if (iisSiteHRAPIResult != null && !iisSiteHRAPIResult.Result)
                {
                    hasExceptions = true;
                    UseWaitCursor = false;
                    return false;
                }

                //Update AppSettingsConfig on disk
                HRAPI hrapi = null!;
                // GetApiAfterInstalled may replace Program.myAppSettingsConfig through ref; a
                // returned HRAPI that is invalid fails the run, while a null one does not.
                if (Program.myAppSettingsConfig != null)
                {
                    hrapi = _hrApiInstallerDirector.GetApiAfterInstalled(ref Program.myAppSettingsConfig);
                    if (hrapi != null && !hrapi.IsValid)
                    {
                        hasExceptions = true;
                        UseWaitCursor = false;
                        return false;
                    }
                }

                // Rebuilds the menu from the settings file and shows the settings page once the
                // files and IIS settings are in place.
                SetupFlyoutMenu();
                ShowSettingsForm();
            }
            else
            {
                // The failure message replaces the box's text and is then written again in red
                // through WriteToConsole.
                rtbResults.Text = iisSiteHRAPIResult != null ? iisSiteHRAPIResult.Message : string.Empty;
                UtilsInstaller.WriteToConsole(rtbResults.Text, Color.Red, rtbResults);
                hasExceptions = true;
                UseWaitCursor = false;
                // Always false here, because this branch runs only when the result was null or
                // false.
                return iisSiteHRAPIResult != null && iisSiteHRAPIResult.Result;
            }
        }
        finally
        {
            // Runs after every return above and after exceptions, so the pool is always started
            // again and settings are always saved.
            await Task.Delay(2000); //to open again the pool site

            //Open pool site
            iisSiteHRAPIResult = _adminIIS.OpenClosePoolSite(true, Program.myAppSettingsConfig);

            await Task.Delay(3000);

            bool iisSiteHRAPIOpen = iisSiteHRAPIResult != null && iisSiteHRAPIResult.Result;

            //Compere the versions
            var calneniaAPIHRdll = Path.Combine(destinationPath, "CalneniaHR.API.dll");
            var calneniaAPIHRexe = Path.Combine(destinationPath, "CalneniaHR.API.exe");

            var calneniaAPIdllfileVersion = File.Exists(calneniaAPIHRdll) ? FileVersionInfo.GetVersionInfo(calneniaAPIHRdll).FileVersion : null;
            var calneniaAPIexefileVersion = File.Exists(calneniaAPIHRexe) ? FileVersionInfo.GetVersionInfo(calneniaAPIHRexe).FileVersion : null;

            bool calneniaAPIdllIsUpdated = false;
            bool calneniaAPIexeIsUpdated = false;

            // The comparison runs only when the dll exists; if it is missing, the files are not
            // flagged here.
            if (calneniaAPIdllfileVersion != null)
            {
                calneniaAPIdllIsUpdated = Utils.AreVersionsEqual(updFileVersion, calneniaAPIdllfileVersion);
                // The exe version is null when the exe is missing; how that compares is left to
                // Utils.AreVersionsEqual.
                calneniaAPIexeIsUpdated = Utils.AreVersionsEqual(updFileVersion, calneniaAPIexefileVersion);

                if (!calneniaAPIdllIsUpdated || !calneniaAPIexeIsUpdated)
                {
                    hasExceptions = true;
                    UtilsInstaller.WriteToConsole($"Σφάλμα κατά την αντικατάσταση αρχείων. Ορισμένα αρχεία δεν αναβαθμίστηκαν σωστά.", Color.Red, rtbResults);
                }
            }

            // A null result also counts as a pool that did not start, and its message is written
            // as null.
            if (!iisSiteHRAPIOpen)
            {
                hasExceptions = true;
                UtilsInstaller.WriteToConsole(iisSiteHRAPIResult?.Message, Color.Red, rtbResults);
            }
            else
            {
                UtilsInstaller.WriteToConsole(iisSiteHRAPIResult?.Message, Color.Black, rtbResults);
            }

            // The outcome box appears on every path, including early returns where the try block
            // already wrote its own error.
            if (hasExceptions)
            {
                XtraMessageBox.Show("Αποτυχία εγκατάσταση κατά την αναβάθμιση.", "Αποτυχία εγκατάσταση");
            }
            else
            {
                XtraMessageBox.Show("Το Calnenia HR API εγκαταστάθηκε με επιτυχία.", "Επιτυχής εγκατάσταση");
            }

            // The config is saved to the startup path whether the reinstall succeeded or not.
            FileService.SaveAppSettingsParameters(Application.StartupPath, Program.myAppSettingsConfig);
        }

        // Reached only when the try block completed without returning.
        UseWaitCursor = false;
        // Reached only when the try finishes without returning. False when finally found files
        // that were not updated or a pool that did not reopen.
        return !hasExceptions;
    }

    /// <summary>
    /// Calls FileService.MoveDir with the destination path and the HRAPI folder under the startup
    /// path, echoing its message in green or red and returning its result.
    /// </summary>
    public bool TryMoveAPIFromTempFolderToWwwRoot(string destinationPath, RichTextBox rtbResults)
    {
        UtilsInstaller.WriteToConsole("Αντιγράφεται ο φάκελος 'HRAPI' από τον προσωρινό φάκελο στο wwwroot...", Color.Black, rtbResults);
        ResultData moveResult = FileService.MoveDir(destinationPath, Path.Combine(Application.StartupPath, "HRAPI"));
        if (moveResult.Result)
        {
            UtilsInstaller.WriteToConsole(moveResult.Message, Color.Green, rtbResults);
        }
        else
        {
            UtilsInstaller.WriteToConsole(moveResult.Message, Color.Red, rtbResults);
        }
        return moveResult.Result;
    }
    #endregion

    /// <summary>
    /// Thin public entry that only delegates to TryToDoPreliminaryAndLogicChecks.
    /// </summary>
    public bool DoPreliminaryAndValidations(ProductKind _selectedProductKind, RichTextBox rtbResults)
    {
        return TryToDoPreliminaryAndLogicChecks(_selectedProductKind, rtbResults);
    }


    /// <summary>
    /// Validate that the HRAPI can be installed in PC
    /// </summary>
    public bool TryToDoPreliminaryAndLogicChecks(ProductKind _selectedProductKind, RichTextBox rtbResults)
    {
        // Maps the chosen product to its product group, which is what the director needs.
        var apiType = ToProductGroup(_selectedProductKind);

        // The results box stays read-only for the user, so it is unlocked only while its text is
        // cleared.
        rtbResults.ReadOnly = false;
        rtbResults.Text = string.Empty;
        rtbResults.ReadOnly = true;
        rtbResults.ForeColor = Color.Black;

        HRAPI hrapi = null!;
        // With no loaded config, hrapi stays null and the method returns false with the box left
        // empty.
        if (Program.myAppSettingsConfig != null)
        {
            // GetApi may update Program.myAppSettingsConfig through ref, and the result is saved
            // at once, before validity is checked.
            hrapi = _hrApiInstallerDirector.GetApi(apiType, ref Program.myAppSettingsConfig);
            FileService.SaveUserParameters(Application.StartupPath, Program.myAppSettingsConfig);
            // Only an invalid HRAPI writes its error message in red; a null one returns false
            // silently.
            if (hrapi != null && !hrapi.IsValid)
            {
                rtbResults.ReadOnly = false;
                rtbResults.Text = Environment.NewLine + hrapi.GetErrorMessage();
                rtbResults.ReadOnly = true;
                rtbResults.ForeColor = Color.Red;
            }
        }
        //actions for all products
        return hrapi != null && hrapi.IsValid;
    }

    /// <summary>
    /// The product group, and so the database engine, of each product kind.
    /// </summary>
    public static ProductGroup ToProductGroup(ProductKind productKind)
    {
        // ESS, and any kind not listed, falls back to the ESS group.
        return productKind switch
        {
            ProductKind.Pylon => ProductGroup.PylonHRM_MSSQL,
            ProductKind.ScanHRMS => ProductGroup.ScanHRMS_ORACLE,
            ProductKind.PremiumHRM => ProductGroup.PremiumHRM_MSSQL,
            ProductKind.HCM => ProductGroup.HCM_MSSQL,
            ProductKind.HCMO => ProductGroup.HCM_ORACLE,
            ProductKind.SHR => ProductGroup.SHR_MSSQL,
            _ => ProductGroup.ESS,
        };
    }

    /// <summary>
    /// Offers a newer installer version, either starting the downloaded installer or closing the
    /// application if the user declines.
    /// </summary>
    private async Task CheckForInstallerUPD()
    {
        //periment for 1 second, this is because the pop up messagebox max the main form and rendering a transparent form not attached at main.
        await Task.Delay(1000);

        try
        {
            // The wait cursor is reset in finally even when the update lookup throws, and the
            // exception reaches the Load handler.
            UseWaitCursor = true;
            //Get for thw lastes update file
            var updFile = await _updateFileService.GetUpdateFile(Program.myAppSettingsConfig, UpdateType.HRAPI_Installer, SetupActions.IsUpdate);
            // A prompt appears only for an update file whose status is On; a missing file or any
            // other status does nothing.
            if (updFile != null && updFile.Status == (int)UpdateStatusType.On)
            {
                // The version shown drops its last two characters, as in the window title.
                if (XtraMessageBox.Show(lookAndFeelInfo, string.Format(msgSelfUpd, updFile.Version[..^2]), "Ενημέρωση", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    bool downloaded = false;

                    //to assure we are async...
                    downloaded = await _updateFileService.GetUpdateBinary(Application.StartupPath, updFile, UpdateType.HRAPI_Installer);

                    if (downloaded)
                    {
                        // Starts the installer executable named by Utils.HRInstaller from the
                        // startup path; this form is not closed here.
                        Process.Start(Path.Combine(Application.StartupPath, Utils.HRInstaller));
                    }
                    // Returns after Yes whether or not the download succeeded, so Application.Exit
                    // below runs only when the user answers No.
                    return;
                }

                // Declining the update closes the whole application.
                Application.Exit();
            }
        }
        finally
        {
            UseWaitCursor = false;
        }
    }
}
