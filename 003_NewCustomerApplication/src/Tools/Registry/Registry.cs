/*
 * Forwards string reads and writes by key to a new SettingsFile on each call. The exposed
 * current-user hive is not used by these methods.
 */
namespace NewCustomerApplication.Tools.Registry
{
    public class Registry
    {
        public static Microsoft.Win32.RegistryKey CurrUserRK = Microsoft.Win32.Registry.CurrentUser;

        public static string GetValue(string key)
        {
            SettingsFile sf = new SettingsFile();
            return sf.GetValue(key);
        }

        public static void SetValue(string key, string value)
        {
            SettingsFile sf = new SettingsFile();
            sf.SetValue(key, value);
        }
    }
}
