/*
 * Loads the service's network options from a registry subkey under a chosen root, which defaults
 * to the current-user hive, each time an instance is constructed. Each load fills the fields,
 * reads the proxy settings, makes the upload modes consistent and then saves everything back, so
 * constructing an instance also writes to the registry. The save always targets the current-user
 * hive, whatever root was given.
 */
using System;
using Microsoft.Win32;

namespace NewCustomerApplication.Tools.Settings   
{
	using Registry = Microsoft.Win32.Registry;
	public class NetworkSettings
	{

		string _imatLogin = "";

		public string IMATLogin
		{
			get{return _imatLogin;}
			set{_imatLogin = value;}
		}

		string _imatPassword = "";

		public string IMATPassword
		{
			get{return _imatPassword;}
			set{_imatPassword = value;}
		}

		
		string _serviceUrl = "";

		public string ServiceUrl
		{
			get{return _serviceUrl;}
			set{_serviceUrl = value;}
		}

		
		bool _workOffline;
		public bool WorkOffline
		{
			get{return _workOffline;}
			set{_workOffline = value;}
		}

		RegistryKey _root;

		ProxySettings _proxy;

		public ProxySettings Proxy
		{
			get
			{
				// When the proxy follows the global setting, each read refreshes it from the
				// system first.
				if (_proxy.UseGlobal)
					_proxy.GetProxySettingsFromSystem();
				return _proxy;
			}
		}

		bool _anonymousUpload;

		public bool AnonymousUpload
		{
			get{return _anonymousUpload;}
			set{_anonymousUpload = value;}
		}

		public bool AuthIMATUpload
		{
			get;
			set;
		}


		public NetworkSettings()
		{
			_root = Registry.CurrentUser;
			_proxy = new ProxySettings();
			//get network settings from registry
			GetNetworkSettingsFromRegistry();
		}


		public NetworkSettings(RegistryKey root)
		{
			_root = root;
			_proxy = new ProxySettings();
			//get network settings from registry
			GetNetworkSettingsFromRegistry();
		}

		public void GetNetworkSettingsFromRegistry()
		{
			using (RegistryKey rk = _root.OpenSubKey(@"Software\ZalviTia\IMAT"))
			{
				// The service URL always comes from the default, never from the stored value.
				_serviceUrl = Settings.GetDefIMATSiteUrl();
				// A missing key keeps the defaults; the proxy load, the upload rules and the save
				// below still run.
				if (rk != null)
				{
					_imatLogin = rk.GetValue("Login","").ToString();
					_imatPassword = rk.GetValue("Password","").ToString();
					_workOffline = Convert.ToBoolean(rk.GetValue("WorkOffline", false));
					// Missing values fall back to anonymous upload on and authenticated upload
					// off.
					AnonymousUpload = Convert.ToBoolean(rk.GetValue("AnonymousUpload", true));
					AuthIMATUpload = Convert.ToBoolean(rk.GetValue("AuthIMATUpload", false));
				}
			}

			_proxy.GetProxySettingsFromRegistry();

			// Offline turns off both upload modes; online with neither mode set falls back to
			// anonymous upload.
			if (_workOffline)
			{
				AnonymousUpload = false;
				AuthIMATUpload = false;
			}
			else
				if(!AnonymousUpload && !AuthIMATUpload)
				AnonymousUpload = true; //by default

			SaveProxySettingsToRegistry();
		}

		public void SaveProxySettingsToRegistry()
		{
			// CreateSubKey opens the key, or creates it if it is absent.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ZalviTia\IMAT"))
			{
				key.SetValue("Login", _imatLogin);
				key.SetValue("Password", _imatPassword);
				key.SetValue("ServiceUrl", _serviceUrl);
				key.SetValue("WorkOffline", _workOffline);
				key.SetValue("AnonymousUpload", AnonymousUpload);
				key.SetValue("AuthIMATUpload", AuthIMATUpload);
			}

			_proxy.SaveProxySettingsToRegistry();

		}


	}

}
