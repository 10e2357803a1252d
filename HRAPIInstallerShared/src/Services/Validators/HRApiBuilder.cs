/*
 * Runs the pre-install and post-install checks for the HR API and gathers their outcomes in one
 * HRAPI object held by the builder. Each check method calls a connectivity, IIS, OS, file or
 * database service and copies the returned ResultData into a named flag on that object. It also
 * makes that result the latest ResultData, appends it to Results and returns the builder, so
 * checks can be chained. Build chains the environment checks with && and then runs the database
 * check for the product group, while BuildAfterInstalled checks only the installed files. State
 * accumulates across calls on one instance, so each independent run needs a fresh builder.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.ConnectivityService;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.IISService;
using HR.API.Installer.Shared.Services.OracleServer;
using HR.API.Installer.Shared.Services.OSInfo;
using HR.API.Installer.Shared.Services.SQLServer;
using HR.API.Installer.Shared.Utilities;
using System;

namespace HR.API.Installer.Shared.Services.Validators
{
    public class HRApiBuilder : IHRApiBuilder
    {
        private readonly ISQLServerAdmin _sqlServerAdmin;
        private readonly IOracleServerAdmin _oracleServerAdmin;
        private readonly IConnectivity _connectivity;
        private readonly IAdminIIS _checkIIS;
        private readonly IOsAdminService _checkOSVersion;
        private readonly IApiInstallOnIISService _apiInstallOnIISService;
        /// <summary>
        /// Every check writes to this one object, and Build and BuildAfterInstalled return it; the
        /// same instance is returned each time, so a caller's reference also reflects checks run
        /// later.
        /// </summary>
        private readonly HRAPI _hrapiValidationRules = new HRAPI();

        public HRApiBuilder(
            ISQLServerAdmin sqlServerAdmin,
            IOracleServerAdmin oracleServerAdmin,
            IConnectivity connectivity,
            IAdminIIS checkIIS,
            IOsAdminService checkOSVersion,
            IApiInstallOnIISService apiInstallOnIISService)
        {
            _sqlServerAdmin = sqlServerAdmin;
            _oracleServerAdmin = oracleServerAdmin;
            _connectivity = connectivity;
            _checkIIS = checkIIS;
            _checkOSVersion = checkOSVersion;
            _apiInstallOnIISService = apiInstallOnIISService;
        }

        /// <summary>
        /// Pre-install validation for a product group; returns the shared HRAPI with IsValid set
        /// and every recorded check in Results.
        /// </summary>
        public HRAPI Build(
            ProductGroup productGroup,
            ref AppSettingsConfig appSettingsConfig)
        {
            // Stays false when any environment check fails or the product group matches no case
            // below.
            var isValid = false;
            // Each term runs a check and then reads the flag it has just set. Because && stops at
            // the first false, later checks never run, and Results lists only the checks up to and
            // including the first failure. The order therefore decides which failure is reported:
            // for example, without admin rights nothing else is probed.
            if (HasAdminRights().
                _hrapiValidationRules.HasAdminRights &&

                HasWindowsServer2012AndUp().
                _hrapiValidationRules.HasOsWindowsServer2012AndUp &&

                HasInternetConnection().
                _hrapiValidationRules.HasInternetConnection &&

                HasDirectoryAccess(appSettingsConfig).
                _hrapiValidationRules.HasDirectoryAccess &&

                HasLorleNexConnection().
                _hrapiValidationRules.HasLorleNexConnection &&

                HasIISInstalled().
                _hrapiValidationRules.HasInstalledIIS &&

                HasValidIISVersion().
                _hrapiValidationRules.HasValidIISVersion &&

                CheckIfFolderExistsOnIIS(appSettingsConfig).
                _hrapiValidationRules.IsFolderExistsOnIIS &&

                CheckIfSiteExistsOnIIS(appSettingsConfig, false).
                _hrapiValidationRules.CheckIfWebAPIExists &&

                HasPoolExists(false, appSettingsConfig).
                _hrapiValidationRules.IsPoolExist &&

                HasFreePort(appSettingsConfig).
                _hrapiValidationRules.HasPortFree)
            {
                // The database check runs only after every environment check passes, and its
                // result alone becomes IsValid; a product group not listed here leaves IsValid
                // false.
                switch (productGroup)
                {
                    // Oracle-backed groups are validated through the Oracle admin service.
                    case ProductGroup.ScanHRMS_ORACLE:
                    case ProductGroup.HCM_ORACLE:
                    case ProductGroup.ESS:
                        isValid = HasOracleSQLConnection(productGroup, ref appSettingsConfig).
                            _hrapiValidationRules.HasOracleSQLServerConnection;
                        break;
                    // SQL Server groups are validated through the SQL Server admin service.
                    case ProductGroup.PylonHRM_MSSQL:
                    case ProductGroup.PremiumHRM_MSSQL:
                    case ProductGroup.HCM_MSSQL:
                    case ProductGroup.SHR_MSSQL:
                        isValid = HasMSSQLConnection(productGroup, ref appSettingsConfig).
                        _hrapiValidationRules.HasMSSQLServerConnection;
                        break;
                }
            }
            // IsValid is overwritten on every call, while Results keeps the entries from earlier
            // calls on this instance.
            _hrapiValidationRules.IsValid = isValid;
            return _hrapiValidationRules;
        }

        /// <summary>
        /// Post-install validation: needs more than 50 files in the install folder and matching dll
        /// and exe versions; the version check runs only when the count passes.
        /// </summary>
        public HRAPI BuildAfterInstalled(
            ref AppSettingsConfig appSettingsConfig)
        {
            var isValid = false;
            if (HasCorrectFilesCount(appSettingsConfig).
                _hrapiValidationRules.HasCorrectFilesCount &&

                HasCorrectVersion(appSettingsConfig).
                _hrapiValidationRules.HasCorrectVersion)
            {
                isValid = true;
            }
            _hrapiValidationRules.IsValid = isValid;
            return _hrapiValidationRules;
        }

        /// <summary>
        /// Runs only the database check for the group, with none of the environment checks; returns
        /// false for groups with no case.
        /// </summary>
        public bool HasDatabaseConnection(
            ProductGroup productGroup,
            ref AppSettingsConfig appSettingsConfig)
        {
            var hasDBConnection = false;
            switch (productGroup)
            {
                case ProductGroup.ScanHRMS_ORACLE:
                case ProductGroup.HCM_ORACLE:
                case ProductGroup.ESS:
                    hasDBConnection = HasOracleSQLConnection(productGroup, ref appSettingsConfig).
                        _hrapiValidationRules.HasOracleSQLServerConnection;
                    break;
                case ProductGroup.PylonHRM_MSSQL:
                case ProductGroup.PremiumHRM_MSSQL:
                case ProductGroup.HCM_MSSQL:
                case ProductGroup.SHR_MSSQL:
                    hasDBConnection = HasMSSQLConnection(productGroup, ref appSettingsConfig).
                        _hrapiValidationRules.HasMSSQLServerConnection;
                    break;
            }
            return hasDBConnection;
        }

        public HRApiBuilder HasCorrectFilesCount(AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // Counts files under PathToInstall; a count of 50 fails with a message and 51
                // passes.
                int numberOfFiles = FileService.GetFilesCount(appSettingsConfig.PathToInstall);
                var rd = new ResultData
                {
                    Result = numberOfFiles > 50,
                    Message = numberOfFiles <= 50 ? "Το πλήθος των αρχείων είναι μικρότερο από 50 αρχεία." : "",
                    NameOfRules = nameof(HasCorrectFilesCount)
                };
                // ResultData always holds the result of the most recent check, whichever check
                // that was.
                _hrapiValidationRules.ResultData = rd;
                _hrapiValidationRules.HasCorrectFilesCount = rd.Result;
                if (rd != null)
                {
                    _hrapiValidationRules.Results.Add(rd);
                }
            }
            catch (Exception e)
            {
                // A failed count adds the exception message to Results but leaves
                // HasCorrectFilesCount and ResultData as they were.
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasCorrectFilesCount)
                };
                _hrapiValidationRules.Results.Add(result);
                return this;
            }
            return this;
        }

        /// <summary>
        /// Neither Build nor BuildAfterInstalled calls this; it sets HasFileSizeUpToFiveMbytes only
        /// for callers that invoke it directly.
        /// </summary>
        public HRApiBuilder HasFileSizeUpToFiveMbytes(AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // PathToInstall is treated as a single file; FileInfo.Length throws
                // FileNotFoundException when no file exists at that path, including when the path
                // is a directory.
                var fileinfo = new System.IO.FileInfo(appSettingsConfig.PathToInstall);
                long fileSize = fileinfo.Length;
                // The limit is 5 * 1024 * 1024 = 5,242,880 bytes and must be exceeded. A file of
                // exactly that size fails but gets an empty Message, because the message test uses
                // a strict less-than.
                var rd = new ResultData
                {
                    Result = fileSize > (5 * 1024 * 1024),
                    Message = fileSize == 0 || fileSize < (5 * 1024 * 1024) ? "Το μέγεθος του αρχείου "
                    + appSettingsConfig.PathToInstall + " είναι μικρότερο από 5MB" : "",
                    NameOfRules = nameof(HasFileSizeUpToFiveMbytes)
                };
                _hrapiValidationRules.ResultData = rd;
                _hrapiValidationRules.HasFileSizeUpToFiveMbytes = rd.Result;
                if (rd != null)
                {
                    _hrapiValidationRules.Results.Add(rd);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasFileSizeUpToFiveMbytes)
                };
                return this;
            }
        }

        public HRApiBuilder HasCorrectVersion(AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // Both files are read from PathToInstall and their version strings are compared
                // exactly; any difference fails the check.
                string APIversion = FileService.GetFileVersion(appSettingsConfig.PathToInstall + "\\CalneniaHR.API.dll");
                string APPversion = FileService.GetFileVersion(appSettingsConfig.PathToInstall + "\\CalneniaHR.API.exe");
                ResultData rd;
                if (APIversion != APPversion)
                {
                    rd = new ResultData
                    {
                        Result = false,
                        Message = "Οι εκδόσεις των αρχείων διαφέρουν.",
                        NameOfRules = nameof(HasCorrectVersion)
                    };
                }
                else
                {
                    rd = new ResultData
                    {
                        Result = true,
                        Message = "",
                        NameOfRules = nameof(HasCorrectVersion)
                    };
                }
                _hrapiValidationRules.ResultData = rd;
                _hrapiValidationRules.HasCorrectVersion = rd.Result;
                if (rd != null)
                {
                    _hrapiValidationRules.Results.Add(rd);
                }
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasCorrectVersion)
                };
                // As with the file count, an exception is added to Results without setting
                // HasCorrectVersion.
                _hrapiValidationRules.Results.Add(result);
                return this;
            }
            return this;
        }

        public HRApiBuilder HasInternetConnection()
        {
            try
            {
                // The connectivity service decides Result and Message; the builder only records
                // them and stamps the rule name.
                var resultData = _connectivity.CheckForInternetConnection();
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasInternetConnection = resultData.Result;
                // NameOfRules is replaced with this method's name, so each Results entry can be
                // traced to the check that produced it.
                resultData.NameOfRules = nameof(HasInternetConnection);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasInternetConnection)
                };
                return this;
            }
            return this;
        }

        public HRApiBuilder HasLorleNexConnection()
        {
            try
            {
                // The outcome feeds Build's fifth condition, so it runs only after admin rights,
                // OS version, internet and directory access have passed.
                var resultData = _connectivity.CheckLorleNexConnectivity();
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasLorleNexConnection = resultData.Result;
                resultData.NameOfRules = nameof(HasLorleNexConnection);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasLorleNexConnection)
                };
                return this;
            }
        }

        public HRApiBuilder HasWindowsServer2012AndUp()
        {
            try
            {
                // The OS version check, the admin-rights check and both permission checks all come
                // from the same OS service.
                var resultData = _checkOSVersion.CheckOSVersion();
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasOsWindowsServer2012AndUp = resultData.Result;
                resultData.NameOfRules = nameof(HasWindowsServer2012AndUp);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasWindowsServer2012AndUp)
                };
                return this;
            }
        }

        public HRApiBuilder HasIISInstalled()
        {
            try
            {
                // TryStart on the IIS service decides whether IIS counts as installed.
                var resultData = _checkIIS.TryStart();
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasInstalledIIS = resultData.Result;
                resultData.NameOfRules = nameof(HasIISInstalled);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasIISInstalled)
                };
                return this;
            }
        }

        public HRApiBuilder HasValidIISVersion()
        {
            try
            {
                // The version rule is applied inside the IIS service; this method only records its
                // outcome.
                var resultData = _checkIIS.TryVersion();
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasValidIISVersion = resultData.Result;
                resultData.NameOfRules = nameof(HasValidIISVersion);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasValidIISVersion)
                };
                return this;
            }
        }

        public HRApiBuilder HasTheSameNameInIIS(AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // Passes true as the first argument of OpenClosePoolSite; Build does not call this
                // check.
                var resultData = _checkIIS.OpenClosePoolSite(true, appSettingsConfig);
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasTheSameNameInPoolIIS = resultData.Result;
                resultData.NameOfRules = nameof(HasTheSameNameInIIS);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasTheSameNameInIIS)
                };
                return this;
            }
        }

        public HRApiBuilder HasFreePort(AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // The port comes from appSettingsConfig; as the last environment check in Build,
                // it runs only if every earlier one passed.
                var resultData = _connectivity.CheckIfPortFree(appSettingsConfig);
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasPortFree = resultData.Result;
                resultData.NameOfRules = nameof(HasFreePort);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasFreePort)
                };
                return this;
            }
        }

        public HRApiBuilder CheckIfFolderExistsOnIIS(AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // appSettingsConfig.SiteName is passed as the name to look for.
                var resultData = _checkIIS.CheckIfFolderExists(appSettingsConfig, appSettingsConfig.SiteName);
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.IsFolderExistsOnIIS = resultData.Result;
                resultData.NameOfRules = nameof(CheckIfFolderExistsOnIIS);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(CheckIfFolderExistsOnIIS)
                };
                return this;
            }
        }

        public HRApiBuilder CheckIfSiteExistsOnIIS(AppSettingsConfig appSettingsConfig, bool reverse)
        {
            try
            {
                // reverse is passed straight to the IIS service; Build passes false.
                var resultData = _checkIIS.CheckIfSiteExists(appSettingsConfig, reverse, appSettingsConfig.SiteName);
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.CheckIfWebAPIExists = resultData.Result;
                resultData.NameOfRules = nameof(CheckIfSiteExistsOnIIS);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(CheckIfSiteExistsOnIIS)
                };
                return this;
            }
        }

        public HRApiBuilder HasPoolExists(
            bool isUpdate,
            AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // isUpdate is passed straight to the IIS service; Build passes false.
                var resultData = _checkIIS.CheckIfPoolExists(isUpdate, appSettingsConfig);
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.IsPoolExist = resultData.Result;
                resultData.NameOfRules = nameof(HasPoolExists);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasPoolExists)
                };
                return this;
            }
        }

        public HRApiBuilder HasAdminRights()
        {
            try
            {
                // First check in Build, so without admin rights no other check runs.
                var resultData = _checkOSVersion.HasAdminRightsOnWindows();
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasAdminRights = resultData.Result;
                resultData.NameOfRules = nameof(HasAdminRights);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasAdminRights)
                };
                return this;
            }
        }

        public HRApiBuilder HasDirectoryAccess(AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // Permissions are checked on FilesLocation, not on PathToInstall.
                var resultData = _checkOSVersion.HasDirectoryPermissions(appSettingsConfig.FilesLocation);
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasDirectoryAccess = resultData.Result;
                resultData.NameOfRules = nameof(HasDirectoryAccess);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasDirectoryAccess)
                };
                // Here an exception is added to Results, so the failure reason stays visible to
                // the caller.
                _hrapiValidationRules.Results.Add(result);
                return this;
            }
        }

        public HRApiBuilder HasFileAccess(AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // Checks file permissions on FilesLocation; Build does not call this.
                var resultData = _checkOSVersion.HasFilePermissions(appSettingsConfig.FilesLocation);
                _hrapiValidationRules.ResultData = resultData;
                _hrapiValidationRules.HasFileAccess = resultData.Result;
                resultData.NameOfRules = nameof(HasFileAccess);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasFileAccess)
                };
                return this;
            }
        }

        public HRApiBuilder HasMSSQLConnection(
            ProductGroup productGroup,
            ref AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // appSettingsConfig is passed by ref, so the SQL Server service may replace the
                // caller's settings object, and that change flows back through Build to its
                // caller.
                var resultData = _sqlServerAdmin.CheckIfDatabaseExistsAndHasCorrectDB(productGroup, ref appSettingsConfig);
                // Only the flag is set; ResultData is not updated and NameOfRules keeps whatever
                // the service returned.
                _hrapiValidationRules.HasMSSQLServerConnection = resultData.Result;
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasMSSQLConnection)
                };
                _hrapiValidationRules.Results.Add(result);
                return this;
            }
        }

        public HRApiBuilder HasOracleSQLConnection(
            ProductGroup productGroup, ref AppSettingsConfig appSettingsConfig)
        {
            try
            {
                // The settings flow by ref here as in the SQL Server check; this result also gets
                // this method's rule name.
                var resultData = _oracleServerAdmin.CheckIfDatabaseExistsAndHasCorrectDB(
                    productGroup, ref appSettingsConfig);

                _hrapiValidationRules.HasOracleSQLServerConnection = resultData.Result;
                resultData.NameOfRules = nameof(HasOracleSQLConnection);
                if (resultData != null)
                {
                    _hrapiValidationRules.Results.Add(resultData);
                }
                return this;
            }
            catch (Exception e)
            {
                var result = new ResultData
                {
                    Result = false,
                    Message = e.Message,
                    NameOfRules = nameof(HasOracleSQLConnection)
                };
                // An exception from either database check is added to Results, and the connection
                // flag is not set.
                _hrapiValidationRules.Results.Add(result);
                return this;
            }
        }
    }
}
