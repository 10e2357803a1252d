/*
 * Lets the user update the installed HRAPI either from a downloaded update file or from a locally
 * chosen zip, showing progress and errors in the read-only results box. Both paths end in the main
 * form's ReInstallHRAPI. Instances are shared through GetInstance, and each construction replaces
 * the static owner references and splash manager.
 */
using DevExpress.XtraEditors;
using HR.API.Installer.Extensions;
using HR.API.Installer.Helpers;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.Updater;
using HR.API.Installer.Shared.Utilities;
using System.Diagnostics;

namespace HR.API.Installer.Forms.UserControlForms;

public partial class UfUpdate : XtraUserControl
{
    public static UfUpdate _instance;
    public static Control _OwnerControl;
    public static Form _ownerForm;

    private static UfMainForm mainForm { get; set; }
    private static SplashManager _splashManager;
    private readonly IUpdateFileService _updateFileService;
    /// <summary>
    /// Returns the cached control and builds a new one only when none exists or the previous one
    /// was disposed, so the arguments are ignored on later calls.
    /// </summary>
    public static UfUpdate GetInstance(UfMainForm _mainForm, Control inControl)
    {
        if (_instance == null || _instance.IsDisposed) { _instance = new UfUpdate(_mainForm, inControl); }
        return _instance;
    }

    public UfUpdate(UfMainForm _mainForm, Control inControl)
    {
        InitializeComponent();
        mainForm = _mainForm;
        _ownerForm = _mainForm;
        _OwnerControl = inControl;
        _splashManager = new SplashManager(_ownerForm, _OwnerControl);
        // The update service comes from the main form rather than from the container, so the main
        // form must have set it before this control is built.
        _updateFileService = mainForm._updateFileService;
        rtbResults.ReadOnly = true;
    }

    private async Task CheckForUPD()
    {
        UpdateFile updFile = await _updateFileService.GetUpdateFile(Program.myAppSettingsConfig, UpdateType.HRAPI, SetupActions.IsUpdate);
        // A null result, or any status other than On, falls through to the "no newer version"
        // message.
        if (updFile != null && updFile.Status == (int)UpdateStatusType.On)
        {
            var result = XtraMessageBox.Show("Βρέθηκε νέα έκδοση HRAPI. Θέλετε να γίνει ενημέρωση;", "Ενημέρωση", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                bool downloaded = false;
                rtbResults.Text = $"Λήψη αρχείων...";
                try
                {
                    downloaded = await _updateFileService.GetUpdateBinary(Application.StartupPath, updFile, UpdateType.HRAPI);
                    string HRAPIupdpath = Path.Combine(Application.StartupPath, Utils.HRAPIupd);
                    FileInfo fInfo = new FileInfo(HRAPIupdpath);
                    // A failed download counts as size 0, so the file length is never read in that
                    // case. 5_242_880 bytes is 5 × 1024 × 1024, the 5MB minimum named in the
                    // message.
                    long FileSize = downloaded ? fInfo.Length : 0;
                    if (FileSize == 0 || FileSize < 5_242_880)
                    {
                        Exception er = new Exception(@"Το αρχείο δεν υπάρχει ή είναι μικρότερο από 5MB.");
                        rtbResults.Text = er.Message;
                        // The catch below in this same method catches this throw, writes the same
                        // message again, and ends the method without reinstalling.
                        throw er;
                    }
                    else
                    {
                        rtbResults.Text = "Έναρξη εγκατάστασης..." + Environment.NewLine;
                        // The downloaded file is started but not waited on, so ReInstallHRAPI runs
                        // while that process may still be working.
                        Process.Start(HRAPIupdpath);
                        await mainForm.ReInstallHRAPI(Program.myAppSettingsConfig.PathToInstall, rtbResults, updFile.Version);            
                    }
                }
                catch (Exception ex)
                {
                    rtbResults.Text = ex.Message;
                }
            }
        }
        else
        {
            XtraMessageBox.Show($"Δεν υπάρχει νεότερη έκδοση.", "Ενημέρωση", MessageBoxButtons.OK);
            return;
        }
    }

    private void btnCheckForUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            // BeginInvoke queues the lambda on the UI thread as an async void delegate, so its
            // inner catch is what reports failures of the splash-wrapped check. The outer catch
            // only sees errors raised while queuing.
            BeginInvoke(new Action(async () =>
            {
                try
                {
                    await _splashManager.SetWaiterFormAndTask(CheckForUPD);
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show("Σφάλμα ::" + ex.Message);
                }
            }));
        }
        catch (Exception ex)
        {
            XtraMessageBox.Show("Σφάλμα ::" + ex.Message);
        }
    }

    private OpenFileDialog openFileDialog;
    private async void btnFileUpdate_Click(object sender, EventArgs e)
    {
        if (openFileDialog == null)
        {
            openFileDialog = new OpenFileDialog()
            {
                InitialDirectory = Application.StartupPath,
                RestoreDirectory = true,
                Title = "Επιλογή Αρχείου",
                DefaultExt = "zip",
                Filter = "zip files (*.zip)|*.zip",
                CheckFileExists = true,
                CheckPathExists = true,
                Multiselect = false
            };
        }

        if (openFileDialog.ShowDialog() == DialogResult.OK)
        {
            try
            {
                FileService.Unzip(openFileDialog.FileName);
                // A null version is passed here, unlike the download path, which passes the update
                // file's version.
                await mainForm.ReInstallHRAPI(Program.myAppSettingsConfig.PathToInstall, rtbResults, null);
            }
            catch (Exception ex)
            {
                rtbResults.Text = ex.Message;
            }
        }
    }
}
