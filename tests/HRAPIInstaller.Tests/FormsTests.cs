/*
 * Drives the installer's main window and its views on the UI thread that Ui.Run provides. Each
 * test starts the program through Env.Start, reaches the views through their static _instance
 * fields, sets their designer fields by reflection and clicks buttons through Ui.Click. Ui.Run
 * answers each modal dialog in the order given and returns the dialog texts for the assertions.
 * Results boxes, visible menu entries, saved files, the registry and the IIS configuration file
 * named by IIS_APPHOST_CONFIG are checked as well. Some tests call Ui.Run twice so that the second
 * start sees what the first one saved.
 */
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using HR.API.Installer;
using HR.API.Installer.Forms;
using HR.API.Installer.Forms.UserControlForms;
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Utilities;
using Microsoft.Win32;
using System.Reflection;
using System.Xml.Linq;

namespace HRAPIInstaller.Tests;

/// <summary>
/// The installer's jobs through its window and views, with the dialogs answered as a user would.
/// </summary>
public class FormsTests
{
    /// <summary>
    /// Reads the main form's private accordion by its field name and yields the captions of the
    /// visible elements in its Elements collection, in order. Menu switches can then be compared as
    /// one string sequence.
    /// </summary>
    static IEnumerable<string> VisibleMenu(UfMainForm main) =>
        Ui.Field<AccordionControlElement>(main, "accordionControlMain").Elements.Where(e => e.Visible).Select(e => e.Text);

    /// <summary>
    /// Builds a fresh help view for the given type and reads its memo. This gives the expected text
    /// that the help dialogs opened by the info buttons are compared with.
    /// </summary>
    static string HelpText(MessageInfoType type) => Ui.Field<MemoEdit>(new UfMessageHelperInfo(type), "memInfo").Text;

    [Fact]
    public void DotNetCheckAtStartAsksToInstallUntilTheUserCancels()
    {
        // Each shared framework gets its own subkey under this path, and the version is a value
        // name under it. Writing 8.0.11 under both the runtime and the ASP.NET Core framework lets
        // the first check pass.
        const string sharedFx = @"SOFTWARE\dotnet\Setup\InstalledVersions\x64\sharedfx\";
        foreach (var framework in new[] { "Microsoft.NETCore.App", "Microsoft.AspNetCore.App" })
            using (var key = Registry.LocalMachine.CreateSubKey(sharedFx + framework))
                key.SetValue("8.0.11", 1, RegistryValueKind.DWord);
        // With both frameworks present the check opens no modal dialog, so Ui.Run returns an empty
        // list.
        Assert.Empty(Ui.Run(async () => { Env.Start(); await Program.CheckAndInstallDotNetAsync(); }));

        // Deletes the whole dotnet key, and passing false means no error if it is already gone.
        // With no framework left, the same check now prompts.
        Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\dotnet", false);
        // The answers go in order: Yes to the install prompt, OK to the message after the attempt,
        // No to the repeated prompt and OK to the closing notice.
        var dialogs = Ui.Run(async () => { Env.Start(); await Program.CheckAndInstallDotNetAsync(); },
            DialogResult.Yes, DialogResult.OK, DialogResult.No, DialogResult.OK);

        // Four dialogs show that the prompt came back exactly once before the No was given.
        Assert.Equal(4, dialogs.Count);
        Assert.StartsWith("Η εφαρμογή απαιτεί εγκατάσταση .NET 8", dialogs[0]);
        Assert.StartsWith("Σφάλμα: ", dialogs[1]);
        // The second prompt has the same text as the first, so the check loops on the same
        // question.
        Assert.Equal(dialogs[0], dialogs[2]);
        Assert.Equal("Η εφαρμογή απαιτεί .NET 8. Η εκτέλεση ακυρώθηκε.", dialogs[3]);
    }

    [Fact]
    public void ColdStartShowsTheInstallationViewWhoseLabelsFollowTheProduct()
    {
        // No answers are given, so a modal dialog opened here would get Cancel and show up as an
        // unexpected entry.
        Ui.Run(async () =>
        {
            var main = Env.Start();
            // Only the product and version prefix up to the separator is pinned; the rest of the
            // title may vary.
            Assert.StartsWith("CalneniaHR HR API Installer v1.0.0 |", main.Text);
            // A cold start shows only the two installation entries.
            Assert.Equal(new[] { "Νέα Εγκατάσταση", "Υπάρχουσα Εγκατάσταση" }, VisibleMenu(main));
            var view = UfInstallation._instance;
            // The installation view is the control placed in the main form's container.
            Assert.Contains(view, main.ControlContainer.Controls.Cast<Control>());

            var combo = Ui.Field<ComboBoxEdit>(view, "cbSelectProduct");
            var server = Ui.Field<LabelControl>(view, "lblServer");
            var database = Ui.Field<LabelControl>(view, "lblDatabaseName");
            // The product list holds seven entries and starts on Pylon's description string.
            Assert.Equal(7, combo.Properties.Items.Count);
            Assert.Equal(ProductKind.Pylon.ToDescriptionString(), combo.Text);
            // Changing the product relabels the server and database captions. ScanHRMS asks for
            // host:port and a service name or SID, while HCM goes back to Server and Database.
            combo.SelectedItem = ProductKind.ScanHRMS.ToDescriptionString();
            Assert.Equal(("Host:Port", "ServiceName or SID"), (server.Text, database.Text));
            combo.SelectedItem = ProductKind.HCM.ToDescriptionString();
            Assert.Equal(("Server", "Database"), (server.Text, database.Text));
        });
    }

    [Fact]
    public void InfoButtonsOpenTheirHelpTexts()
    {
        var texts = new List<string>();
        // Each help dialog is read and closed by this action. The three copies passed below match
        // the three clicks in order.
        Action<Form> read = form => { texts.Add(Ui.Field<MemoEdit>(form, "memInfo").Text); form.Close(); };
        Ui.Run(async () =>
        {
            Env.Start();
            // Each click opens a modal help form. Ui.Run's timer reads and closes it before the
            // next click's form appears, so the texts stay in click order.
            foreach (var button in new[] { "btnInfoServer", "btnInfoIIS", "btnInfoSettingsApi" })
                Ui.Click(Ui.Field<SimpleButton>(UfInstallation._instance, button));
        }, read, read, read);

        // Comparing with freshly built help views pins the mapping from button to type: server to
        // Database, IIS to IIS, and settings API to API_Settings.
        Assert.Equal(new[] { HelpText(MessageInfoType.Database), HelpText(MessageInfoType.IIS), HelpText(MessageInfoType.API_Settings) }, texts);
        // Rules out a pass where both sides are empty.
        Assert.All(texts, text => Assert.NotEmpty(text));
    }

    [Fact]
    public void InstallAsksForEveryFieldOffersTheSavedValuesThenRunsTheChecks()
    {
        Env.NewIis();
        RichTextBox results = null;
        var dialogs = Ui.Run(async () =>
        {
            Env.Start();
            // Only the site name is filled, so the install stops at the all-fields check after the
            // hosting bundle prompt.
            Ui.Field<TextEdit>(UfInstallation._instance, "tbSiteName").Text = "hrapi";
            Ui.Click(Ui.Field<SimpleButton>(UfInstallation._instance, "btnInstall"));
            // The saved user-parameters file showing up in the startup path shows that the Yes to
            // the save question was acted on.
            await Ui.Until(() => FileService.IsUserParametersFileExist(Env.StartupPath));
            results = Ui.Field<RichTextBox>(UfInstallation._instance, "rtbResults");
        }, DialogResult.Yes, DialogResult.OK, DialogResult.Yes);
        // The answers were Yes to the hosting bundle prompt, OK to the message after the attempt
        // and Yes to saving the partial values.
        Assert.StartsWith("Η εφαρμογή απαιτεί εγκατάσταση .NET 8 Hosting Bundle", dialogs[0]);
        Assert.StartsWith("Σφάλμα κατα την εγκατάσταση του .NET 8 Hosting Bundle", dialogs[1]);
        Assert.Equal("Παρακαλώ συμπληρώστε όλα τα πεδία. Θέλετε να αποθηκεύσετε τις τιμές για μελλοντική χρήση;", dialogs[2]);
        // The results box repeats the requirement without the save question.
        Assert.Equal("Παρακαλώ συμπληρώστε όλα τα πεδία", results.Text);

        dialogs = Ui.Run(async () =>
        {
            // With fresh set to false the program starts over the saved file. The first dialog
            // asks whether to load it, and Yes restores the site name checked next.
            Env.Start(fresh: false);
            var view = UfInstallation._instance;
            Assert.Equal("hrapi", Ui.Field<TextEdit>(view, "tbSiteName").Text);
            // Fills every remaining field, with a new empty directory as the files location.
            foreach (var (field, value) in new[] { ("tbFilesLocation", Env.NewDir()), ("tbPort", "8081"), ("tbServer", "sqlhost"),
                ("tbDatabaseName", "payroll"), ("tbDatabaseUsername", "sa"), ("tbDatabasePassword", "secret"),
                ("tbAPIUsername", "api"), ("tbAPIPassword", "apipass") })
                Ui.Field<TextEdit>(view, field).Text = value;
            results = Ui.Field<RichTextBox>(view, "rtbResults");
            Ui.Click(Ui.Field<SimpleButton>(view, "btnInstall"));
            // The run waits for the results box to turn red rather than for a dialog. The two No
            // answers go to the next dialogs, whose texts are not checked.
            await Ui.Until(() => results.ForeColor == Color.Red);
        }, DialogResult.Yes, DialogResult.No, DialogResult.No);
        Assert.Equal("Θέλετε να φορτώσετε τις προσωρινα αποθηκευμένες τιμές;", dialogs[0]);
        // With every field filled, the install now stops at the operating system check in this
        // environment.
        Assert.Equal("Η Έκδοση του λειτουργικού δεν υποστηρίζει την εγκατάσταση του HR.API", results.Text.Trim());
    }

    [Fact]
    public void ConnectingToAnInstalledApiReadsItsConnectionAndSwitchesTheMenu()
    {
        var oracle = Env.ConnectedInstallation();
        string sqlFolder = Env.ApiFolder(Path.Combine(Env.NewDir(), "sqlapi"), "1.0.0.0", 3);
        Env.ApiAppSettings(sqlFolder, ProductKind.Pylon, "Data Source=sqlhost,1433;Initial Catalog=payroll;User ID=sa;Password=sqlpass");
        Env.AddSite("sqlapi", sqlFolder, 8083);
        // Starts the program, opens the chooser, checks that both sites are offered in this order,
        // then selects one and applies it. Only for hrapi does it also check the switched menu and
        // the settings view.
        void Connect(string site)
        {
            var main = Env.Start();
            main.ShowChooseInstallationForm();
            var combo = Ui.Field<ComboBoxEdit>(UfChooseInstallation._instance, "cmbApisInstalled");
            Assert.Equal(new object[] { "hrapi", "sqlapi" }, combo.Properties.Items.Cast<object>());
            combo.SelectedItem = site;
            Ui.Click(Ui.Field<SimpleButton>(UfChooseInstallation._instance, "btnApiApply"));
            if (site == "hrapi")
            {
                Assert.Equal(new[] { "Ρυθμίσεις", "Αναβάθμιση" }, VisibleMenu(main));
                Assert.Contains(UfSettings._instance, main.ControlContainer.Controls.Cast<Control>());
            }
        }

        Ui.Run(async () => Connect("sqlapi"), DialogResult.Yes);
        // The chosen site's connection string is split into the static settings: server with port,
        // catalog, user and password.
        var sql = Program.myAppSettingsConfig;
        Assert.Equal(("sqlhost,1433", "payroll", "sa", "sqlpass"), (sql.DatabaseServer, sql.DatabaseName, sql.DatabaseUsername, sql.DatabasePassword));

        Ui.Run(async () => Connect("hrapi"), DialogResult.Yes);
        // Item2 is the settings that connecting to hrapi wrote to the startup path.
        var saved = FileService.LoadAppSettinsConfig(Env.StartupPath).Item2;
        // The in-memory and saved settings must agree on the product kind, site, path, port 8081,
        // IsColdStart set to false and Env's database values.
        foreach (var settings in new[] { Program.myAppSettingsConfig, saved })
        {
            Assert.Equal((ProductKind.ScanHRMS, "hrapi", oracle.PathToInstall, "8081", false),
                (settings.ProductKind, settings.SiteName, settings.PathToInstall, settings.Port, settings.IsColdStart));
            Assert.Equal((Env.DbHost, Env.DbName, Env.DbUser, Env.DbPassword),
                (settings.DatabaseServer, settings.DatabaseName, settings.DatabaseUsername, settings.DatabasePassword));
        }
    }

    [Fact]
    public void SettingsCheckTheDatabaseSaveToTheApiAndSetItsUsers()
    {
        Env.EnsureAppTable();
        var installation = Env.ConnectedInstallation();
        string apiSettings = Path.Combine(installation.PathToInstall, "appsettings.json");
        var listed = new List<string>();
        // Answers the first users dialog with two rows and OK, so those users are saved to the
        // API's settings.
        Action<Form> addUsers = form =>
        {
            var grid = Ui.Field<DataGridView>(form, "gridUsers");
            grid.Rows.Add("111111111", "first", "pass1");
            grid.Rows.Add("222222222", "second", "pass2");
            form.DialogResult = DialogResult.OK;
        };
        // Answers the second users dialog by collecting the names in column 1 and cancelling. The
        // grid's blank new row is skipped.
        Action<Form> listUsers = form =>
        {
            listed.AddRange(Ui.Field<DataGridView>(form, "gridUsers").Rows.Cast<DataGridViewRow>()
                .Where(row => !row.IsNewRow).Select(row => (string)row.Cells[1].Value));
            form.DialogResult = DialogResult.Cancel;
        };
        string help = null;
        Action<Form> readHelp = form => { help = Ui.Field<MemoEdit>(form, "memInfo").Text; form.Close(); };
        string checkResult = null, saveResult = null, apiUser = null;

        Ui.Run(async () =>
        {
            // Started again with the saved settings file, which keeps the passwords encrypted.
            Env.Start(installation);
            var view = UfSettings._instance;
            var results = Ui.Field<RichTextBox>(view, "rtbResults");
            // The view fills from the saved file and shows the server and both passwords as plain
            // text.
            Assert.Equal((Env.DbHost, Env.DbPassword, "apipass"), (Ui.Field<TextEdit>(view, "tbServer").Text,
                Ui.Field<TextEdit>(view, "tbDatabasePassword").Text, Ui.Field<TextEdit>(view, "tbAPIPassword").Text));
            Ui.Field<TextEdit>(view, "tbAPIUsername").Text = "newapi";
            // Saving with a new API user name runs the database check and recycles the pool. Its
            // output is kept for the assertions below.
            Ui.Click(Ui.Field<SimpleButton>(view, "btnSave"));
            saveResult = results.Text;
            // The first click opens the users form answered by addUsers, and the second opens the
            // one answered by listUsers.
            Ui.Click(Ui.Field<SimpleButton>(view, "btnMultipleUsers"));
            Ui.Click(Ui.Field<SimpleButton>(view, "btnMultipleUsers"));
            apiUser = Ui.Field<TextEdit>(view, "tbAPIUsername").Text;
            // With several users set, this info button opens the combined help text.
            Ui.Click(Ui.Field<SimpleButton>(view, "btnInfoSettingsApi"));
            // Only text appended after this point belongs to the connection check. The earlier
            // save output therefore cannot satisfy the failure assertion.
            string before = results.Text;
            Ui.Field<TextEdit>(view, "tbDatabasePassword").Text = "wrong";
            Ui.Click(Ui.Field<SimpleButton>(view, "btnCheckConnection"));
            checkResult = results.Text.Substring(before.Length);
        }, addUsers, listUsers, readHelp);

        Assert.Contains("Αποτυχία σύνδεσης με την βάση δεδομένων.", checkResult);
        Assert.Contains("Επιτυχής σύνδεση με την βάση δεδομένων.", saveResult);
        Assert.Contains("recycle του application pool πραγματοποιήθηκαν με επιτυχία", saveResult);
        // The IIS configuration file named by the environment variable records one recycle for the
        // hrapi pool.
        var pool = XDocument.Load(Environment.GetEnvironmentVariable("IIS_APPHOST_CONFIG")).Descendants("add").Single(e => (string)e.Attribute("name") == "hrapi");
        Assert.Equal("1", (string)pool.Attribute("recycles"));

        var backend = FileService.GetApiSettings(installation.PathToInstall).Backend;
        // The backend connection string is stored encrypted and still carries the database
        // password.
        Assert.Contains($"Password={Env.DbPassword}", backend.ConnString.Decrypt());
        // Once several users are set, the single user, the password and the view's user field all
        // read as asterisks.
        Assert.Equal(("*", "*", "*"), (backend.Usr, backend.Pwd, apiUser));
        Assert.Equal(new[] { "first", "second" }, listed);
        // The saved users keep the passwords typed into the grid, in row order.
        Assert.Equal(new[] { "pass1", "pass2" }, FileService.GetListOfSavedUsers(apiSettings).Select(user => user.PassWord));
        Assert.Equal(HelpText(MessageInfoType.API_SettingsAndMulti), help);
    }
}
