/*
 * Runs the update flows of the updater view and the main form against a local UpdateServer that
 * serves packages. Installations are set up by Env.ConnectedInstallation. Private async methods
 * such as CheckForUPD and CheckForInstallerUPD are found by reflection and awaited, while Ui.Run
 * answers the prompts and collects their texts. Forget clears earlier downloads from the startup
 * path before each run, so a package left by another run cannot be picked up.
 */
using DevExpress.XtraEditors;
using HR.API.Installer.Forms;
using HR.API.Installer.Forms.UserControlForms;
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.IISService;
using HR.API.Installer.Shared.Utilities;
using System.Diagnostics;
using System.Reflection;

namespace HRAPIInstaller.Tests;

/// <summary>
/// The update jobs against the update-service stand-in and its self-extracting packages.
/// </summary>
public class UpdateTests
{
    /// <summary>
    /// Calls a private parameterless instance method and returns its Task so the test can await it.
    /// </summary>
    static Task Invoke(object owner, string method) =>
        (Task)owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, null);

    /// <summary>
    /// Each name is resolved under the startup path and removed whether it is a folder with its
    /// contents or a file.
    /// </summary>
    static void Forget(params string[] paths)
    {
        foreach (var path in paths.Select(p => Path.Combine(Env.StartupPath, p)))
        {
            if (Directory.Exists(path)) Directory.Delete(path, true);
            if (File.Exists(path)) File.Delete(path);
        }
    }

    [Fact]
    public void ApiUpdateMovesTheNewerPackageIntoTheSiteAndRestartsIt()
    {
        using var server = new UpdateServer();
        var installation = Env.ConnectedInstallation("1.0.0.0");
        // The 55 files are above the 50-file minimum that the post-install check requires.
        server.AddPackage(19004, "2.0.0.0", Env.ApiFolder(Env.NewDir(), "2.0.0.0", 55));
        Forget("HRAPI", Utils.HRAPIupd);

        var dialogs = Ui.Run(async () =>
        {
            Env.Start(installation).ShowUpdaterForm();
            await Invoke(UfUpdate._instance, "CheckForUPD");
            await Invoke(UfUpdate._instance, "CheckForUPD");
        }, DialogResult.Yes, DialogResult.OK, DialogResult.OK);

        Assert.Equal(new[] { "Βρέθηκε νέα έκδοση HRAPI. Θέλετε να γίνει ενημέρωση;", "Το Calnenia HR API εγκαταστάθηκε με επιτυχία.",
            "Δεν υπάρχει νεότερη έκδοση." }, dialogs);
        Assert.Equal("2.0.0.0", FileService.GetFileVersion(Path.Combine(installation.PathToInstall, "CalneniaHR.API.exe")));
        var apiSettings = FileService.GetApiSettings(installation.PathToInstall);
        // The update keeps the audience from Utils and the installation's own encrypted connection
        // string.
        Assert.Equal(Utils.GetAudience(), apiSettings.JWT.ValidAudience);
        Assert.Equal(Env.OracleConnString, apiSettings.Backend.ConnString.Decrypt());
        // The pool is running again after the update.
        Assert.True(new AdminIIS().IsApplicationPoolRunning("hrapi"));

        // A step that fails is a failed update: a file that cannot be replaced (a link into a
        // folder that is not there), the API's settings file missing, too few files in the site.
        string package = server.AddPackage(19004, "2.0.0.0", Env.ApiFolder(Env.NewDir(), "2.0.0.0", 3));
        foreach (var spoil in new Action<string>[] {
            folder => { File.Delete(Path.Combine(folder, "file2.txt")); Process.Start("ln", $"-s /missing/file2.txt \"{folder}/file2.txt\"").WaitForExit(); },
            folder => File.Delete(Path.Combine(folder, "appsettings.json")),
            folder => Array.ForEach(Directory.GetFiles(folder, "file*.txt"), File.Delete) })
        {
            // Each spoil gets its own fresh installation, and leftovers are forgotten so the
            // package is downloaded again.
            var failing = Env.ConnectedInstallation("1.0.0.0");
            spoil(failing.PathToInstall);
            Forget("HRAPI", Utils.HRAPIupd);
            dialogs = Ui.Run(async () =>
            {
                Env.Start(failing).ShowUpdaterForm();
                await Invoke(UfUpdate._instance, "CheckForUPD");
            }, DialogResult.Yes, DialogResult.OK);
            Assert.Equal("Αποτυχία εγκατάσταση κατά την αναβάθμιση.", dialogs.Last());
        }

        // A package listed whose file is gone when it is downloaded, clicked as the user does:
        // the results box tells it and the site is left as it was.
        var notDownloaded = Env.ConnectedInstallation("1.0.0.0");
        // A sorted snapshot of each file's name and content, used to compare the site before and
        // after.
        Func<string> siteFiles = () => string.Join("|", Directory.GetFiles(notDownloaded.PathToInstall).OrderBy(f => f)
            .Select(f => f + ":" + Convert.ToBase64String(File.ReadAllBytes(f))));
        string before = siteFiles();
        Forget("HRAPI", Utils.HRAPIupd);
        dialogs = Ui.Run(async () =>
        {
            Env.Start(notDownloaded).ShowUpdaterForm();
            _ = UfUpdate._instance.Handle;
            Ui.Click(Ui.Field<SimpleButton>(UfUpdate._instance, "btnCheckForUpdate"));
            // Waits up to 20 seconds for the results box to show the missing-file message.
            await Ui.Until(() => Ui.Field<RichTextBox>(UfUpdate._instance, "rtbResults").Text == "Το αρχείο δεν υπάρχει ή είναι μικρότερο από 5MB.", 20);
        }, (Action<Form>)(form => { File.Delete(package); form.DialogResult = DialogResult.Yes; }));
        Assert.Equal("Βρέθηκε νέα έκδοση HRAPI. Θέλετε να γίνει ενημέρωση;", Assert.Single(dialogs));
        // The site's files and contents are unchanged.
        Assert.Equal(before, siteFiles());

        // A check that fails, clicked as the user does, shows its error.
        using var sqlServer = new SqlServer();
        var pylon = Env.ConnectedInstallation();
        (pylon.ProductKind, pylon.DatabaseServer, pylon.DatabasePassword) = (ProductKind.Pylon, sqlServer.Server, "wrong");
        bool answered = false;
        dialogs = Ui.Run(async () =>
        {
            Env.Start(pylon).ShowUpdaterForm();
            _ = UfUpdate._instance.Handle;
            Ui.Click(Ui.Field<SimpleButton>(UfUpdate._instance, "btnCheckForUpdate"));
            // Waits until the single error dialog has been answered.
            await Ui.Until(() => answered, 20);
        }, (Action<Form>)(form => { answered = true; form.DialogResult = DialogResult.OK; }));

        Assert.StartsWith("Σφάλμα ::Login failed", Assert.Single(dialogs));
    }

    [Fact]
    public void NewerInstallerIsOfferedWithItsVersionThenDownloadedAndStarted()
    {
        using var server = new UpdateServer();
        var installation = Env.ConnectedInstallation();
        string content = Env.NewDir();
        File.WriteAllText(Path.Combine(content, "installer-marker.txt"), "new installer");
        // Packs only a marker file as version 9.9.9.0.
        string package = server.AddPackage(19005, "9.9.9.0", content);
        Forget("HRAPI", Utils.HRInstaller);

        var dialogs = Ui.Run(async () =>
        {
            await Invoke(Env.Start(installation), "CheckForInstallerUPD");
            // The marker appearing under HRAPI in the startup path shows that the downloaded
            // package was run.
            await Ui.Until(() => File.Exists(Path.Combine(Env.StartupPath, "HRAPI", "installer-marker.txt")));
        }, DialogResult.Yes);

        // The prompt shows the version in three parts.
        Assert.Contains("(v9.9.9)", Assert.Single(dialogs));
        // The downloaded installer file is byte for byte the published package.
        Assert.Equal(File.ReadAllBytes(package), File.ReadAllBytes(Path.Combine(Env.StartupPath, Utils.HRInstaller)));
    }
}
