/*
 * Handles an installer's file work under a root folder: it keeps its own settings in
 * appsettingsconfig.json and user.parameters.json, unzips an install package into a fixed temp
 * folder, copies directory trees to an install path, and rewrites the installed appsettings.json.
 * Passwords stay in plain text in memory; they pass through the Decrypt and Encrypt extensions,
 * with save paths encrypting through EncryptSecrets and load paths decrypting. Every
 * appsettings.json read goes through RebuildJson first, so a Users value of "*" or null becomes a
 * one-element placeholder array before it is deserialized into AppSettings. Most public methods
 * catch exceptions and report failure as a bool, a Tuple flag or a ResultData.
 */
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.DTOs;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace HR.API.Installer.Shared.Services.Files
{
    public static class FileService
    {
        /// <summary>
        /// Empties the folder but keeps the folder itself: files first, then each subdirectory with
        /// its contents. A path that does not exist is ignored.
        /// </summary>
        public static void CleanOldFiles(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Exists)
            {
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo dir in di.GetDirectories())
                {
                    dir.Delete(true);
                }
            }
        }
        /// <summary>
        /// Returns the version resource's FileVersion text. The result is an empty string both when
        /// the file is missing and when it has no version, so callers cannot tell the two cases
        /// apart.
        /// </summary>
        public static String GetFileVersion(String fullPath)
        {
            if (File.Exists(fullPath))
            {
                var fileVersionInfo = FileVersionInfo.GetVersionInfo(fullPath);
                if (fileVersionInfo.FileVersion == null)
                {
                    return string.Empty;
                }
                return fileVersionInfo.FileVersion;
            }
            return string.Empty;
        }
        /// <summary>
        /// Counts only the files directly in the folder, not those in subfolders, and returns 0
        /// when the folder does not exist.
        /// </summary>
        public static int GetFilesCount(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Exists)
            {
                return di.GetFiles().Length;
            }
            return 0;
        }
        /// <summary>
        /// Size in MiB, for example 5,242,880 bytes / 1,048,576 = 5.0. FileInfo.Length throws for a
        /// missing file, and this method does not catch it.
        /// </summary>
        public static double GetFileSize(string path)
        {
            FileInfo fi = new FileInfo(path);
            return fi.Length / (1024.0 * 1024.0);
        }
        /// <summary>
        /// Writes appsettingsconfig.json from a field-by-field copy of the input. Any exception,
        /// including one from directory creation or writing, is turned into false.
        /// </summary>
        public static bool SaveAppConfig(string rootPath, AppSettingsConfig appSettingsConfig)
        {
            try
            {
                string parmetersFile = Path.Combine(rootPath, "appsettingsconfig.json");
                var created = CreateDirectoryAndFileIfNotExists(rootPath, parmetersFile);
                if (!created)
                {
                    return false;
                }
                
                // EncryptSecrets changes the object it is given, so it works on this new instance
                // and the caller's passwords stay in plain text.
                var jsonStr = JsonConvert.SerializeObject(EncryptSecrets(new AppSettingsConfig
                {
                    ProductKind = appSettingsConfig.ProductKind,
                    ZipLocation = appSettingsConfig.ZipLocation,
                    FilesLocation = appSettingsConfig.FilesLocation,
                    SiteName = appSettingsConfig.SiteName,
                    Port = appSettingsConfig.Port,
                    IsColdStart = appSettingsConfig.IsColdStart,
                    PathToInstall = appSettingsConfig.PathToInstall,
                    Zip = appSettingsConfig.Zip,
                    Host = appSettingsConfig.Host,
                    PortNumber = appSettingsConfig.PortNumber,
                    DatabaseServer = appSettingsConfig.DatabaseServer,
                    DatabaseUsername = appSettingsConfig.DatabaseUsername,
                    DatabasePassword = appSettingsConfig.DatabasePassword,
                    DatabaseName = appSettingsConfig.DatabaseName,
                    ConnectionString = appSettingsConfig.ConnectionString,
                    APIUsername = appSettingsConfig.APIUsername,
                    APIPassword = appSettingsConfig.APIPassword,
                    APIConnectionDuration = appSettingsConfig.APIConnectionDuration,
                    Audience = appSettingsConfig.Audience,
                    Issuer = appSettingsConfig.Issuer,
                    SecretKey = appSettingsConfig.SecretKey
                }));
                File.WriteAllText(parmetersFile, jsonStr);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Seeds appsettingsconfig.json with a default config whose IsColdStart is true. It returns
        /// false when the file already exists, so false does not always mean an error. The root
        /// folder is not created here, so a missing folder makes the write throw, which also gives
        /// false.
        /// </summary>
        public static bool CreateAppSettingsFile(string rootPath)
        {
            string appSettingsFileName = Path.Combine(rootPath, "appsettingsconfig.json");
            if (File.Exists(appSettingsFileName))
            {
                return false;
            }
            AppSettingsConfig appSettingsConfig = new AppSettingsConfig
            {
                IsColdStart = true,
            };
            try
            {
                var jsonStr = JsonConvert.SerializeObject(appSettingsConfig);
                File.WriteAllText(appSettingsFileName, jsonStr);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Unlike SaveAppConfig, this encrypts the caller's own object. After the call,
        /// parameters.APIPassword and DatabasePassword hold the encrypted form, so later callers
        /// such as AddUsersToAppSettings see changed values.
        /// </summary>
        public static bool SaveAppSettingsParameters(string rootPath, AppSettingsConfig parameters)
        {
            try
            {
                string parmetersFile = Path.Combine(rootPath, "appsettingsconfig.json");
                
                parameters = EncryptSecrets(parameters);

                var created = CreateDirectoryAndFileIfNotExists(rootPath, parmetersFile);
                if (!created)
                {
                    return false;
                }
                var jsonStr = JsonConvert.SerializeObject(parameters);
                File.WriteAllText(parmetersFile, jsonStr);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Each non-blank password is decrypted and then encrypted again, so the stored value is
        /// the encryption of whatever Decrypt returns. An API password of exactly "*" is stored as
        /// "*". Blank values are left as they are.
        /// </summary>
        private static AppSettingsConfig EncryptSecrets(AppSettingsConfig parameters)
        {
            if (!string.IsNullOrWhiteSpace(parameters.APIPassword))
            {
                string decryptedPassword = parameters.APIPassword.Decrypt();

                string encryptedPassword = parameters.APIPassword == "*" ? "*" : decryptedPassword.Encrypt();
                parameters.APIPassword = encryptedPassword;
            }

            if (!string.IsNullOrWhiteSpace(parameters.DatabasePassword))
            {
                string decryptedPassword = parameters.DatabasePassword.Decrypt();
                string encryptedPassword = decryptedPassword.Encrypt();
                parameters.DatabasePassword = encryptedPassword;
            }
            return parameters;
        }
        /// <summary>
        /// Creates the folder and an empty file when they are missing, so a first run reads an
        /// empty file instead of failing. A true flag does not promise a non-null config, so
        /// callers must still check the second item.
        /// </summary>
        public static Tuple<bool, AppSettingsConfig> LoadAppSettinsConfig(string rootPath)
        {
            string appConfigFile = Path.Combine(rootPath, "appsettingsconfig.json");
            var created = CreateDirectoryAndFileIfNotExists(rootPath, appConfigFile);
            if (!created)
            {
                return new Tuple<bool, AppSettingsConfig>(false, default);
            }
            try
            {
                var jsonStr = File.ReadAllText(appConfigFile);
                var appSettingsConfig = JsonConvert.DeserializeObject<AppSettingsConfig>(jsonStr);
                if (appSettingsConfig != null)
                {
                    if (!string.IsNullOrWhiteSpace(appSettingsConfig.APIPassword))
                    {
                        appSettingsConfig.APIPassword = appSettingsConfig.APIPassword.Decrypt();
                    }
                    if (!string.IsNullOrWhiteSpace(appSettingsConfig.DatabasePassword))
                    {
                        appSettingsConfig.DatabasePassword = appSettingsConfig.DatabasePassword.Decrypt();
                    }
                }
                
                // Both passwords have now been decrypted. Saving this object again with
                // SaveAppConfig or SaveAppSettingsParameters encrypts them once more.
                return new Tuple<bool, AppSettingsConfig>(true, appSettingsConfig);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, AppSettingsConfig>(false, default);
            }
        }
        /// <summary>
        /// Reads user.parameters.json and decrypts the passwords, the same way LoadAppSettinsConfig
        /// does. Unlike that method, it never creates the file: a missing file returns (false,
        /// null).
        /// </summary>
        public static Tuple<bool, AppSettingsConfig> LoadUserParameters(string rootPath)
        {
            string filePath = Path.Combine(rootPath, "user.parameters.json");

            if (!File.Exists(filePath))
            {
                return new Tuple<bool, AppSettingsConfig>(false, default);
            }
            try
            {
                string jsonFile = File.ReadAllText(filePath);
                var parameters = JsonConvert.DeserializeObject<AppSettingsConfig>(jsonFile);
                if (parameters != null)
                {
                    if (!string.IsNullOrWhiteSpace(parameters.APIPassword))
                    {
                        parameters.APIPassword = parameters.APIPassword.Decrypt();
                    }
                    if (!string.IsNullOrWhiteSpace(parameters.DatabasePassword))
                    {
                        parameters.DatabasePassword = parameters.DatabasePassword.Decrypt();
                    }
                }
                
                return new Tuple<bool, AppSettingsConfig>(true, parameters);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, AppSettingsConfig>(false, default);
            }
        }
        /// <summary>
        /// Field-by-field copy of SaveAppConfig aimed at user.parameters.json. The copy keeps the
        /// caller's object unencrypted.
        /// </summary>
        public static bool SaveUserParameters(string rootPath, AppSettingsConfig appSettingsConfig)
        {
            try
            {
                string parmetersFile = Path.Combine(rootPath, "user.parameters.json");
                var created = CreateDirectoryAndFileIfNotExists(rootPath, parmetersFile);
                if (!created)
                {
                    return false;
                }
                var jsonStr = JsonConvert.SerializeObject(EncryptSecrets(new AppSettingsConfig
                {
                    ProductKind = appSettingsConfig.ProductKind,
                    ZipLocation = appSettingsConfig.ZipLocation,
                    FilesLocation = appSettingsConfig.FilesLocation,
                    SiteName = appSettingsConfig.SiteName,
                    Port = appSettingsConfig.Port,
                    IsColdStart = appSettingsConfig.IsColdStart,
                    PathToInstall = appSettingsConfig.PathToInstall,
                    Zip = appSettingsConfig.Zip,
                    Host = appSettingsConfig.Host,
                    PortNumber = appSettingsConfig.PortNumber,
                    DatabaseServer = appSettingsConfig.DatabaseServer,
                    DatabaseUsername = appSettingsConfig.DatabaseUsername,
                    DatabasePassword = appSettingsConfig.DatabasePassword,
                    DatabaseName = appSettingsConfig.DatabaseName,
                    ConnectionString = appSettingsConfig.ConnectionString,
                    APIUsername = appSettingsConfig.APIUsername,
                    APIPassword = appSettingsConfig.APIPassword,
                    APIConnectionDuration = appSettingsConfig.APIConnectionDuration,
                    Audience = appSettingsConfig.Audience,
                    Issuer = appSettingsConfig.Issuer,
                    SecretKey = appSettingsConfig.SecretKey
                }));
                File.WriteAllText(parmetersFile, jsonStr);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Ensures the folder and the file exist and returns false instead of throwing, which the
        /// save and load methods use as their first gate.
        /// </summary>
        static bool CreateDirectoryAndFileIfNotExists(string rootPath, string fileName)
        {
            try
            {
                // Create a directory if it does not exist
                if (!Directory.Exists(rootPath))
                {
                    Directory.CreateDirectory(rootPath);
                }

                // Create a file if it does not exist
                if (!File.Exists(fileName))
                {
                    // File.Create returns an open stream; disposing it at once frees the handle so
                    // the later WriteAllText or ReadAllText can open the file.
                    File.Create(fileName).Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        public static bool IsUserParametersFileExist(string rootPath)
        {
            string pathString = Path.Combine(rootPath, "user.parameters.json");
            return File.Exists(pathString);
        }
        /// <summary>
        /// Despite the name, this copies through CopyDir and leaves the source in place. Both
        /// folders are created when missing, so an absent source gives an empty copy that still
        /// reports success. The failure message includes the exception text.
        /// </summary>
        public static ResultData MoveFiles(string sourcePath, string targetPath)
        {
            ResultData result = new ResultData();
            try
            {
                // Create a directory if it does not exist
                if (!Directory.Exists(targetPath))
                {
                    Directory.CreateDirectory(targetPath);
                }
                // Creating the source folder means CopyDir never meets a missing source folder
                // here.
                if (!Directory.Exists(sourcePath))
                {
                    Directory.CreateDirectory(sourcePath);
                }

                // Move files
                CopyDir(sourcePath, targetPath);
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Message = "Αποτυχία αντιγραφής του φακέλου 'HRAPI' στη διαδρομή " + targetPath + " " + Environment.NewLine + ex.Message;
                return result;
            }
            result.Result = true;
            result.Message = "Η Αντιγραφή του φακέλου 'HRAPI' στη διαδρομή " + targetPath + " έγινε με επιτυχία.";
            return result;
        }
        /// <summary>
        /// Works in two stages with separate messages. First it prepares the fixed temp folder,
        /// creating it or emptying it of subfolders and files; then it checks that the zip exists
        /// and extracts it. A leftover file from an earlier run cannot survive into the new
        /// extraction.
        /// </summary>
        public static ResultData Unzip(string originPath)
        {
            // A fixed location, so concurrent runs would share and clear the same folder.
            string tempDirPath = @"C:\ProgramData\apiInstallerTemp";
            ResultData result = new ResultData();
            try
            {
                // Create a directory if it does not exist
                if (!Directory.Exists(tempDirPath))
                {
                    Directory.CreateDirectory(tempDirPath);
                }
                else // clean it.
                {
                    // Clearing fails if any file inside is locked or read-only; that error is
                    // reported as a folder-creation failure.
                    var di = new DirectoryInfo(tempDirPath);
                    foreach (var dir in di.GetDirectories())
                    {
                        dir.Delete(true);
                    }
                    foreach (var fil in di.GetFiles())
                    {
                        fil.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Message = string.Format("Αποτυχία δημιουργίας του φακέλου {0}! Έχετε τα απαιραίτητα δικαιώματα; Σφάλμα {1}", tempDirPath, ex.Message);
                return result;
            }
            try
            {
                // A missing zip is checked before extraction so it gets its own message instead of
                // the generic extraction error.
                if (!File.Exists(originPath))
                {
                    result.Result = false;
                    result.Message = "To zip εγκατάστασης δεν υπάρχει στη διαδρομή που δηλώσατε στις Ρυθμίσεις Εγκατάστασης!";
                    return result;
                }
                ExtractZipFile(originPath, tempDirPath);
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Message = string.Format("Αποτυχία αποσυμπίεσης του zip εγκατάστασης στην προσωρινή τοποθεσία! Σφάλμα : {0}", ex.Message);
                return result;
            }
            result.Result = true;
            result.Message = "Επιτυχία αποσυμπίεσης του zip εγκατάστασης στην προσωρινή τοποθεσία.";
            return result;
        }
        /// <summary>
        /// Extracts every file entry under tempDirPath. It throws on an entry whose resolved path
        /// falls outside that folder and lets every other error reach the caller, which in Unzip
        /// becomes a failed ResultData.
        /// </summary>
        public static void ExtractZipFile(string zipLocationPath, string tempDirPath)
        {
            ZipFile zf = null;
            try
            {
                zf = new ZipFile(File.OpenRead(zipLocationPath));
                // A trailing separator is added so the prefix test below cannot match a sibling
                // folder: with base "C:\T\", an entry resolving to "C:\T2\a.dll" fails the test,
                // while "C:\T\lib\a.dll" passes.
                string basePath = Path.GetFullPath(tempDirPath);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += Path.DirectorySeparatorChar;
                }
                foreach (ZipEntry zipEntry in zf)
                {
                    string filePath = zipEntry.Name;
                    String fullZipToPath = Path.GetFullPath(Path.Combine(basePath, filePath));
                    // An entry such as "../x.dll" resolves to the parent of the base and is
                    // rejected here, before any byte is written.
                    if (!fullZipToPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidDataException(string.Format("Μη έγκυρη διαδρομή αρχείου στο zip: {0}", filePath));
                    }

                    byte[] buffer = new byte[4096];     // 4K is optimum
                    Stream zipStream = zf.GetInputStream(zipEntry);
                    // The parent folder is created for every entry. For a directory entry the name
                    // ends with "/", so its directory name is the folder itself, and the folder is
                    // created even though no file is written for it.
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (directoryName != null && directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    // Skip directory entry
                    if (zipEntry.IsFile)
                    {
                        // Unzip file in buffered chunks. This is just as fast as unpacking to a buffer the full size
                        // of the file, but does not waste memory.
                        // The "using" will close the stream even if an exception occurs.
                        using (FileStream streamWriter = File.Create(fullZipToPath))
                        {
                            StreamUtils.Copy(zipStream, streamWriter, buffer);
                        }
                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    // The ZipFile was built around the stream from File.OpenRead; making it the
                    // owner lets Close release that file handle too.
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }
            }
        }
        /// <summary>
        /// Note the argument order: destination first, then source, which is the reverse of
        /// MoveFiles. It copies rather than moves, and unlike MoveFiles its failure message leaves
        /// out the exception text.
        /// </summary>
        public static ResultData MoveDir(string destinationPath, string sourcePath)
        {
            ResultData result = new ResultData();

            try
            {
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }
                // CopyDir throws when sourcePath does not exist, and the catch below turns that
                // into a failed result.
                CopyDir(sourcePath, destinationPath);
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Message = "Αποτυχία αντιγραφής του φακέλου 'HRAPI' στη διαδρομή '" + destinationPath + "'";
                return result;
            }
            result.Result = true;
            result.Message = "Επιτυχία αντιγραφής του φακέλου 'HRAPI' στη διαδρομή '" + destinationPath + "'.";
            return result;
        }

        /// <summary>
        /// Copies the whole tree over the target; the first file that cannot be copied is logged and
        /// stops the copy with its exception.
        /// </summary>
        private static void CopyDir(string from, string to, bool isConfigDirectory = false)
        {
            try
            {
                if (!Directory.Exists(to))
                {
                    Directory.CreateDirectory(to);
                }

                // All subfolders are created before any file is copied, so every file's target
                // folder exists and empty source folders are reproduced. The relative path maps
                // "from\a\b" to "to\a\b".
                var folders = Directory.GetDirectories(from, "*", SearchOption.AllDirectories);
                foreach (var folder in folders)
                {
                    string targetFolder = Path.Combine(to, Path.GetRelativePath(from, folder));
                    if (!Directory.Exists(targetFolder))
                    {
                        Directory.CreateDirectory(targetFolder);
                    }
                }

                // Loop through all files in the source folder and its subdirectories
                var files = Directory.GetFiles(from, "*.*", SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    // For example, from "C:\src" and file "C:\src\bin\x.dll", the target is to +
                    // "\bin\x.dll". Files that exist only in the target are left alone.
                    string targetFile = Path.Combine(to, Path.GetRelativePath(from, file));

                    try
                    {
                        // The attributes are reset to Normal first, because File.Copy will not
                        // overwrite a read-only target.
                        if (File.Exists(targetFile)) File.SetAttributes(targetFile, FileAttributes.Normal);

                        File.Copy(file, targetFile, true);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Error copying file {file}: {ex.Message}");
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error copying directory: {ex.Message}");
                throw;
            }
        }
        /// <summary>
        /// Fills the installed appsettings.json from the config. It first re-encrypts
        /// ConnectionString and APIPassword on the caller's object, which changes it. If
        /// appsettings.json is missing, the appsettings.json_demo template is renamed into its
        /// place. The rewrite needs both JWT and Backend sections, and every failure path gives the
        /// same generic message.
        /// </summary>
        public static ResultData ChangeAppSettingsJsonFile(AppSettingsConfig appSettingsConfig)
        {
            ResultData result = new ResultData();
            try
            {
                string connectionString = null;
                string apiPassword = null;

                // The connection string is decrypted and encrypted again, so what reaches
                // Backend.ConnString is in the encrypted form.
                if (!string.IsNullOrWhiteSpace(appSettingsConfig.ConnectionString))
                {
                    string decryptedConstr = appSettingsConfig.ConnectionString.Decrypt();
                    connectionString = decryptedConstr.Encrypt();
                    appSettingsConfig.ConnectionString = connectionString;
                }
                if (!string.IsNullOrWhiteSpace(appSettingsConfig.APIPassword))
                {
                    string decryptedPass = appSettingsConfig.APIPassword.Decrypt();
                    apiPassword = appSettingsConfig.APIPassword == "*" ? "*" : decryptedPass.Encrypt();
                    appSettingsConfig.APIPassword = apiPassword;
                }
                // This check comes after the re-encryption, so the caller's object is changed even
                // when the method fails here.
                if (!Directory.Exists(appSettingsConfig.PathToInstall))
                {
                    result.Result = false;
                    result.Message = "Αποτυχία ενημέρωσης του αρχείου appsettings.json";
                    return result;
                }

                string appSettingsPath = appSettingsConfig.PathToInstall + @"\appsettings.json";

                if (!File.Exists(appSettingsPath))
                {
                    string appSettingsTemp = appSettingsConfig.PathToInstall + @"\appsettings.json_demo";

                    if (!File.Exists(appSettingsTemp))
                    {
                        result.Result = false;
                        result.Message = "Αποτυχία ενημέρωσης του αρχείου appsettings.json";
                        return result;
                    }

                    // Renaming rather than copying removes the template, so a later run finds
                    // appsettings.json directly.
                    File.Move(appSettingsTemp, appSettingsPath);
                }

                string jsonFile = File.ReadAllText(appSettingsPath);
                // RebuildJson turns a "*" or null Users value into an array first; otherwise the
                // Users list would fail to deserialize.
                var appSettings = JsonConvert.DeserializeObject<AppSettings>(RebuildJson(jsonFile));
                if (appSettings != null && appSettings.JWT != null && appSettings.Backend != null)
                {
                    // Both the audience and the issuer are set from Utils.GetAudience().
                    appSettings.JWT.ValidAudience = Utils.GetAudience();
                    appSettings.JWT.ValidIssuer = Utils.GetAudience();
                    // A new key from Utils.GetSecretKey is used when either the file's secret or
                    // the config's SecretKey is empty. For example, a file secret "abc" with a
                    // null SecretKey is replaced by a generated key; only when both are non-empty
                    // does the config's SecretKey win.
                    if (appSettings.JWT.Secret == null || appSettings.JWT.Secret.Length == 0 || string.IsNullOrEmpty(appSettingsConfig.SecretKey))
                    {
                        appSettings.JWT.Secret = Utils.GetSecretKey();
                    }
                    else
                    {
                        appSettings.JWT.Secret = appSettingsConfig.SecretKey;
                    }
                    // The enum name is stored as text, for example the member name of ProductKind;
                    // a value with no defined member gives null.
                    appSettings.Backend.Type = Enum.GetName(typeof(ProductKind), appSettingsConfig.ProductKind);
                    appSettings.Backend.ConnString = appSettingsConfig.ConnectionString;
                    appSettings.Backend.Usr = appSettingsConfig.APIUsername;
                    appSettings.Backend.Pwd = appSettingsConfig.APIPassword;
                    appSettings.Backend.Valid = appSettingsConfig.APIConnectionDuration;

                    var jsonStr = JsonConvert.SerializeObject(appSettings);
                    File.WriteAllText(appSettingsPath, jsonStr);

                    result.Result = true;
                    result.Message = "Επιτυχία ενημέρωσης του αρχείου appsettings.json";
                    return result;
                }
                result.Result = false;
                result.Message = "Αποτυχία ενημέρωσης του αρχείου appsettings.json";
                return result;
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Message = "Αποτυχία ενημέρωσης του αρχείου appsettings.json";
                return result;
            }
        }
        /// <summary>
        /// Reads the whole file as UTF-8 and returns "" on any error, a missing file included. An
        /// empty file and a failed read therefore look the same.
        /// </summary>
        public static string ReadFile(string filePath)
        {
            try
            {
                byte[] fileBytes;
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                try
                {
                    int length = (int)fileStream.Length;
                    fileBytes = new byte[length];
                    int count;
                    int sum = 0;
                    // Read may return fewer bytes than asked for, so the loop keeps reading at
                    // offset sum until it has length bytes or Read returns 0.
                    while ((count = fileStream.Read(fileBytes, sum, length - sum)) > 0)
                        sum += count;
                }
                finally
                {
                    fileStream.Close();
                }
                return Encoding.UTF8.GetString(fileBytes);
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        /// <summary>
        /// With append, the old content and the new text are joined with no separator between them,
        /// followed by a newline. Without append, the file is replaced. If writing fails, the
        /// earlier content is written to a new file named filePath followed by the current file
        /// time.
        /// </summary>
        public static void WriteFile(string filePath, string text, bool append = false)
        {
            // The old content is read before the StreamWriter opens, because opening it truncates
            // the file. This copy serves both the append case and the fallback file.
            string tmpText = ReadFile(filePath);

            try
            {
                TextWriter tw = new StreamWriter(filePath);
                try
                {
                    if (append == true)
                        tw.WriteLine(tmpText + text);
                    else
                        tw.WriteLine(text);
                }
                finally
                {
                    tw.Close();
                }
            }
            catch (Exception ex)
            {
                // A failure while writing this fallback file is not caught and reaches the caller.
                TextWriter tw = new StreamWriter(filePath + DateTime.Now.ToFileTime().ToString());
                try
                {
                    tw.WriteLine(tmpText);
                }
                finally
                {
                    tw.Close();
                }

            }
        }
        /// <summary>
        /// Swaps a Users value of "*" or null for an array holding one user with empty fields, so
        /// it deserializes as a list. The match is on exact text: "Users": null with a space, or
        /// any other spacing, is left unchanged.
        /// </summary>
        static string RebuildJson(string stringFile)
        {
            var fileString = stringFile;
            // The "*" form is checked first; because of the else, only one of the two replacements
            // runs.
            if (stringFile.Contains("\"Users\": \"*\""))
            {
                fileString = stringFile.Replace("\"Users\": \"*\"", "	\"Users\": [\r\n    {\r\n        \"AFM\": \"\",\r\n        \"UserName\": \"\",\r\n        \"PassWord\": \"\"\r\n    }\r\n	]");
            }
            else if (stringFile.Contains("\"Users\":null"))
            {
                fileString = stringFile.Replace("\"Users\":null", "	\"Users\": [\r\n    {\r\n        \"AFM\": \"\",\r\n        \"UserName\": \"\",\r\n        \"PassWord\": \"\"\r\n    }\r\n	]");
            }
            return fileString;
        }
        /// <summary>
        /// Returns the users stored in an appsettings.json file, with passwords decrypted. The file
        /// is read without a catch, so a missing file throws to the caller. An empty or placeholder
        /// list gives an empty result.
        /// </summary>
        public static List<User> GetListOfSavedUsers(string fileName)
        {
            var jsonFile = File.ReadAllText(fileName);
            var listOfUsers = JsonConvert.DeserializeObject<AppSettings>(RebuildJson(jsonFile))?.Users;
            List<User> newListUsers = new List<User>();

            if (listOfUsers != null && listOfUsers.Any())
            {
                // A single user with an empty AFM, UserName or PassWord is the placeholder written
                // by RebuildJson or AddDefaultUsersToAppSettings, so it is dropped. With two or
                // more users, empty entries are kept.
                if (listOfUsers.Count == 1)
                {
                    User tmpUser = listOfUsers[0];
                    if (tmpUser.UserName.Length == 0 || tmpUser.PassWord.Length == 0 || tmpUser.AFM.Length == 0)
                    {
                        listOfUsers.Clear();
                    }
                }
                if (listOfUsers.Count >= 1)
                {
                    foreach (var user in listOfUsers)
                    {
                        newListUsers.Add(new User
                        {
                            UserName = user.UserName,
                            AFM = user.AFM,
                            PassWord = user.PassWord.Decrypt()
                        });
                    }
                }
            }

            return newListUsers;
        }
        /// <summary>
        /// The argument is a folder: "\appsettings.json" is appended to it. The result is null when
        /// the file deserializes to nothing.
        /// </summary>
        public static AppSettings GetApiSettings(string fileName)
        {
            var jsonFile = File.ReadAllText(fileName + @"\appsettings.json");
            return JsonConvert.DeserializeObject<AppSettings>(RebuildJson(jsonFile));
        }
        /// <summary>
        /// Writes users into the appsettings.json at fileName and switches both the file's Backend
        /// credentials and the saved parameters to "*". A null or empty list returns false without
        /// touching any file. Missing AppSettings or Backend still returns true, but then nothing
        /// is written.
        /// </summary>
        public static bool AddUsersToAppSettings(List<User> users, string fileName, AppSettingsConfig parameters, string rootPath)
        {
            if (users != null && users.Any())
            {
                try
                {
                    var jsonFile = File.ReadAllText(fileName);
                    var appSettings = JsonConvert.DeserializeObject<AppSettings>(RebuildJson(jsonFile));
                    if (appSettings != null && appSettings.Backend != null)
                    {
                        appSettings.Backend.Usr = "*";
                        appSettings.Backend.Pwd = "*";
                        parameters.APIUsername = "*";
                        parameters.APIPassword = "*";
                        // This also encrypts parameters in place through EncryptSecrets; "*" is
                        // kept as "*". Its result is ignored, so a failed save of
                        // appsettingsconfig.json does not stop the user update.
                        SaveAppSettingsParameters(rootPath, parameters);
                        appSettings.Users = users;

                        var jsonStr = JsonConvert.SerializeObject(appSettings);
                        File.WriteAllText(fileName, jsonStr);
                    }
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Like AddUsersToAppSettings, but it writes a single placeholder user with empty fields,
        /// the same shape that GetListOfSavedUsers later discards.
        /// </summary>
        public static bool AddDefaultUsersToAppSettings(string fileName, AppSettingsConfig parameters, string rootPath)
        {
            try
            {
                var jsonFile = File.ReadAllText(fileName);
                var appSettings = JsonConvert.DeserializeObject<AppSettings>(RebuildJson(jsonFile));
                if (appSettings != null && appSettings.Backend != null)
                {
                    appSettings.Backend.Usr = "*";
                    appSettings.Backend.Pwd = "*";
                    parameters.APIUsername = "*";
                    parameters.APIPassword = "*";
                    SaveAppSettingsParameters(rootPath, parameters);
                    // One empty entry, rather than an empty list, keeps the file's Users an array
                    // of the shape RebuildJson produces.
                    List<User> users = new List<User>();
                    users.Add(new User
                    {
                        AFM = "",
                        PassWord = "",
                        UserName = ""
                    });
                    appSettings.Users = users;

                    var jsonStr = JsonConvert.SerializeObject(appSettings);
                    File.WriteAllText(fileName, jsonStr);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
