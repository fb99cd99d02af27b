using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CustomerClasses.ZipCompress;
using log4net;

namespace NewCustomerApplication.Tools.Registry
{
    /// <summary>
    /// The settings store: key=value lines, one per setting, zipped into
    /// ApplicationFiles.GetSettingsFileName(). Every call reads the file again, and SetValue
    /// writes it back at once.
    /// </summary>
    public class SettingsFile
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(SettingsFile));

        private string _fileName = ApplicationFiles.GetSettingsFileName();

        /// <summary>
        /// Returns null when the key is not stored.
        /// </summary>
        public string GetValue(string key)
        {
            string value;
            return Load().TryGetValue(key, out value) ? value : null;
        }

        public void SetValue(string key, string value)
        {
            Dictionary<string, string> values = Load();
            values[key] = value;

            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in values)
            {
                text.Append(pair.Key).Append('=').Append(pair.Value).Append("\r\n");
            }
            new ZipCompressor().Compress(text.ToString(), _fileName);
        }

        /// <summary>
        /// A missing file is an empty store; so is an unreadable one, which the next SetValue
        /// replaces. A line is split at its first '='.
        /// </summary>
        private Dictionary<string, string> Load()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (!File.Exists(_fileName))
                return values;

            string text;
            try
            {
                text = new ZipCompressor().Decompress(_fileName);
            }
            catch (Exception ex)
            {
                _logger.Error("Cannot read settings file " + _fileName, ex);
                return values;
            }

            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    values[line.Substring(0, separator)] = line.Substring(separator + 1);
            }
            return values;
        }
    }
}
