/*
 * Resolves the library's services from the container Env.Services builds and calls them without
 * the forms. GetApi, GetApiAfterInstalled and HasDatabaseConnection take the settings by ref, and
 * the tests read values such as ConnectionString back from that same variable. Update lookups and
 * downloads go to a local UpdateServer. .NET detection reads keys that the tests write under the
 * local machine registry.
 */
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.ConnectivityService;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.IISService;
using HR.API.Installer.Shared.Services.Interfaces;
using HR.API.Installer.Shared.Services.OSInfo;
using HR.API.Installer.Shared.Services.Updater;
using HR.API.Installer.Shared.Services.Validators;
using HR.API.Installer.Shared.Utilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;

namespace HRAPIInstaller.Tests;

/// <summary>
/// The library's jobs, through the services as the program registers them.
/// </summary>
public class SharedServicesTests
{
    [Fact]
    public void PreliminaryChecksStopAtTheFirstFailingCheck()
    {
        var director = Env.Services().GetRequiredService<IHRApiInstallerDirector>();
        var settings = new AppSettingsConfig { FilesLocation = Env.NewDir(), SiteName = "hrapi", Port = "8081" };

        // Runs the MSSQL group's preliminary chain. It stops at the operating system check after
        // the admin-rights check has passed.
        HRAPI api = director.GetApi(ProductGroup.PylonHRM_MSSQL, ref settings);

        Assert.False(api.IsValid);
        Assert.True(api.HasAdminRights);
        Assert.Equal("Η Έκδοση του λειτουργικού δεν υποστηρίζει την εγκατάσταση του HR.API", api.GetErrorMessage());
        // Two results show that no check after the operating system one ran.
        Assert.Equal(2, api.Results.Count);

        // Checks further down the chain: a port left unset is port 80, and Mono is no .NET 6.
        Env.NewIis();
        // Another site already binds port 80.
        Env.AddSite("other", Env.NewDir(), 80);
        var services = Env.Services();
        // A new AppSettingsConfig has no port, so it is checked as port 80 and found taken.
        Assert.False(services.GetRequiredService<IConnectivity>().CheckIfPortFree(new AppSettingsConfig()).Result);
        Assert.False(services.GetRequiredService<IOsAdminService>().CheckIfExistsDotNetCoreRunTime().Result);
    }

    [Fact]
    public void InstalledApiNeedsMoreThanFiftyFilesOfOneVersion()
    {
        var director = Env.Services().GetRequiredService<IHRApiInstallerDirector>();
        // Runs the post-install check on a folder with only PathToInstall set.
        HRAPI Check(string folder)
        {
            var settings = new AppSettingsConfig { PathToInstall = folder };
            return director.GetApiAfterInstalled(ref settings);
        }

        // 51 files of one version pass.
        Assert.True(Check(Env.ApiFolder(Env.NewDir(), "2.0.0.0", 51)).IsValid);
        HRAPI mixed = Check(Env.ApiFolder(Env.NewDir(), "2.0.0.0", 51, exeVersion: "1.0.0.0"));
        Assert.False(mixed.IsValid);
        Assert.Equal("Οι εκδόσεις των αρχείων διαφέρουν.", mixed.GetErrorMessage());
        // Exactly 50 files fail, so the count must be above 50.
        HRAPI few = Check(Env.ApiFolder(Env.NewDir(), "2.0.0.0", 50));
        Assert.False(few.IsValid);
        Assert.Equal("Το πλήθος των αρχείων είναι μικρότερο από 50 αρχεία.", few.GetErrorMessage());
    }

    [Fact]
    public void EveryProductChecksItsDatabaseThroughItsClient()
    {
        Env.EnsureAppTable();
        using var sqlServer = new SqlServer();
        var director = Env.Services().GetRequiredService<IHRApiInstallerDirector>();
        // Sets the given server and password and returns whether the group's client connects. The
        // settings come back carrying the connection string that was built.
        bool Connects(ProductGroup group, string server, string password, out AppSettingsConfig settings)
        {
            settings = new AppSettingsConfig
            {
                DatabaseServer = server, DatabaseName = Env.DbName, DatabaseUsername = Env.DbUser, DatabasePassword = password
            };
            return director.HasDatabaseConnection(group, ref settings);
        }

        Assert.True(Connects(ProductGroup.ScanHRMS_ORACLE, Env.DbHost, Env.DbPassword, out var settings));
        // The Oracle group builds its Data Source as host, slash, database name.
        Assert.Contains($"Data Source={Env.DbHost}/{Env.DbName}", settings.ConnectionString);
        // ESS connects with the same host and credentials as the Oracle group.
        Assert.True(Connects(ProductGroup.ESS, Env.DbHost, Env.DbPassword, out _));
        Assert.False(Connects(ProductGroup.HCM_ORACLE, Env.DbHost, "wrong", out _));
        // The MSSQL group connects when given the encrypted password, as the saved file holds it.
        Assert.True(Connects(ProductGroup.PylonHRM_MSSQL, sqlServer.Server, Env.DbPassword.Encrypt(), out settings));
        Assert.Contains($"Data Source={sqlServer.Server}", settings.ConnectionString);
        // A wrong password on the same server fails instead of throwing.
        Assert.False(Connects(ProductGroup.HCM_MSSQL, sqlServer.Server, "wrong", out _));
    }

    [Fact]
    public async Task PayrollSerialFromTheDatabaseReachesTheUpdateUrl()
    {
        Env.EnsureAppTable();
        using var sqlServer = new SqlServer();
        var updates = Env.Services().GetRequiredService<IUpdateFileService>();
        // As the settings are bound from the saved file: the password encrypted.
        var settings = new AppSettingsConfig
        {
            ProductKind = ProductKind.Pylon, DatabaseServer = sqlServer.Server, DatabaseName = Env.DbName,
            DatabaseUsername = Env.DbUser, DatabasePassword = Env.DbPassword.Encrypt()
        };

        // Looks up the installer update for the Pylon database. The serial read from that database
        // becomes part of the request URL.
        await updates.GetUpdateFile(settings, UpdateType.HRAPI_Installer, SetupActions.IsUpdate);

        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "updates.txt");
        // The request is read back from the updates log under the test's base directory, taking
        // the last line that has the path.
        Assert.Contains("/updatefile/ABCD-EFGH-IJK/", File.ReadLines(log).Last(line => line.Contains("/updatefile/")));
    }

    [Fact]
    public async Task UpdateServiceAsksTheConfiguredEndpointAndDownloadsTheNewerPackage()
    {
        using var server = new UpdateServer();
        string package = server.AddPackage(19004, "2.0.0.0", Env.ApiFolder(Env.NewDir(), "2.0.0.0", 3));
        var updates = Env.Services().GetRequiredService<IUpdateFileService>();
        var settings = new AppSettingsConfig { ProductKind = ProductKind.ScanHRMS };

        var api = await updates.GetUpdateFile(settings, UpdateType.HRAPI, SetupActions.IsInitSetup);
        // The same product gets the package for the API lookup, while the installer lookup returns
        // status 0.
        var installer = await updates.GetUpdateFile(settings, UpdateType.HRAPI_Installer, SetupActions.IsUpdate);
        string folder = Env.NewDir();
        // An older, larger package is still there.
        File.WriteAllBytes(Path.Combine(folder, Utils.HRAPIupd), new byte[new FileInfo(package).Length + 100]);

        Assert.Equal((int)UpdateStatusType.On, api.Status);
        Assert.Equal("2.0.0.0", api.Version);
        Assert.Equal(0, installer.Status);
        // The download replaces the longer file completely, so the bytes equal the package with no
        // leftover tail.
        Assert.True(await updates.GetUpdateBinary(folder, api, UpdateType.HRAPI));
        Assert.Equal(File.ReadAllBytes(package), File.ReadAllBytes(Path.Combine(folder, Utils.HRAPIupd)));
        // A URL with no file behind it makes the download return false rather than throw.
        Assert.False(await updates.GetUpdateBinary(folder, new UpdateFile { Status = 1, FileUrl = api.FileUrl + ".missing" }, UpdateType.HRAPI));
    }

    [Fact]
    public void SavedSettingsKeepTheirPasswordsEncrypted()
    {
        string folder = Env.NewDir();
        // Saves to a new folder and reads it back from the same folder.
        FileService.SaveAppSettingsParameters(folder, new AppSettingsConfig { DatabasePassword = "dbsecret", APIPassword = "apisecret" });

        string saved = File.ReadAllText(Path.Combine(folder, "appsettingsconfig.json"));
        var loaded = FileService.LoadAppSettinsConfig(folder);

        Assert.DoesNotContain("dbsecret", saved);
        Assert.DoesNotContain("apisecret", saved);
        // Item1 reports that the file was found and read.
        Assert.True(loaded.Item1);
        Assert.Equal("dbsecret", loaded.Item2.DatabasePassword);
        Assert.Equal("apisecret", loaded.Item2.APIPassword);
    }

    [Fact]
    public void InstalledApisAreListedAndTheirPoolAndSiteStopAndStartAgain()
    {
        var settings = Env.ConnectedInstallation();
        Env.AddSite("other", Env.NewDir(), 8082);
        var iis = Env.Services().GetRequiredService<IAdminIIS>();

        var apis = iis.GetInstalledHRApis();
        // The other site's empty folder is not listed, so hrapi is the only installed API.
        Assert.Equal("hrapi", Assert.Single(apis).ServerName);
        Assert.Equal(8081, apis[0].PortNumber);
        Assert.Equal(settings.PathToInstall, apis[0].ApiPath);

        // Stopping returns true and leaves the pool stopped, and starting brings it back.
        Assert.True(iis.OpenClosePoolSite(false, settings).Result);
        Assert.False(iis.IsApplicationPoolRunning("hrapi"));
        Assert.True(iis.OpenClosePoolSite(true, settings).Result);
        Assert.True(iis.IsApplicationPoolRunning("hrapi"));
    }

    [Fact]
    public async Task DotNetCheckReadsBothSharedFrameworksFromTheRegistry()
    {
        var dotnet = Env.Services().GetRequiredService<IDotNetInstallerService>();
        const string sharedFx = @"SOFTWARE\dotnet\Setup\InstalledVersions\x64\sharedfx\";
        // Passing false means no error if the key is already gone.
        Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\dotnet", false);

        Assert.Equal(DotnetInstall.None, dotnet.LatestDotnetInstalled());
        // Any exception type is accepted from the download-and-install call here.
        await Assert.ThrowsAnyAsync<Exception>(() => dotnet.DownloadAndInstallDotNet());
        using (var key = Registry.LocalMachine.CreateSubKey(sharedFx + "Microsoft.NETCore.App"))
            key.SetValue("8.0.11", 1, RegistryValueKind.DWord);
        // The core runtime alone gives OnlyNet, which is not the right version.
        Assert.Equal(DotnetInstall.OnlyNet, dotnet.LatestDotnetInstalled());
        Assert.False(dotnet.HasRightDotNetVersion());
        using (var key = Registry.LocalMachine.CreateSubKey(sharedFx + "Microsoft.AspNetCore.App"))
            key.SetValue("8.0.11", 1, RegistryValueKind.DWord);
        // Adding ASP.NET Core at 8.0.11 makes the check pass.
        Assert.True(dotnet.HasRightDotNetVersion());
    }
}
