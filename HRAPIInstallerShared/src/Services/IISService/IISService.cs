using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Services;
using HR.API.Installer.Shared.Models.Settings;
using Microsoft.Web.Administration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.Versioning;
using HR.API.Installer.Shared.Services.Files;

namespace HR.API.Installer.Shared.Services.IISService
{
    /// <summary>
    /// This class hold all methods needed to create and set up new site in IIS
    /// </summary>
    public class ApiInstallOnIISService : IApiInstallOnIISService
    {
        /// <summary>
        /// Create and setup new site in IIS
        /// </summary>
        /// <param name="appSettingsConfig">AppSettingsConfig object includes
        /// all needed informations for the API site.</param>
        /// <returns>ResultData object.
        /// Result property indicates if
        /// the method is succesfull, also
        /// Message Property included additional 
        /// informations to result.</returns>
        [SupportedOSPlatform("windows")]
        public ResultData Start(AppSettingsConfig appSettingsConfig)
        {
            ResultData result = new ResultData();
            try
            {
                if ((appSettingsConfig == null) || (appSettingsConfig.SiteName == null))
                {
                    result.Result = false;
                    result.Message = "Αποτυχία ανάγνωσης ρυθμίσεων";
                    return result;
                }
                // The hosts entry always points the site name at the loopback address, so the name
                // resolves only on this machine.
                string ip = "127.0.0.1";
                string hostName = appSettingsConfig.SiteName;
                string filesLocation = appSettingsConfig.FilesLocation;
                string port = appSettingsConfig.Port;
                // A null port becomes empty so the binding string can still be built.
                if (string.IsNullOrEmpty(port))
                {
                    port = string.Empty;
                }

                //Write to hosts file
                if (!WriteToHosts(ip, hostName))
                {
                    result.Result = false;
                    result.Message = "Αποτυχία εγγραφής στο αρχείο hosts!";
                    return result;
                }

                //Create app pool
                if (!CreatePoolByName(hostName))
                {
                    result.Result = false;
                    result.Message = "Αποτυχία δημιουργίας του application pool!";
                    return result;
                }
                //Create site in IIS
                string physicalPath;
                // With no files location, the site and folder permissions are skipped entirely and
                // the run continues to the settings and recycle steps.
                if (filesLocation != null)
                {
                    physicalPath = Path.Combine(filesLocation, hostName);

                    if (!CreateSiteByName(hostName, physicalPath, port))
                    {
                        result.Result = false;
                        result.Message = "Αποτυχία δημιουργίας του site στον IIS!";
                        return result;
                    }

                    // FullControl is granted to IIS_IUSRS and inherited by subfolders and files,
                    // so the worker process can read and write everything under the site folder.
                    if (!ManagePermissions(physicalPath, "BUILTIN\\IIS_IUSRS", FileSystemRights.FullControl, AccessControlType.Allow, true))
                    {
                        result.Result = false;
                        result.Message = "Δεν ήταν δυνατή η παροχή read/write δικαιωμάτων στο φάκελο '" + physicalPath + @"' για το IIS_IUSRS account του server!";
                        return result;
                    }
                }

                //Change AppSettings file of HRAPI project
                if (!TryToChangeAppSettingsJsonFile(appSettingsConfig))
                {
                    result.Result = false;
                    result.Message = "Αποτυχία εγγραφής του domain στο configuration file του HRAPI!";
                    // Only this failure rolls back: the site, the pool of the same name and the
                    // install folder are removed. Earlier or later failures leave what was already
                    // created.
                    RemoveSiteAppPoolAndFolder(appSettingsConfig.SiteName, appSettingsConfig.SiteName, appSettingsConfig.PathToInstall);
                    return result;
                }

                //Recycle application pool
                if (!RecycleApplicationPoolByName(hostName))
                {
                    result.Result = false;
                    result.Message = "Αποτυχία κατά το recycle application pool!";
                    return result;
                }
            }
            catch (Exception exc)
            {
                result.Result = false;
                result.Message = "Υπήρξε κάποιο πρόβλημα κατά την εγκατάσταση του site στον IIS!" + Environment.NewLine + "Exception :" + exc.Message;
                return result;
            }
            result.Result = true;
            result.Message = "Η εγκατάσταση του site και οι ρυθμίσεις στον IIS πραγματοποιήθηκαν με επιτυχία.";
            return result;
        }

        /// <summary>
        /// Both names must be non-blank, otherwise the lookups cannot find the items to remove.
        /// </summary>
        private void RemoveSiteAppPoolAndFolder(string siteName, string appPoolName, string pathToInstall)
        {
            if (string.IsNullOrWhiteSpace(siteName))
                throw new ArgumentException("Site name must be provided.", "siteName");

            if (string.IsNullOrWhiteSpace(appPoolName))
                throw new ArgumentException("Application pool name must be provided.", "appPoolName");

            // The site is stopped before removal and the pool is removed after it, and both
            // removals are committed together.
            using (ServerManager manager = new ServerManager())
            {
                Site site = manager.Sites[siteName];

                if (site != null)
                {
                    if (site.State != ObjectState.Stopped)
                    {
                        site.Stop();
                    }

                    manager.Sites.Remove(site);
                }

                ApplicationPool appPool = manager.ApplicationPools[appPoolName];

                if (appPool != null)
                {
                    if (appPool.State != ObjectState.Stopped)
                    {
                        appPool.Stop();
                    }

                    manager.ApplicationPools.Remove(appPool);
                }

                manager.CommitChanges();
            }

            // This check runs after the IIS commit, so a missing path still leaves the site and
            // pool removed.
            if (string.IsNullOrWhiteSpace(pathToInstall))
                throw new ArgumentException("Path must be provided.", "pathToInstall");

            if (Directory.Exists(pathToInstall))
            {
                // Removes the folder with everything in it.
                Directory.Delete(pathToInstall, true);
            }
        }

        /// <summary>
        /// Edit Appsettings of IIS on all api projects with user's inputs.
        /// </summary>
        /// <param name="appSettingsConfig">AppSettingsConfig object includes
        /// all needed informations for the API site.</param>
        /// <returns>ResultData object.
        /// Result property indicates if
        /// the method is succesfull, also
        /// Message Property included additional 
        /// informations to result.</returns>
        public ResultData EditAppSettingsChangesOnIIS(AppSettingsConfig appSettingsConfig)
        {
            ResultData result = new ResultData();
            try
            {
                // Only the settings file is changed here; the pool is not recycled, so the running
                // site keeps its old settings until it restarts.
                if ((appSettingsConfig == null) || (appSettingsConfig.SiteName == null))
                {
                    result.Result = false;
                    result.Message = "Αποτυχία ανάγνωσης ρυθμίσεων";
                    return result;
                }

                //Change AppSettings file of HRAPI project
                if (!TryToChangeAppSettingsJsonFile(appSettingsConfig))
                {
                    result.Result = false;
                    result.Message = "Αποτυχία εγγραφής του domain στο configuration file του HRAPI!";
                    return result;
                }
            }
            catch
            {
                result.Result = false;
                result.Message = "Υπήρξε κάποιο πρόβλημα κατά την εγκατάσταση του site στον IIS!";
                return result;
            }
            result.Result = true;
            result.Message = "Οι ρυθμίσεις στον IIS εφαρμόστηκαν με επιτυχία.";
            return result;
        }
        #region Hosts file actions

        /// <summary>
        /// Write to host file the IP and hostName input
        /// </summary>
        /// <param name="IP">string that represent IP.</param>
        /// <param name="host">string that represent hostName.</param>
        /// <returns>True or False.</returns>
        private static bool WriteToHosts(string IP, string host)
        {
            try
            {
                if (!(IP == "127.0.0.1" && host == "localhost"))
                {
                    string hostFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"drivers/etc/hosts");
                    // Splitting on Environment.NewLine means a file with bare line feeds comes
                    // back as a single element and is filtered as one line.
                    string[] lines = FileService.ReadFile(hostFilePath).Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                    string newHostFile = "";

                    // Every line containing the host as a substring is dropped, so a host "hr"
                    // also removes lines mentioning "hrapi" or comments naming it; the entry is
                    // then re-added once, which keeps repeated runs from duplicating it.
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (!lines[i].Contains(host))
                        {
                            newHostFile += lines[i] + Environment.NewLine;
                        }
                    }
                    // Trimming removes the trailing newline added by the loop, so exactly one line
                    // break separates the old content from the new entry.
                    newHostFile = newHostFile.Trim();
                    newHostFile += Environment.NewLine + IP + " " + host;

                    FileService.WriteFile(hostFilePath, newHostFile, false);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        #endregion Hosts file actions

        #region IIS actions
        /// <summary>
        /// Create and setup new application pool in IIS
        /// </summary>
        /// <param name="name">The name of application pool</param>
        /// <returns>True or False</returns>
        private static bool CreatePoolByName(string name)
        {
            // The pool name is the site name, so it is checked against the site-name rules before
            // use.
            char[] invalidSiteNameChars = SiteCollection.InvalidSiteNameCharacters();
            if (name.IndexOfAny(invalidSiteNameChars) > -1)
            {
                throw new Exception("Invalid pool name: '" + name + "'");
            }

            using ServerManager serverManager = new ServerManager();
            // Add throws if a pool with this name already exists, so a second Start for the same
            // site fails here and is reported through the outer catch, not through the pool
            // failure message.
            ApplicationPool pool = serverManager.ApplicationPools.Add(name);

            // An empty runtime version sets the pool to "No Managed Code".
            pool.ManagedRuntimeVersion = "";
            pool.ManagedPipelineMode = ManagedPipelineMode.Integrated;

            serverManager.CommitChanges();
            return true;
        }

        /// <summary>
        /// Create and setup new site in IIS
        /// </summary>
        /// <param name="name">The name of site</param>
        /// <param name="path">The application path of site</param>
        /// <param name="port">The port of site</param>
        /// <returns>True or False</returns>
        private bool CreateSiteByName(string name, string path, string port)
        {
            char[] invalidSiteNameChars = SiteCollection.InvalidSiteNameCharacters();
			
			if (name.IndexOfAny(invalidSiteNameChars) > -1)
            {
                throw new Exception("Invalid site name: '" + name + "'");
            }
			
            using ServerManager serverManager = new ServerManager();
            // The binding has the form "*:port:host", so with port "8080" and host "hr.local" it
            // becomes "*:8080:hr.local". An empty port gives "*::hr.local", which IIS does not
            // accept, so the caller's empty default ends up in the outer catch.
            Site site = serverManager.Sites.Add(name, "http", "*:" + port + ":" + name, path);
            // The site runs in the pool created under the same name, so the pool must already
            // exist before this is committed.
            site.ApplicationDefaults.ApplicationPoolName = name;
            
            serverManager.CommitChanges();
            return true;
        }

        /// <summary>
        /// Recycle application pool by pool name.
        /// </summary>
        /// <param name="poolName">The application pool name.</param>
        /// <returns>True or False</returns>
        private static bool RecycleApplicationPoolByName(string poolName)
        {
            try
            {
                // Recycle acts on the running pool and CommitChanges writes any pending
                // configuration.
                using ServerManager srm = new ServerManager();
                // A missing pool returns false without throwing, so callers show their recycle
                // message.
                if (srm.ApplicationPools[poolName] != null)
                {
                    srm.ApplicationPools[poolName].Recycle();
                    srm.CommitChanges();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion IIS actions

        /// <summary>
        /// Adds or Removes access rules on directory.
        /// </summary>
        /// <param name="directory">Directory to be managed</param>
        /// <param name="account">Account to be added or removed</param>
        /// <param name="rights">FileSystemRights to be managed</param>
        /// <param name="controlType">Access Control type to be managed</param>
        /// <param name="addAccess">If true, account will be added. Otherwise, removed.</param>
        /// <returns>True or False</returns>
        [SupportedOSPlatform("windows")]
        private static bool ManagePermissions(string directory, string account, FileSystemRights rights, AccessControlType controlType, bool addAccess)
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(directory);

                DirectorySecurity dirSecurity = dirInfo.GetAccessControl();

                // Inherited rules are included, so a matching rule inherited from a parent folder
                // counts as already present and no explicit rule is added.
                AuthorizationRuleCollection accessRules = dirSecurity.GetAccessRules(true, true, typeof(NTAccount));

                bool hasPersmission = false;
                foreach (FileSystemAccessRule accessRule in accessRules)
                {
                    // The names are compared ignoring case. HasFlag means any rule whose rights
                    // include the requested set counts as a match.
                    if (accessRule.IdentityReference.Value.ToLower() == account.ToLower() && accessRule.FileSystemRights.HasFlag(rights) && accessRule.AccessControlType == controlType)
                    {
                        hasPersmission = true;
                        break;
                    }
                }

                if (addAccess)
                {
                    if (!hasPersmission)
                        dirSecurity.AddAccessRule(new FileSystemAccessRule(account,
                           rights,
                           InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                           PropagationFlags.None,
                           controlType));
                }
                else
                {
                    if (hasPersmission)
                        dirSecurity.RemoveAccessRule(new FileSystemAccessRule(account, rights, controlType));
                }

                // The descriptor is written back even when nothing changed.
                dirInfo.SetAccessControl(dirSecurity);
            }
            catch (Exception ex)
            {
                // Any failure, including a missing directory, is reported only as false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Change AppSettings File Of HRAPI
        /// </summary>
        /// <param name="appSettingsConfig">AppSettingsConfig object input.</param>
        /// <returns>True or False</returns>
        private static bool TryToChangeAppSettingsJsonFile(AppSettingsConfig appSettingsConfig)
        {
            // A null config returns false before the file service is called.
            if (appSettingsConfig == null)
                return false;

            ResultData resultData = FileService.ChangeAppSettingsJsonFile(appSettingsConfig);

            return resultData.Result;
        }

        /// <summary>
        /// Update Appsettings of HRAPI with user's inputs.
        /// </summary>
        /// <param name="appSettingsConfig">AppSettingsConfig object input.</param>
        /// <param name="poolName">Name of the application pool input.</param>
        /// <returns>ResultData object.
        /// Result property indicates if
        /// the method is succesfull, also
        /// Message Property included additional 
        /// informations to result.</returns>
        public ResultData SaveNewDatabaseConfigs(AppSettingsConfig appSettingsConfig, string poolName)
        {
        ResultData result = new ResultData();
        try
        {
            //Change AppSettings file of HRAPI project
            if (!TryToChangeAppSettingsJsonFile(appSettingsConfig))
            {
                result.Result = false;
                result.Message = "Αποτυχία εγγραφής του domain στο configuration file του HRAPI!";
                return result;
            }

            //Recycle application pool
            if (!RecycleApplicationPoolByName(poolName))
            {
                result.Result = false;
                result.Message = "Αποτυχία κατά το recycle του application pool!";
                return result;
            }
            
        }
        catch (Exception exc)
        {
            result.Result = false;
            result.Message = "Υπήρξε κάποιο πρόβλημα κατά την εγκατάσταση του site στον IIS!";
            return result;
        }
        result.Result = true;
        result.Message = "Η ενημέρωση ρυθμίσεων και το recycle του application pool πραγματοποιήθηκαν με επιτυχία.";
        return result;
        }
    }

    public class ServerInfo
    {
        public string ServerName { get; set; }
        public string ApiPath { get; set; }
        public int PortNumber { get; set; }
    }
}
