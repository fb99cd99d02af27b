using System.Collections.Generic;
using Microsoft.Win32;

namespace NewCustomerApplication.Tools.FileAssociation
{
    /// <summary>
    /// Registers a file extension for the current user (Software\Classes): the extension points
    /// to the type named ProperName, which carries the description and the shell commands.
    /// </summary>
    public class FileAssociation
    {
        private const string argument = " %1";
        private Dictionary<string, string> _commands = new Dictionary<string, string>();

        /// <summary>
        /// Without the leading dot.
        /// </summary>
        public string Extension;
        public string ContentType;
        public string FullName;
        public string ProperName;

        public void AddCommand(string verb, string command)
        {
            _commands[verb] = command;
        }

        public void Create()
        {
            using (RegistryKey classes = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Classes"))
            {
                using (RegistryKey extensionKey = classes.CreateSubKey("." + Extension))
                {
                    extensionKey.SetValue("", ProperName);
                    extensionKey.SetValue("Content Type", ContentType);
                }
                using (RegistryKey typeKey = classes.CreateSubKey(ProperName))
                {
                    typeKey.SetValue("", FullName);
                    foreach (KeyValuePair<string, string> command in _commands)
                    {
                        using (RegistryKey commandKey = typeKey.CreateSubKey(@"shell\" + command.Key + @"\command"))
                        {
                            commandKey.SetValue("", Quote(command.Value));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// "C:\Program Files\App.exe %1" becomes "\"C:\Program Files\App.exe\" \"%1\"", so paths
        /// with spaces reach the program whole. Quoted commands are left as they are.
        /// </summary>
        private static string Quote(string command)
        {
            if (command.StartsWith("\"") || !command.EndsWith(argument))
                return command;
            return "\"" + command.Substring(0, command.Length - argument.Length) + "\" \"%1\"";
        }
    }
}
