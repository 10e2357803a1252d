using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Net.Sockets;
using HR.API.Installer;
using HR.API.Installer.Extensions;
using HR.API.Installer.Forms;
using HR.API.Installer.Forms.UserControlForms;
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models.DTOs;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Utilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Web.Administration;
using Npgsql;

namespace HRAPIInstaller.Tests;

/// <summary>
/// The machine as the tests need it: the stand-ins' settings, the PostgreSQL database behind the
/// Oracle stand-in (made by tests/run), installed API folders and the program's own start.
/// </summary>
static class Env
{
    public const string DbUser = "hrapi_test", DbPassword = "hrapi_test", DbName = "hrapi_test", DbHost = "127.0.0.1:5432";
    public static readonly string OracleConnString = $"User Id={DbUser};Password={DbPassword};Data Source={DbHost}/{DbName}";
    /// <summary>The serial that APP.S1 holds, as the serial stand-in's Dec reads it.</summary>
    public const string Serial = "ABCDEFGHIJKLMN";
    public static readonly string Root = FindRoot();
    public static string StartupPath => System.Windows.Forms.Application.StartupPath;

    static string FindRoot()
    {
        var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "HRAPIInstaller.sln")))
            dir = dir.Parent;
        return dir.FullName;
    }

    public static string NewDir()
    {
        string path = Path.Combine(Path.GetTempPath(), "hrapi-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>
    /// Points the IIS stand-in at a new, empty configuration file.
    /// </summary>
    public static string NewIis()
    {
        string file = Path.Combine(NewDir(), "applicationHost.config");
        Environment.SetEnvironmentVariable("IIS_APPHOST_CONFIG", file);
        return file;
    }

    public static IServiceProvider Services()
    {
        var services = new ServiceCollection();
        services.AddServices();
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// Table APP in the test database, with one row whose S1 holds the serial.
    /// </summary>
    public static void EnsureAppTable()
    {
        using var connection = new NpgsqlConnection($"Host=127.0.0.1;Port=5432;Database={DbName};Username={DbUser};Password={DbPassword}");
        connection.Open();
        using var command = new NpgsqlCommand("CREATE TABLE IF NOT EXISTS APP (PRODUCTNAME text, VERSION text, S1 text, S3 text); " +
            "DELETE FROM APP; INSERT INTO APP (PRODUCTNAME, S1) VALUES ('payroll', @s1)", connection);
        command.Parameters.AddWithValue("s1", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Serial)));
        command.ExecuteNonQuery();
    }

    public static int FreePort()
    {
        var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static void WaitForPort(int port)
    {
        for (int i = 0; ; i++)
        {
            try { using var client = new TcpClient("127.0.0.1", port); break; }
            catch (SocketException) when (i < 100) { Thread.Sleep(100); }
        }
    }

    /// <summary>
    /// Writes an assembly carrying the given file version.
    /// </summary>
    public static void VersionedAssembly(string path, string version)
    {
        var parameters = new CompilerParameters { OutputAssembly = path, GenerateExecutable = path.EndsWith(".exe") };
        string source = $"[assembly: System.Reflection.AssemblyFileVersion(\"{version}\")] public class C {{ public static void Main() {{ }} }}";
        var result = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
        Assert.False(result.Errors.HasErrors);
    }

    /// <summary>
    /// An API folder: CalneniaHR.API.dll and .exe of the versions given, and small files up to
    /// the count.
    /// </summary>
    public static string ApiFolder(string dir, string version, int files, string exeVersion = null)
    {
        Directory.CreateDirectory(dir);
        VersionedAssembly(Path.Combine(dir, "CalneniaHR.API.dll"), version);
        VersionedAssembly(Path.Combine(dir, "CalneniaHR.API.exe"), exeVersion ?? version);
        for (int i = 2; i < files; i++)
            File.WriteAllText(Path.Combine(dir, $"file{i}.txt"), "content");
        return dir;
    }

    /// <summary>
    /// The API's appsettings.json as an installation leaves it.
    /// </summary>
    public static void ApiAppSettings(string dir, ProductKind kind, string connString)
    {
        var settings = new AppSettings
        {
            AllowedHosts = "*",
            JWT = new JWT { ValidAudience = "", ValidIssuer = "", Secret = "" },
            Backend = new Backend { Type = kind.ToString(), ConnString = connString.Encrypt(), Usr = "api", Pwd = "apipass".Encrypt(), Valid = "365" }
        };
        File.WriteAllText(Path.Combine(dir, "appsettings.json"), Newtonsoft.Json.JsonConvert.SerializeObject(settings));
    }

    /// <summary>
    /// The site and its pool of the same name in the IIS stand-in.
    /// </summary>
    public static void AddSite(string name, string path, int port)
    {
        using var serverManager = new ServerManager();
        serverManager.ApplicationPools.Add(name);
        var site = serverManager.Sites.Add(name, "http", $"*:{port}:{name}", path);
        site.ApplicationDefaults.ApplicationPoolName = name;
        serverManager.CommitChanges();
    }

    /// <summary>
    /// The settings of an installation of an Oracle product (ScanHRMS) connected to the test
    /// database, with its folder, site and pool.
    /// </summary>
    public static AppSettingsConfig ConnectedInstallation(string apiVersion = "1.0.0.0")
    {
        NewIis();
        string folder = ApiFolder(Path.Combine(NewDir(), "hrapi"), apiVersion, 55);
        ApiAppSettings(folder, ProductKind.ScanHRMS, OracleConnString);
        AddSite("hrapi", folder, 8081);
        return new AppSettingsConfig
        {
            ProductKind = ProductKind.ScanHRMS, SiteName = "hrapi", PathToInstall = folder, FilesLocation = folder, Port = "8081",
            DatabaseServer = DbHost, DatabaseName = DbName, DatabaseUsername = DbUser, DatabasePassword = DbPassword,
            APIUsername = "api", APIPassword = "apipass", APIConnectionDuration = "365", IsColdStart = false,
            ConnectionString = OracleConnString.Encrypt()
        };
    }

    /// <summary>
    /// Starts the program as Main does, up to its main window (not shown, so that its Load runs
    /// no checks), from another folder than its own: the settings file (given, else a cold
    /// start's, or the last start's when not fresh), the host and the window; the views of an
    /// earlier start are forgotten.
    /// </summary>
    public static UfMainForm Start(AppSettingsConfig saved = null, bool fresh = true)
    {
        if (fresh)
        {
            File.Delete(Path.Combine(StartupPath, "appsettingsconfig.json"));
            File.Delete(Path.Combine(StartupPath, "user.parameters.json"));
        }
        if (saved != null)
            FileService.SaveAppConfig(StartupPath, saved);
        FileService.CreateAppSettingsFile(StartupPath);
        Environment.CurrentDirectory = Path.GetTempPath();
        UfInstallation._instance = null;
        UfChooseInstallation._instance = null;
        UfSettings._instance = null;
        UfUpdate._instance = null;
        Program.myAppSettingsConfig = new AppSettingsConfig();
        IHost host = Program.CreateHostBuilder().Build();
        typeof(Program).GetField("serviceProvider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .SetValue(null, host.Services);
        return host.Services.GetRequiredService<UfMainForm>();
    }
}

/// <summary>
/// The update-service stand-in on a free port, with its own package folder; the installer is
/// pointed at it through HRAPI_UPDATE_ENDPOINT.
/// </summary>
public sealed class UpdateServer : IDisposable
{
    public readonly string Packages = Env.NewDir();
    readonly Process process;

    public UpdateServer()
    {
        int port = Env.FreePort();
        string cert = Environment.GetEnvironmentVariable("HRAPI_CERT_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".hrapi-stubs", "cert");
        process = Process.Start(new ProcessStartInfo("python3",
            $"\"{Env.Root}/stubs/UpdateServer/update_server.py\" --port {port} --packages \"{Packages}\" --cert \"{cert}/cert.pem\" --key \"{cert}/key.pem\"")
            { UseShellExecute = false });
        Env.WaitForPort(port);
        Environment.SetEnvironmentVariable("HRAPI_UPDATE_ENDPOINT", $"https://127.0.0.1:{port}/");
    }

    /// <summary>
    /// A self-extracting package of the folder, as version of the app number.
    /// </summary>
    public string AddPackage(int appNumber, string version, string folder)
    {
        string output = Path.Combine(Packages, appNumber.ToString(), version + ".exe");
        Directory.CreateDirectory(Path.GetDirectoryName(output));
        var pack = Process.Start(new ProcessStartInfo("mono",
            $"\"{Env.Root}/stubs/SelfExtractor/bin/Debug/net48/SelfExtractor.exe\" --pack \"{folder}\" \"{output}\"") { UseShellExecute = false });
        pack.WaitForExit();
        Assert.Equal(0, pack.ExitCode);
        return output;
    }

    public void Dispose()
    {
        process.Kill();
        Environment.SetEnvironmentVariable("HRAPI_UPDATE_ENDPOINT", null);
    }
}

/// <summary>
/// The SQL Server stand-in on a free port, handing on to the test database's PostgreSQL; Server is
/// what the installer's Server field takes.
/// </summary>
public sealed class SqlServer : IDisposable
{
    public readonly string Server;
    readonly Process process;

    public SqlServer()
    {
        int port = Env.FreePort();
        process = Process.Start(new ProcessStartInfo("mono", $"\"{Env.Root}/stubs/SqlServer/bin/Debug/net48/SqlServer.exe\" --port {port}")
            { UseShellExecute = false });
        Env.WaitForPort(port);
        Server = $"127.0.0.1,{port}";
    }

    public void Dispose() => process.Kill();
}
