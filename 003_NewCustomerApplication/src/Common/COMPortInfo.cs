using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Text.RegularExpressions;
using log4net;

namespace NewCustomerApplication.Common
{
	/// <summary>
	/// A serial port and its description. Descriptions come from the Plug and Play devices that
	/// System.Management reports (such as "USB Serial Port (COM3)"); where it is not available
	/// (Mono), a port's description is its name.
	/// </summary>
	public class COMPortInfo
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(COMPortInfo));

		public string Name;
		public string Description;

		public static List<COMPortInfo> GetCOMPortsInfo()
		{
			Dictionary<string, string> descriptions = GetDescriptions();
			List<COMPortInfo> ports = new List<COMPortInfo>();
			foreach (string name in SerialPort.GetPortNames())
			{
				COMPortInfo port = new COMPortInfo();
				port.Name = name;
				if (!descriptions.TryGetValue(name, out port.Description))
					port.Description = name;
				ports.Add(port);
			}
			return ports;
		}

		/// <summary>
		/// Port name to device caption; empty when the devices cannot be queried.
		/// </summary>
		private static Dictionary<string, string> GetDescriptions()
		{
			Dictionary<string, string> descriptions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			try
			{
				ManagementScope scope = ProcessConnection.ConnectionScope(Environment.MachineName,
					ProcessConnection.ProcessConnectionOptions(), @"\root\CIMV2");
				ObjectQuery query = new ObjectQuery("SELECT Caption FROM Win32_PnPEntity WHERE Caption LIKE '%(COM%'");
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query))
				{
					foreach (ManagementBaseObject device in searcher.Get())
					{
						string caption = device["Caption"] as string;
						Match port = Regex.Match(caption ?? "", @"\((COM\d+)\)");
						if (port.Success)
							descriptions[port.Groups[1].Value] = caption;
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Info("Serial port descriptions are not available: " + ex.Message);
			}
			return descriptions;
		}
	}
}
