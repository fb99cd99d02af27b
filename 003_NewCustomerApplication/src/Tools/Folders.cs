/*
 * Builds the paths the application reads and writes. Folders holds the names of subfolders.
 * ApplicationFiles joins those names to a base path taken from Settings.SettingsBase.AppData
 * through FolderFullPath. FolderFullPath passes every such path to Migrator.CreateDataFolder
 * before returning it, so each getter built on it repeats that call on every use. The data folder
 * comes straight from Settings.Settings.DataFolder and bypasses FolderFullPath.
 * GetDataFolder(true) can also check that the data folder is writable.
 */
using System;
using System.IO;
using log4net;

namespace NewCustomerApplication.Tools
{
    /// <summary>
    /// Subfolder names only; they become paths when passed to ApplicationFiles.FolderFullPath. For
    /// example, Archive resolves to the application path with "Archive" appended.
    /// </summary>
    public class Folders
    {
        public const String ArchiveFolder = "Archive";
        public const String TemporyArchiveFolder = "TempArchive";
        public const String DefaultDataFolder = "Data";
        public const String ReportFolder = "Reports";
        public const String CommodityFolder = "Commodity";
        public const String AccountFolder = "Accounts";
        public const String TempSendFileFolder = "tempsend";

        public Folders()
        {
        }
    }

    /// <summary>
    /// Thrown only by GetDataFolder(true); the exception from the failed write or delete is kept as
    /// the inner exception.
    /// </summary>
    class InvalidDefDataPathException : Exception
    {
        public InvalidDefDataPathException(Exception innerException) : base("Default data path is invalid", innerException)
        { }
    }

    public class ApplicationFiles
    {
        private static ILog _logger = LogManager.GetLogger(typeof(ApplicationFiles));

        public const string demoFileName = "\\demo\\demo.html";
        
        public const string archiveFileExtenstion = "zip";
        public const string archiveFileName = "archive.zip";
        public const string listFileName = "list.lst";
        public const string eepromToSendFileName = "eeprom.tne";
        public const string dictionaryFileName = "dictionary.dic";

        public static string GetEEpromTMPFileName()
        {
            // The file sits in the same temporary archive folder that GetTemporyArchiveFolder
            // returns.
            return Path.Combine(FolderFullPath(Folders.TemporyArchiveFolder), eepromToSendFileName);
        }

        public static string GetListFileName()
        {
            // Unlike the commodity and account lists, this file lives in the configured data
            // folder rather than under the application path.
            return Path.Combine(GetDataFolder(), listFileName);
        }

        public static string GetCommodityFileName()
        {
            return Path.Combine(FolderFullPath(Folders.CommodityFolder), "commodity.lst");
        }
        public static string GetAccountFileName()
        {
            return Path.Combine(FolderFullPath(Folders.AccountFolder), "accounts.lst");
        }


        public static string FolderFullPath(string folderName)
        {
            // Each call hands the path to Migrator.CreateDataFolder, so callers receive the path
            // only after that step has run.
            string fullPath = Path.Combine(GetApplicationPath(), folderName);
            Migrator.CreateDataFolder(fullPath);
            return fullPath;
        }
        public static string GetArchiveFolder()
        {
            return FolderFullPath(Folders.ArchiveFolder);
        }
        public static string GetArchiveFileName()
        {
            return Path.Combine(GetArchiveFolder(), archiveFileName);
        }
        public static string GetTemporyArchiveFolder()
        {
            return FolderFullPath(Folders.TemporyArchiveFolder);
        }
        public static string GetTemporySendFileFolder()
        {
            return FolderFullPath(Folders.TempSendFileFolder);
        }
        public static string GetDataFolder(bool throwErrIfCannotAccess)
        {
            string dataFolder = Settings.Settings.DataFolder;
            if (throwErrIfCannotAccess)
            {
                try
                {
                    // Probes write access by creating and then deleting an empty file. A failure
                    // in either step, including a missing or invalid folder, is rethrown as
                    // InvalidDefDataPathException.
                    string testFilePath = Path.Combine(dataFolder, "test_access.tmp");
                    System.IO.File.WriteAllText(testFilePath, "");
                    System.IO.File.Delete(testFilePath);
                }
                catch (Exception ex)
                {
                    throw new InvalidDefDataPathException(ex);
                }
            }
            return dataFolder;
        }
        public static string GetDataFolder()
        {
            // No access check here; use the overload with true when the folder must be writable.
            return Settings.Settings.DataFolder;
        }        
        public static string GetApplicationName()
        {
            // Returns the full path of the executing assembly's first module file, not a display
            // name.
            System.Reflection.Module module = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0];
            return module.FullyQualifiedName;
        }
        public static string GetApplicationPath()
        {
            string myDocumentsPath = Settings.SettingsBase.AppData;
            // The relative subfolder is appended to the AppData setting, and every FolderFullPath
            // folder hangs off this result.
            return Path.Combine(myDocumentsPath, @"ZalviTia\ZalviTia Software");
        }
        public static string GetSettingsFileName()
        {
            return Path.Combine(FolderFullPath("settings"), "settings.lst");
        }
    }
}
