/*
 * Reads and writes prefixed settings through the Registry helper, and works out once whether
 * settings are machine-wide and which application-data folder to use. AllUsers reads a flag under
 * LocalMachine on first access and caches it. AppData uses AllUsers to pick the shared folder from
 * the shell-folders key or the current user's special folder. GetProperty parses the stored string
 * as int, bool or string and returns defaultValue on any exception.
 */
using Microsoft.Win32;
using System;
using NewCustomerApplication.Tools.Registry;

namespace NewCustomerApplication.Tools.Settings
{
    public class SettingsBase
    {
        /// <summary>
        /// Static caches shared by every instance, filled on first property access.
        /// </summary>
        private static bool _allUsers = false;
        private static bool _initialized = false;
        private static string _appData = string.Empty;

        /// <summary>
        /// Prepended to each name, so prefix "Main." with name "Width" uses "Main.Width"; the
        /// default constructor leaves it null, which concatenates as empty.
        /// </summary>
        private string _propertyPrefix;

        public SettingsBase()
        {}

        public SettingsBase(string propertyPrefix)
        {
            _propertyPrefix = propertyPrefix;
        }
        
        public static bool AllUsers
        {
            get
            {
                if (!_initialized)
                {
                    // Set before the lookup so a missing key is not queried again; _allUsers then
                    // stays false.
                    _initialized = true;
                    using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\ZalviTia", false))
                    {
                        if (key == null)
                        {
                            // Local machine options not available.  Revert to local user settings.
                            return false;
                        }

                        _allUsers = Convert.ToBoolean(key.GetValue("AllUsers", false));
                    }
                }

                return _allUsers;
            }
        }
        

        public static string AppData
        {
            get
            {
                // A null or empty result from the lookup below leaves this true, so the next
                // access looks it up again.
                if(string.IsNullOrEmpty(_appData))
                {
                    RegistryKey reg = AllUsers ? Microsoft.Win32.Registry.LocalMachine : Microsoft.Win32.Registry.CurrentUser;

                    using (RegistryKey key = reg.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
                    {                        
                        _appData = AllUsers ? key.GetValue("Common AppData") as string : Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    }
                }

                return _appData;
            }
        }

        public T GetProperty<T>(string propertyName, T defaultValue)
        {
            try
            {
                if (typeof(T) == typeof(int))
                {
                    // Missing or unparsable values throw; for example "abc" as int reaches the
                    // catch and yields defaultValue.
                    return (T)(object)int.Parse(NewCustomerApplication.Tools.Registry.Registry.GetValue(this._propertyPrefix + propertyName));
                }
                else if (typeof(T) == typeof(bool))
                {
                    return (T)(object)bool.Parse(NewCustomerApplication.Tools.Registry.Registry.GetValue(this._propertyPrefix + propertyName));
                }
                else if (typeof(T) == typeof(string))
                {
                    return (T)(object)NewCustomerApplication.Tools.Registry.Registry.GetValue(this._propertyPrefix + propertyName);
                }
                else
                {
                    return (T)(object)0;
                }
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Values are stored as strings and parsed back by GetProperty.
        /// </summary>
        public void SetProperty(string name, string value)
        {
            NewCustomerApplication.Tools.Registry.Registry.SetValue(_propertyPrefix + name, value);
        }
    }
}
