/*
 * Builds WMI connection settings and opens a management scope on a named machine; callers get
 * options from ProcessConnectionOptions and pass them, with a namespace path, to ConnectionScope.
 */
using System.Management;

namespace NewCustomerApplication.Common
{
	class ProcessConnection
	{
		public static ConnectionOptions ProcessConnectionOptions()
		{
			ConnectionOptions options = new ConnectionOptions();
			options.Impersonation = ImpersonationLevel.Impersonate;
			options.Authentication = AuthenticationLevel.Default;
			options.EnablePrivileges = true;
			return options;
		}

		public static ManagementScope ConnectionScope(string machineName, ConnectionOptions options, string path)
		{
			ManagementScope connectScope = new ManagementScope();
			// The path is two backslashes, then the machine name, then path as given, so path must
			// start with a backslash: "host" and "\root\cimv2" give \\host\root\cimv2.
			connectScope.Path = new ManagementPath(@"\\" + machineName + path);
			connectScope.Options = options;
			// Connect runs before the scope is returned, so callers receive a scope that is
			// already connected.
			connectScope.Connect();
			return connectScope;
		}
	}
}
