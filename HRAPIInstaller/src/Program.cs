using DevExpress.XtraEditors;

using HR.API.Installer.Extensions;
using HR.API.Installer.Forms;
using HR.API.Installer.Helpers;
using HR.API.Installer.Shared;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.Interfaces;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

using Serilog;
using Serilog.Events;

using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace HR.API.Installer;
internal static class Program
{
    public static IConfigurationRoot Configuration;
    private static IHost host = null;


    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        // Written before the host is built, since CreateHostBuilder loads appsettingsconfig.json and
        // binds it into myAppSettingsConfig.
        FileService.CreateAppSettingsFile(Application.StartupPath);

        // Logs go beside the executable, as appsettingsconfig.json does.
        string exeDirectory = AppDomain.CurrentDomain.BaseDirectory;
        string logFilePath = Path.Combine(exeDirectory, "logs");
        Directory.CreateDirectory(logFilePath);

        // Any start-up or UI exception ends here as a Fatal entry, so the process exits quietly
        // instead of crashing with a dialog.
        try
        {
            // Create the host builder (this will handle Serilog + DI)
            host = CreateHostBuilder().Build();

            // Configure Serilog or use the logger already configured by Host
            Log.Logger = new LoggerConfiguration()
                .WriteTo.File(
                    path: Path.Combine(logFilePath, "log-.txt"),
                    rollingInterval: RollingInterval.Day,
                    fileSizeLimitBytes: 1024 * 1024 * 1024,
                    retainedFileCountLimit: 5,
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}")
                .CreateLogger();

            // This logger replaces the static one, so entries before this line are not in the
            // rolling files; files roll daily, cap at 1 GiB each, and only the 5 newest are kept.
            Log.Information("Starting up the application");

            // hold reference for the whole app
            serviceProvider = host.Services;

            // Host.Start triggers hosted services' start
            host.Start();

            // Run WinForms main form (resolve from DI)
            Application.Run(
                serviceProvider.GetRequiredService<UfMainForm>()
            );
        }
        catch (Exception ex)
        {
            // Only reached if Log.Logger was already set; if Build() throws, this goes to the
            // default silent logger.
            Log.Fatal(ex, "Application start-up failed");
        }
        finally
        {
            // Stops and disposes only once Application.Run returns, before the logger is closed, so
            // shutdown entries from hosted services are still written to file.
            if (host != null)
            {
                // StopAsync to gracefully stop hosted services
                host.StopAsync().Wait();
                host.Dispose();
            }

            // Ensure logger flushes on exit
            Log.CloseAndFlush();
        }
    }

    /// <summary>
    /// Not subscribed to any event in this file; as async void, an exception after the await cannot
    /// be caught by a caller.
    /// </summary>
    private static async void OnApplicationExit(object sender, EventArgs? e)
    {
        if (host != null)
        {
            // StopAsync to gracefully stop hosted services
            await host.StopAsync();
            host.Dispose();
        }
    }
    /// <summary>
    /// Ελέγχει αν είναι εγκατεστημένη η σωστή έκδοση του .NET και, αν όχι, προτείνει τη λήψη και την εγκατάστασή της.
    /// </summary>
    public static async Task CheckAndInstallDotNetAsync()
    {
        // Needs Main to have set serviceProvider first; before that this throws.
        IDotNetInstallerService dotNetInstallerService = serviceProvider.GetRequiredService<IDotNetInstallerService>();

        if (!dotNetInstallerService.HasRightDotNetVersion())
        {
            DialogResult dialogResult = XtraMessageBox.Show("Η εφαρμογή απαιτεί εγκατάσταση .NET 8 για σωστή λειτουργία.\nΘέλετε να συνεχίσετε στην εγκατάσταση;", "Εγκατάσταση", MessageBoxButtons.YesNo);

            if (dialogResult == DialogResult.Yes)
            {
                var waitForm = new WaitForm1();
                waitForm.SetCaption("Εγκατάσταση .NET 8");
                waitForm.SetDescription("Κατεβάζεται και εγκαθίσταται...");
                waitForm.Show();
                // Pumps messages so the wait form paints before the first await.
                Application.DoEvents(); // Force immediate UI update

                try
                {
                    // Await the actual installation asynchronously.
                    await dotNetInstallerService.DownloadAndInstallDotNet();
                    // Fixed 2-second pause before closing the wait form and checking the version
                    // again.
                    await Task.Delay(2000);
                    // Once done, close the wait form.
                    waitForm.Invoke(new Action(() => waitForm.Close()));

                    if (dotNetInstallerService.HasRightDotNetVersion())
                    {
                        XtraMessageBox.Show("Επιτυχής εγκατάσταση!");

                    }
                    else
                    {
                        XtraMessageBox.Show("Αποτυχία εγκατάστασης");
                        // Retries by asking again from the top; each failure adds one level of
                        // recursion and only ends when the user answers No or the install
                        // succeeds.
                        await CheckAndInstallDotNetAsync();
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error");
                    waitForm.Invoke(new Action(() => waitForm.Close()));
                    XtraMessageBox.Show("Σφάλμα: " + ex.Message);
                    // Same retry path as a failed check: the prompt repeats until success or No.
                    await CheckAndInstallDotNetAsync();
                }
            }
            else
            {
                // If user chooses No, show a final message and exit.
                XtraMessageBox.Show("Η εφαρμογή απαιτεί .NET 8. Η εκτέλεση ακυρώθηκε.", "Απαραίτητο .NET 8", MessageBoxButtons.OK);
                // Only ends the message loop; code awaiting this method goes on running.
                Application.Exit();
            }
        }
    }


    public static AppSettingsConfig myAppSettingsConfig = new AppSettingsConfig();
    // keep global service provider if needed by other code; prefer passing DI via DI graph though

    private static IServiceProvider? serviceProvider = null;

    public static IHostBuilder CreateHostBuilder()
    {
        return Host.CreateDefaultBuilder()
            .UseSerilog()
            .ConfigureAppConfiguration((context, config) =>
            {
                // The exe folder, where the settings file was created, whatever the current
                // directory is.
                config.SetBasePath(Application.StartupPath)
                      .AddJsonFile("appsettingsconfig.json", optional: true, reloadOnChange: true)
                      .AddEnvironmentVariables();
            })
            .ConfigureServices((context, services) =>
            {
                // IConfiguration
                var configuration = context.Configuration;
                // If you want to keep the global static config:
                Configuration = (IConfigurationRoot)configuration;

                // Bind your typed config
                configuration.Bind(myAppSettingsConfig);

                // Register your service collection extensions
                services
                    .AddScoped<UfMainForm>()
                    .AddLogging(/* optional */)
                    .AddServices()   // your extension that registers other services
                    ;
            });
    }
}
