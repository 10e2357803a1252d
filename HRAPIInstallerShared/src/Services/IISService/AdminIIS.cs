/*
 * Checks and drives the local IIS installation for the installer: the W3SVC service, the version
 * IIS records in the registry, the ASP.NET Core module, the Windows Authentication global module,
 * and an application pool and site that both take their name from AppSettingsConfig.SiteName. The
 * ResultData checks return a Greek message, and Result tells the caller whether to continue. Two
 * of them take a flag (isUpdate, reverse) that inverts which outcome counts as success, so one
 * check serves both install and update. Every IIS operation opens its own ServerManager and
 * commits each change at once, so no configuration state is shared between calls.
 */
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;
using Microsoft.Web.Administration;
using Microsoft.Win32;
using System.Diagnostics;
using System.ServiceProcess;
using System.Text;

namespace HR.API.Installer.Shared.Services.IISService
{
    public class AdminIIS:IAdminIIS
    {
        /// <summary>
        /// Starts W3SVC when it is Stopped or StopPending and reports success whether it started it
        /// or found it already running. ServiceController.Start returns without waiting for the
        /// Running state, so an immediate IsIISRunning call may still read false.
        /// </summary>
        public ResultData TryStart()
        {
            ResultData resultData = new ResultData();
            try
            {
                using ServiceController serviceController = new ServiceController("W3SVC");
                if (serviceController.ServiceName != null)
                {
                    if (serviceController.Status.Equals(ServiceControllerStatus.Stopped) || serviceController.Status.Equals(ServiceControllerStatus.StopPending))
                    {
                        serviceController.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // Reading Status of a service that is not installed throws
                // InvalidOperationException, so reaching this point is reported as IIS being
                // absent, with the exception text appended.
                resultData.Result = false;
                resultData.Message = "Δεν υπάρχει εγκατεστημένος IIS. / Σφαλμα: " + ex.Message;
                return resultData;
            }
            resultData.Result = true;
            resultData.Message = "Υπάρχει εγκατεστημένος IIS.";
            return resultData;
        }

        /// <summary>
        /// The pool is looked up by the site name. isUpdate decides which outcome passes: an
        /// existing pool gives Result = isUpdate and a missing one gives !isUpdate. So a fresh
        /// install (false) fails when the pool already exists, and an update (true) fails when
        /// there is no pool.
        /// </summary>
        public ResultData CheckIfPoolExists(bool isUpdate, AppSettingsConfig appSettingsConfig)
        {
            string poolName = appSettingsConfig.SiteName;
            // A blank SiteName fails before ServerManager is opened, whatever isUpdate is.
            if (string.IsNullOrEmpty(poolName))
            {
                return new ResultData()
                {
                    Result = false,
                    Message = "Δεν υπάρχει στις ρυθμίσεις όνομα παραμέτρου για το application pool"
                };
            }
            using (ServerManager serverManager = new ServerManager())
            {
                ApplicationPool pool = serverManager.ApplicationPools[poolName];
                if (pool is not null)
                {
                    return new ResultData()
                    {
                        Result = isUpdate,
                        Message = $"Υπάρχει ήδη application pool με το όνομα '{poolName}'."
                    };
                }

                return new ResultData()
                {
                    Result = !isUpdate,
                    Message = $"Δεν υπάρχει application pool με το όνομα '{poolName}'."
                };
            }
        }
        /// <summary>
        /// Ανάκτηση της έκδοσης do IIS
        /// </summary>
        /// <returns>Προσδιορισμό εάν υπάρχει ή όχι διαθέσιμος IIS έκδοσης 8 ή μεγαλύτερος.</returns>
        public ResultData TryVersion()
        {
            ResultData resultData = new ResultData();
            Version IIS_Version = GetVersion();
            // GetVersion falls back to 0.0 when the InetStp key or its values are absent, so Major
            // 0 means the version could not be read, which is reported separately from an IIS that
            // is too old.
            if (IIS_Version.Major == 0)
            {
                resultData.Result = false;
                resultData.Message = "Δεν είναι δυνατή η εύρεση της τρέχουσας έκδοσης του IIS!";
                return resultData;
            }
            if (IIS_Version.Major < 8)
            {
                resultData.Result = false;
                resultData.Message = "Δεν υπάρχει εγκατεστημένος IIS έκδοσης 8 ή μεγαλύτερης!";
                return resultData;
            }
            // The ASP.NET Core module is checked only after the version passes, so the first
            // failing condition decides the message.
            if (!CheckAspNetModule())
            {
                resultData.Result = false;
                resultData.Message = "Δεν υπάρχει εγκατεστημένη πρόσφατη έκδοση του module ASP.NET στον IIS!" +
                Environment.NewLine + "Μπορείτε να την κάνετε λήψη από το url : https://dotnet.microsoft.com/en-us/download/dotnet/thank-you/runtime-aspnetcore-6.0.11-windows-hosting-bundle-installer";
                return resultData;
            }
            resultData.Result = true;
            resultData.Message = "Υπάρχει εγκατεστημένος IIS έκδοσης 8 ή μεγαλύτερης.";

            return resultData;
        }
        /// <summary>
        /// Επιστροφή της έκδοσης του IIS
        /// </summary>
        /// <returns> Έκδοση </returns>
        public Version GetVersion()
        {
            // 0.0 is the fallback that TryVersion reads as "not found".
            Version version = new Version(0, 0);

            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp", false))
            {
                if (registryKey != null)
                {
                    // Both values are cast straight to int, so they are expected as DWORDs. -1 is
                    // the default returned when a value is missing, and either missing value keeps
                    // the 0.0 fallback.
                    int majorVersion = (int)registryKey.GetValue("MajorVersion", -1);
                    int minorVersion = (int)registryKey.GetValue("MinorVersion", -1);
                    if (majorVersion != -1 && minorVersion != -1)
                    {
                        version = new Version(majorVersion, minorVersion);
                    }
                }
            }

            return version;
        }
        /// <summary>
        /// Έλεγχος εάν βρίσκεται εγκατεστημένο στον IIS το ASP.NET module
        /// </summary>
        /// <returns></returns>
        public bool CheckAspNetModule()
        {
            bool aspNetModuleIsInstalled = false;

            // Program Files resolves to the folder matching this process's bitness. If the module
            // DLL is not there, the result is simply false.
            string fileExec = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\IIS\Asp.Net Core Module\V2" + "\\aspnetcorev2.dll";
            if (File.Exists(fileExec))
            {
                FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(fileExec);
                if (myFileVersionInfo != null && myFileVersionInfo.FileVersion != null)
                {
                    // The first two characters of the file version are taken as the major version:
                    // "17.1.23321.0" gives "17", which is parsed and passes because 17 >= 16. If
                    // IsDigitsOnly rejects the two characters, the result stays false, and a
                    // FileVersion shorter than two characters makes Substring throw.
                    string firstval = myFileVersionInfo.FileVersion.Substring(0, 2);
                    if (firstval.IsDigitsOnly())
                    {
                        aspNetModuleIsInstalled = (int.Parse(firstval) >= 16);
                    }
                }
            }

            return aspNetModuleIsInstalled;
        }

        public bool CheckASPNETModuleInstalled()
        {
            bool hasWebHosting = false;
            string hostingDotNetCoreVersion;

            // Reads 32-bit registry view updates and returns true on the first key under a ".NET"
            // entry whose path contains "ASP" and whose version is 6 or later.
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\Updates"))
            {
                if (key != null)
                {
                    foreach (string subKeyName in key.GetSubKeyNames())
                    {
                        if (subKeyName.Contains(".NET"))
                        {
                            using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                            {
                                if (subKey != null)
                                {
                                    foreach (string subSubKeyName in subKey.GetSubKeyNames())
                                    {
                                        using (RegistryKey subSubKey = subKey.OpenSubKey(subSubKeyName))
                                        {
                                            if (subSubKey != null && subSubKey.ToString().Contains("ASP"))
                                            {
                                                // RegistryKey.ToString gives the full key path, so
                                                // every digit in the whole path is kept in order.
                                                // For a path whose only digits come from "6.0.11",
                                                // the string is "6011", and only its first digit, 6,
                                                // is compared.
                                                hostingDotNetCoreVersion = new string(subSubKey.ToString().Where(char.IsDigit).ToArray());
                                                try
                                                {
                                                    // A path with no digits leaves an empty string, so
                                                    // indexing [0] throws; the catch treats that key as
                                                    // not matching and moves to the next one.
                                                    hasWebHosting = hostingDotNetCoreVersion is not null && !(Char.GetNumericValue(hostingDotNetCoreVersion[0]) < 6);
                                                    if (hasWebHosting) return hasWebHosting;
                                                }
                                                catch (System.Exception)
                                                {
                                                    hasWebHosting= false;
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } 
                }
            }

            // Reached when the Updates key is absent or no subkey qualified, so the result is
            // false.
            return hasWebHosting;
        }
        /// <summary>
        /// Scans the globalModules section of applicationHost.config and takes the first attribute
        /// of each entry as its name. Only an exact, case-sensitive match on
        /// WindowsAuthenticationModule passes.
        /// </summary>
        public ResultData WindowsAuthInIIS()
        {
            ResultData resultData = new ResultData();
            try
            {
                using (ServerManager serverManager = new ServerManager())
                {
                    Configuration config = serverManager.GetApplicationHostConfiguration();
                    ConfigurationSection modulesSection = config.GetSection("system.webServer/globalModules");

                    foreach (ConfigurationElement element in modulesSection.GetCollection())
                    {
                        string? moduleName = (string?)element.Attributes[0].Value;
                        if (moduleName == "WindowsAuthenticationModule")
                        {
                            resultData.Result = true;
                            resultData.Message = "Η εγκατάσταση του IIS διαθέτει Windows Authentication module.";
                            return resultData;
                        }
                    }
                }

                resultData.Result = false;
                resultData.Message = "Η εγκατάσταση του IIS δεν διαθέτει Windows Authentication module!";
                return resultData;
            }
            catch (Exception)
            {

                // Any failure reading the configuration gets its own message, so it is not
                // mistaken for the module being absent.
                resultData.Result = false;
                resultData.Message = "Δεν είναι δυνατός ο εντοπισμός της ύπαρξης Windows Authentication module στον εγκατεστημένο IIS!";
                return resultData;
            }
        }

        /// <summary>
        /// With toOpen true, the method stops and then restarts both the pool and the site named
        /// SiteName, then recycles the pool. With toOpen false, it only stops them and reports each
        /// step. Every state change is committed immediately.
        /// </summary>
        public ResultData OpenClosePoolSite(bool toOpen, AppSettingsConfig appSettingsConfig)
        {
            ResultData resultData = new ResultData();

            if (toOpen)
            {
                try
                {
                    using ServerManager serverManager = new ServerManager();
                    string currSite = appSettingsConfig.SiteName;
                    // A missing pool or site leaves null here, and the first member access throws
                    // into the catch below, which reports failure for the whole restart.
                    ApplicationPool applicationPool = serverManager.ApplicationPools[currSite];
                    Site site = serverManager.Sites[currSite];
                    if (applicationPool.State != ObjectState.Stopped)
                    {
                        applicationPool.Stop();
                        serverManager.CommitChanges();
                    }
                    site.Stop();
                    serverManager.CommitChanges();

                    if (applicationPool.State != ObjectState.Started)
                    {
                        applicationPool.Start();
                        serverManager.CommitChanges();
                    }
                    site.Start();
                    serverManager.CommitChanges();
                    applicationPool.Recycle();
                    serverManager.CommitChanges();
                }
                catch (Exception)
                {

                    resultData.Result = false;
                    resultData.Message = "Αποτυχία εκκίνησης του application pool ή/και του site στον IIS!";
                    return resultData;
                }

                resultData.Result = true;
                resultData.Message = "Επιτυχία εκκίνησης του application pool ή/και του site στον IIS.";
                return resultData;
            }

            // Collects a note for each completed step. When a later step throws, the failure
            // message still says which of pool and site were already closed. For example, if the
            // site lookup throws after the pool was stopped, the message is "Αποτυχία!" followed
            // by the pool note.
            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                using ServerManager serverManager = new ServerManager();
                string currSite = appSettingsConfig.SiteName;
                ApplicationPool applicationPool = serverManager.ApplicationPools[currSite];
                if (applicationPool.State != ObjectState.Stopped)
                {
                    applicationPool.Stop();
                    serverManager.CommitChanges();
                    stringBuilder.Append("Το Application Pool έκλεισε ορθά στον IIS.");
                }
                else
                {
                    stringBuilder.Append("Το Application Pool ήταν ήδη κλειστό στον IIS.");
                }
                // The site is handled only after the pool, so a missing site fails after the pool
                // has already been stopped and committed.
                Site site = serverManager.Sites[currSite];
                if (site.State != ObjectState.Stopped)
                {
                    site.Stop();
                    serverManager.CommitChanges();
                    stringBuilder.Append(" Το Site έκλεισε σωστά στον IIS.");
                }
                else
                {
                    stringBuilder.Append(" Το Site ήταν ήδη κλειστό στον IIS.");
                }

            }
            catch (Exception)
            {
                resultData.Result = false;
                resultData.Message = $"Αποτυχία! {stringBuilder.ToString()} Η διαδικασία διακόπηκε!";
                return resultData;
            }
            // Success means both are now stopped, whether this call stopped them or they were
            // already stopped.
            resultData.Result = true;
            resultData.Message = $"Επιτυχία! {stringBuilder.ToString()} Η διαδικασία συνεχίζεται.";
            return resultData;
        }

        /// <summary>
        /// Ανακυκλώνει το Application Pool της τρέχουσας εγκατάστασης
        /// </summary>
        /// <param name="appSettingsConfig"></param>
        public void RecycleApplicationPool(AppSettingsConfig appSettingsConfig)
        {
            using ServerManager serverManager = new ServerManager();
            string currSite = appSettingsConfig.SiteName;
            // A pool missing under SiteName makes Recycle throw straight to the caller, since this
            // method neither catches nor returns a result.
            ApplicationPool applicationPool = serverManager.ApplicationPools[currSite];
            applicationPool.Recycle();
            serverManager.CommitChanges();
        }


        /// <summary>
        /// Returns true only for the Started state. In any other state (Starting, Stopping,
        /// Unknown) it issues Stop and commits before returning false, so a call on a half-started
        /// site leaves it stopped.
        /// </summary>
        public bool ChechIfSiteOpen(AppSettingsConfig appSettingsConfig)
        {
            using ServerManager serverManager = new ServerManager();
            string currSite = appSettingsConfig.SiteName;
            Site site = serverManager.Sites[currSite];
            if (site.State == ObjectState.Started)
            {
                return true;
            }
            site.Stop();
            serverManager.CommitChanges();
            return false;
        }
        /// <summary>
        /// Έλεγχος για άνοιγμα/κλείσιμο site στον IIS
        /// </summary>
        /// <param name="toOpen">Αληθής/Ψευδής: Εάν να ανοίξει ή να κλείσει το site</param>
        /// <param name="appSettingsConfig">Ρυθμίσεις του τρέχοντος αρχείου appsettings.json</param>
        /// <returns>True /  False </returns>
        public bool SwitchSite(bool toOpen, AppSettingsConfig appSettingsConfig)
        {
            using ServerManager serverManager = new ServerManager();
            string currSite = appSettingsConfig.SiteName;
            Site site = serverManager.Sites[currSite];
            if (site == null)
            {
                return false;
            }

            // Opening always restarts the site: it is stopped, paused for 2 seconds, then started,
            // even if it was already running.
            if (toOpen)
            {
                site.Stop();
                serverManager.CommitChanges();
                Thread.Sleep(2000);
                site.Start();
                serverManager.CommitChanges();
                return true;
            }
            // Closing returns false whether it stopped the site or found it already stopped, so
            // true means only that an open was done.
            if (site.State != ObjectState.Stopped)
            {
                site.Stop();
                serverManager.CommitChanges();
                return false;
            }
            return false;
        }

        /// <summary>
        /// Result true means the target folder is free, that is, FilesLocation combined with
        /// newSite (or with SiteName when newSite is empty) does not exist yet. With FilesLocation
        /// C:\inetpub and SiteName HRApi, an existing C:\inetpub\HRApi gives false. A blank
        /// FilesLocation skips the check and passes.
        /// </summary>
        public ResultData IsFolderAlreadyExists(AppSettingsConfig appSettingsConfig, string newSite = null)
        {
            ResultData resultData = new ResultData();
            string path = appSettingsConfig.FilesLocation;
            string siteName = string.IsNullOrEmpty(newSite) ? appSettingsConfig.SiteName : newSite;
            // A null name becomes empty, so Path.Combine returns FilesLocation itself and the
            // check turns into whether the parent folder exists.
            if (siteName is null)
                siteName = string.Empty;
            string folderPath = string.Empty;

            if (!string.IsNullOrWhiteSpace(path))
                folderPath = Path.Combine(path, siteName);

            if (!string.IsNullOrWhiteSpace(folderPath) && Directory.Exists(folderPath))
            {
                resultData.Result = false;
                resultData.Message = $"Υπάρχει ήδη φάκελος στο {path} με το όνομα {siteName} !";
            }
            else
            {
                resultData.Result = true;
            }
            return resultData;
        }

        /// <summary>
        /// Passes only when the site's own folder is free (IsFolderAlreadyExists) and the parent
        /// FilesLocation folder exists. A failure from the first check is returned with its message
        /// unchanged.
        /// </summary>
        public ResultData CheckIfFolderExists(AppSettingsConfig appSettingsConfig, string newSite = null)
        {
            ResultData resultData = new ResultData();
            string path = appSettingsConfig.FilesLocation;

            resultData = IsFolderAlreadyExists(appSettingsConfig, newSite);
            if (resultData.Result)
            {
                // Directory.Exists returns false for a null or blank path, so an unset
                // FilesLocation, which passed the first check, fails here with the not-found
                // message.
                if (!Directory.Exists(path))
                {
                    resultData.Result = false;
                    resultData.Message = $"Δεν υπάρχει ο φάκελος {path} !";
                    return resultData;
                }
                else
                {
                    resultData.Result = true;
                }
            }

            return resultData;
        }

        /// <summary>
        /// reverse picks which outcome passes: a found name gives Result = reverse and a missing
        /// one gives !reverse. Pass false to require a free name and true to require an existing
        /// one.
        /// </summary>
        public ResultData CheckIfSiteExists(AppSettingsConfig appSettingsConfig, bool reverse, string newSite = null)
        {
            ResultData resultData = new ResultData();
            string siteName = string.IsNullOrEmpty(newSite) ? appSettingsConfig.SiteName : newSite;

            using ServerManager serverManager = new ServerManager();
            if (serverManager.Sites[siteName] != null)
            {
                resultData.Result = reverse;
                resultData.Message = $"Υπάρχει ήδη site στον IIS με το όνομα '{siteName}'!";
                return resultData;
            }

            bool thereIsApp = false;

            // Besides site names, the name is compared with every application path in every site,
            // so a name already used as an application inside another site also counts as
            // existing.
            foreach (Site site in serverManager.Sites)
            {
                if (thereIsApp)
                {
                    break;
                }

                foreach (Application app in site.Applications)
                {
                    // Remove(0, 1) drops the leading slash, so application /HRApi compares as
                    // HRApi and the root application / becomes empty. The comparison is
                    // case-sensitive.
                    if (app.Path.Remove(0, 1).Equals(siteName))
                    {
                        thereIsApp = true;
                        break;
                    }
                }
            }

            if (thereIsApp)
            {
                resultData.Result = reverse;
                resultData.Message = $"Υπάρχει ήδη site στον IIS με το όνομα '{siteName}'!";
                return resultData;
            }


            resultData.Result = !reverse;
            resultData.Message = $"Δεν υπάρχει site στον IIS με το όνομα '{siteName}'.";
            return resultData;
        }
        /// <summary>
        /// Το επιστρεφόμενο αντικείμενο λαμβάνει τα ονόματα και τα paths που διαθέτει η τρέχουσα εγκατάσταση HR.API 
        /// </summary>
        /// <returns>Επιστρέφει λίστα</returns>
        public List<ServerInfo> GetInstalledHRApis()
        {

            // A site is listed only when a virtual directory of its root application holds this
            // executable.
            string hrAPI = "CalneniaHR.API.exe";
            List<ServerInfo> foundedHrApis = new List<ServerInfo>();
            using ServerManager serverManager = new ServerManager();
            // Only locally stored sites that have applications are examined. The port comes from
            // the first binding alone and stays 0 when the site has none.
            foreach (Site site in serverManager.Sites)
            {
                if (site.IsLocallyStored)
                {
                    if (site.Applications != null && site.Applications.Any())
                    {
                        int serverPort = 0;
                        foreach (Binding siteBinding in site.Bindings)
                        {
                            serverPort = siteBinding.EndPoint.Port;
                            break;
                        }
                        // Each virtual directory of the root application that holds the executable
                        // adds its own entry, so one site can appear more than once.
                        foreach (VirtualDirectory vDir in site.Applications["/"].VirtualDirectories)
                        {
                            if (System.IO.File.Exists(vDir.PhysicalPath + "\\" + hrAPI))
                            {
                                foundedHrApis.Add(new ServerInfo() { ServerName = site.Name, ApiPath = vDir.PhysicalPath,PortNumber = serverPort});
                            }
                        }
                    }
                }
            }
            return foundedHrApis;
        }

        /// <summary>
        /// False when the pool does not exist, is in any state other than Started, or the lookup
        /// throws, so a pool that is still starting also reads as not running.
        /// </summary>
        public bool IsApplicationPoolRunning(string poolName)
		{
			try
			{
				using (ServerManager serverManager = new ServerManager())
				{
					var appPool = serverManager.ApplicationPools[poolName];

					return (appPool is not null && 
						appPool.State == ObjectState.Started);
				}
			}
			catch (Exception ex)
			{
				return false;
			}
		}

		/// <summary>
		/// W3SVC is the IIS web publishing service. Only Running counts, and a missing service or
		/// any access error returns false instead of throwing.
		/// </summary>
		public  bool IsIISRunning()
		{
			try
			{
				using var serviceController = new ServiceController("W3SVC"); // Service name: W3SVC

				return serviceController.Status == ServiceControllerStatus.Running;
			}
			catch (Exception ex)
			{
				return false;
			}
		}
    }
}
