/*
 * Registers the installer's services with the dependency injection container. AddServices adds the
 * director and then calls AddApiInstallerServices for the services it depends on. Every
 * registration is transient, so each resolution creates a new instance and the container shares no
 * state between consumers.
 */
using HR.API.Installer.Shared.Services;
using HR.API.Installer.Shared.Services.ConnectivityService;
using HR.API.Installer.Shared.Services.IISService;
using HR.API.Installer.Shared.Services.Interfaces;
using HR.API.Installer.Shared.Services.OracleServer;
using HR.API.Installer.Shared.Services.OSInfo;
using HR.API.Installer.Shared.Services.Repositories;
using HR.API.Installer.Shared.Services.Settings;
using HR.API.Installer.Shared.Services.SQLServer;
using HR.API.Installer.Shared.Services.Updater;
using HR.API.Installer.Shared.Services.Validators;
using Microsoft.Extensions.DependencyInjection;

namespace HR.API.Installer.Extensions;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Call this once on the container during startup, before the provider is built. Calling it
    /// again adds duplicate registrations, and a single resolution then returns the last one added.
    /// </summary>
    public static void AddServices(this IServiceCollection services)
    {
        services.AddTransient<IHRApiInstallerDirector, HRApiInstallerDirector>();
        AddApiInstallerServices(services);
    }

    private static void AddApiInstallerServices(this IServiceCollection services)
    {
        // Registers IHttpClientFactory and its supporting services, so the services below can
        // request HTTP clients through the factory.
        services.AddHttpClient();
        services.AddTransient<IDotNetInstallerService, DotNetInstallerService>();
        services.AddTransient<IUpdateFileService, UpdateFileService>();
        services.AddTransient<ISQLServerAdmin, SQLServerAdmin>();
        services.AddTransient<IOracleServerAdmin, OracleServerAdmin>();
        services.AddTransient<IConnectivity, Connectivity>();
        services.AddTransient<IAdminIIS, AdminIIS>();
        services.AddTransient<IOsAdminService, OsAdminService>();
        services.AddTransient<IApiInstallOnIISService, ApiInstallOnIISService>();
        services.AddTransient<ISettingsService, SettingsService>();
        services.AddTransient<IEpsilonPayrollRepo, CalneniaPayrollRepo>();

    }
}
