using DevExpress.XtraEditors;
using HR.API.Installer.Helpers;
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.IISService;
using HR.API.Installer.Shared.Services.Settings;
using HR.API.Installer.Shared.Services.Validators;
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Forms.UserControlForms;

/// <summary>
/// Settings of the installation: its database connection and the API's users, written to the
/// API's appsettings.json and to the installer's own settings.
/// </summary>
public partial class UfSettings : XtraUserControl
{
    /// <summary>
    /// One instance is shared through GetInstance. Every constructor call reassigns these statics,
    /// so the latest instance owns them.
    /// </summary>
    public static UfSettings _instance;
    public static Control _OwnerControl;
    public static Form _ownerForm;

    private static UfMainForm mainForm { get; set; }
    private static SplashManager _splashManager;
    private readonly IHRApiInstallerDirector _hrApiInstallerDirector;
    private readonly IApiInstallOnIISService _apiInstallOnIISService;

    /// <summary>
    /// Returns the cached control and builds a new one only when none exists or the last one was
    /// disposed. While the cached one is alive, the arguments are ignored.
    /// </summary>
    public static UfSettings GetInstance(UfMainForm _mainForm, Control inControl, ISettingsService settingsService,
        IHRApiInstallerDirector hrApiInstallerDirector, IApiInstallOnIISService apiInstallOnIISService)
    {
        if (_instance == null || _instance.IsDisposed)
        {
            _instance = new UfSettings(_mainForm, inControl, settingsService, hrApiInstallerDirector, apiInstallOnIISService);
        }
        return _instance;
    }

    public UfSettings(UfMainForm _mainForm, Control inControl, ISettingsService settingsService,
        IHRApiInstallerDirector hrApiInstallerDirector, IApiInstallOnIISService apiInstallOnIISService)
    {
        InitializeComponent();
        mainForm = _mainForm;
        _ownerForm = _mainForm;
        _OwnerControl = inControl;
        _splashManager = new SplashManager(_ownerForm, _OwnerControl);
        _hrApiInstallerDirector = hrApiInstallerDirector;
        _apiInstallOnIISService = apiInstallOnIISService;
        rtbResults.ReadOnly = true;

        // Stored passwords are kept encrypted. They are decrypted here only to fill the text
        // boxes.
        var settings = Program.myAppSettingsConfig;
        tbServer.Text = settings.DatabaseServer;
        tbDatabaseName.Text = settings.DatabaseName;
        tbDatabaseUsername.Text = settings.DatabaseUsername;
        tbDatabasePassword.Text = settings.DatabasePassword.Decrypt();
        tbAPIUsername.Text = settings.APIUsername;
        tbAPIPassword.Text = settings.APIPassword.Decrypt();
    }

    /// <summary>
    /// Evaluated on each read, so it follows any later change to PathToInstall.
    /// </summary>
    private string ApiAppSettingsFile => Path.Combine(Program.myAppSettingsConfig.PathToInstall, "appsettings.json");

    /// <summary>
    /// Copies the text boxes into the shared settings. It must run before any check or save,
    /// because those read Program.myAppSettingsConfig rather than the controls.
    /// </summary>
    private void MapUIPropertiesToAppSettingsConfig()
    {
        var settings = Program.myAppSettingsConfig;
        settings.DatabaseServer = tbServer.Text;
        settings.DatabaseName = tbDatabaseName.Text;
        settings.DatabaseUsername = tbDatabaseUsername.Text;
        settings.DatabasePassword = tbDatabasePassword.Text;
        settings.APIUsername = tbAPIUsername.Text;
        settings.APIPassword = tbAPIPassword.Text;
    }

    /// <summary>
    /// Checks the database of the product's group; on success the settings hold the connection
    /// string that the API receives.
    /// </summary>
    private bool HasDatabaseConnection()
    {
        var productGroup = UfMainForm.ToProductGroup(Program.myAppSettingsConfig.ProductKind);
        // Passed by ref, so the call can replace the shared settings object itself.
        bool connected = _hrApiInstallerDirector.HasDatabaseConnection(productGroup, ref Program.myAppSettingsConfig);
        if (connected)
            UtilsInstaller.WriteToConsole("Επιτυχής σύνδεση με την βάση δεδομένων.", Color.Green, rtbResults);
        else
            UtilsInstaller.WriteToConsole("Αποτυχία σύνδεσης με την βάση δεδομένων.", Color.Red, rtbResults);
        return connected;
    }

    private void BtnCheckConnection_Click(object sender, EventArgs e)
    {
        MapUIPropertiesToAppSettingsConfig();
        _splashManager.SetWaiterFormAndReturn(HasDatabaseConnection);
    }

    private void BtnSave_Click(object sender, EventArgs e)
    {
        MapUIPropertiesToAppSettingsConfig();
        // Nothing is written unless the database check succeeds.
        if (!_splashManager.SetWaiterFormAndReturn(HasDatabaseConnection))
            return;

        // The site name is also the name of its application pool.
        ResultData result = _apiInstallOnIISService.SaveNewDatabaseConfigs(Program.myAppSettingsConfig, Program.myAppSettingsConfig.SiteName);
        UtilsInstaller.WriteToConsole(result.Message, result.Result ? Color.Green : Color.Red, rtbResults);
        // The installer's own settings are saved only after the API's configuration was written. A
        // failed write leaves them as they were.
        if (result.Result)
            FileService.SaveAppSettingsParameters(Application.StartupPath, Program.myAppSettingsConfig);
    }

    private void BtnMultipleUsers_Click(object sender, EventArgs e)
    {
        try
        {
            using var usersForm = new UfUsers(FileService.GetListOfSavedUsers(ApiAppSettingsFile));
            // Cancelling the dialog leaves appsettings.json and the text boxes untouched.
            if (usersForm.ShowDialog(this) != DialogResult.OK)
                return;

            var users = usersForm.Users;
            // Passwords are encrypted here, before they reach the file service.
            foreach (var user in users)
                user.PassWord = user.PassWord.Encrypt();
            // An empty list writes the default users instead.
            bool saved = users.Any()
                ? FileService.AddUsersToAppSettings(users, ApiAppSettingsFile, Program.myAppSettingsConfig, Application.StartupPath)
                : FileService.AddDefaultUsersToAppSettings(ApiAppSettingsFile, Program.myAppSettingsConfig, Application.StartupPath);
            // Reloaded from the settings after the save, because the file service receives them
            // and may change them.
            tbAPIUsername.Text = Program.myAppSettingsConfig.APIUsername;
            tbAPIPassword.Text = Program.myAppSettingsConfig.APIPassword;
            UtilsInstaller.WriteToConsole(saved ? "Οι χρήστες αποθηκεύτηκαν." : "Αποτυχία αποθήκευσης των χρηστών.",
                saved ? Color.Green : Color.Red, rtbResults);
        }
        catch (Exception ex)
        {
            // Any failure, including reading the saved users, is shown in the results box and does
            // not propagate.
            UtilsInstaller.WriteToConsole(ex.Message, Color.Red, rtbResults);
        }
    }

    private void BtnInfoDatabase_Click(object sender, EventArgs e)
    {
        var frm = new UfMessageHelperInfo(MessageInfoType.Database);
        frm.ShowDialog(this);
    }

    private void BtnInfoSettingsApi_Click(object sender, EventArgs e)
    {
        var frm = new UfMessageHelperInfo(MessageInfoType.API_SettingsAndMulti);
        frm.ShowDialog(this);
    }
}
