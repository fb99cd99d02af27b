/*
 * Holds proxy options and moves them between the registry and the system default proxy. Both
 * constructors load from the registry at once, reading from the key passed in or from the
 * current-user hive. Saving always opens the current-user hive. When UseGlobal is set, the
 * address, port, login and password are neither read from nor stored in the registry: loading
 * skips them and saving writes empty strings. GetProxySettingsFromSystem fills those four fields
 * from the default proxy and the default credentials.
 */
using System;
using Microsoft.Win32;
using System.Net;

namespace NewCustomerApplication.Tools.Settings
{
    using Registry = Microsoft.Win32.Registry;
    public class ProxySettings
    {
        # region Properties
        /// <summary>
        /// These defaults remain whenever the registry key is missing or a value is absent: global
        /// proxy on, proxy use off, empty strings.
        /// </summary>
        private bool _useGlobal = true;
        public bool UseGlobal
        {
            get { return _useGlobal; }
            set { _useGlobal = value; }
        }

        private bool _useProxy = false;
        public bool UseProxy
        {
            get { return _useProxy; }
            set { _useProxy = value; }
        }

        private string _proxyAddress = "";
        public string ProxyAddress
        {
            get { return _proxyAddress; }
            set { _proxyAddress = value; }
        }

        private string _proxyPort = "";
        public string ProxyPort
        {
            get { return _proxyPort; }
            set { _proxyPort = value; }
        }

        private string _proxyLogin = "";
        public string ProxyLogin
        {
            get { return _proxyLogin; }
            set { _proxyLogin = value; }
        }

        private string _proxyPassword = "";
        public string ProxyPassword
        {
            get { return _proxyPassword; }
            set { _proxyPassword = value; }
        }
        # endregion

        private RegistryKey _root;

        public ProxySettings()
        {
            _root = Registry.CurrentUser;
            GetProxySettingsFromRegistry();
        }
        //for unit-testing
        public ProxySettings(RegistryKey root)
        {
            _root = root;
            GetProxySettingsFromRegistry();
        }

        public void GetProxySettingsFromRegistry()
        {
            string keyPath = @"Software\ZalviTia\Proxy";
            using (RegistryKey proxyKey = _root.OpenSubKey(keyPath))
            {
                //Read settings 
                if (proxyKey != null)
                {
                    // SetValue stores booleans as their text, so Parse reads back True or False;
                    // any other text throws FormatException. Because the checks are nested, with
                    // proxy use off the UseGlobal flag and the address fields keep their current
                    // values.
                    _useProxy = Boolean.Parse(proxyKey.GetValue("Use Proxy", false).ToString());
                    if (_useProxy)
                    {
                        _useGlobal = Boolean.Parse(proxyKey.GetValue("Use Global", true).ToString());
                        if (!_useGlobal)
                        {
                            _proxyAddress = proxyKey.GetValue("Address", "").ToString();
                            _proxyPort = proxyKey.GetValue("Port", "").ToString();
                            _proxyLogin = proxyKey.GetValue("Login", "").ToString();
                            _proxyPassword = proxyKey.GetValue("Password", "").ToString();
                        }
                    }
                }
            }
        }

        public void SaveProxySettingsToRegistry()
        {
            string keyPath = @"Software\ZalviTia\Proxy";
            //Force create a new registry entry
            using (RegistryKey proxyKey = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                //Save key
                proxyKey.SetValue("Use Global", _useGlobal);
                proxyKey.SetValue("Use Proxy", _useProxy);
                // With UseGlobal set, the four entries are overwritten with empty strings, so
                // stale values do not remain in the key.
                proxyKey.SetValue("Address", (_useGlobal) ? "" : _proxyAddress);
                proxyKey.SetValue("Port", (_useGlobal) ? "" : _proxyPort);
                proxyKey.SetValue("Login", (_useGlobal) ? "" : _proxyLogin);
                proxyKey.SetValue("Password", (_useGlobal) ? "" : _proxyPassword);
            }
        }

        public void GetProxySettingsFromSystem()
        {
            // Cleared first, so a failure below leaves empty values rather than earlier ones,
            // except for anything assigned before the exception.
            _proxyAddress = "";
            _proxyPort = "";
            _proxyLogin = "";
            _proxyPassword = "";
            try
            {
                WebProxy globalWebProxy = WebProxy.GetDefaultProxy();
                _proxyAddress = globalWebProxy.Address.Host;
                _proxyPort = globalWebProxy.Address.Port.ToString();
                // The credential lookup is keyed by host and port: host p with port 8080 gives
                // "p:8080".
                Uri globalUri = new Uri(String.Format("{0}:{1}", _proxyAddress, _proxyPort), true);
                NetworkCredential globalCredentials = CredentialCache.DefaultCredentials.GetCredential(globalUri, "Basic");
                _proxyLogin = (globalCredentials.Domain.Length > 0) ? String.Format("{0}\\{1}", globalCredentials.Domain, globalCredentials.UserName) : globalCredentials.UserName;
                _proxyPassword = globalCredentials.Password;
            }
            catch (Exception)
            {
            }
        }
    }
}
