using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using ElneRix.Packets;
using log4net;

namespace ElneRix.CustomComponents
{
	/// <summary>
	/// Serial port that writes packets as frames ([00] FE op 00 LEN data CKS) and reads one frame
	/// back into the caller's packet. Incoming checksums are checked with chsumXORnumber.
	/// </summary>
	public class QCSerial : SerialPort
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(QCSerial));

		public static byte chsumXORnumber = 0;

		public static List<string> PortUsingInfo = new List<string>();

		public Packet _lastWritePacket;

		public bool DownloadSessionStarted { get; set; }
		public bool withoutSleepTimouts { get; set; }

		public QCSerial(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
			: base(portName, baudRate, parity, dataBits, stopBits)
		{
		}

		/// <summary>
		/// Names the processes that hold the port open, or returns "" when none is found.
		/// </summary>
		public static string GetInfoAboutAppsUsedSerialPosts(string portName)
		{
			List<string> apps = new List<string>();
			try
			{
				string port = Path.GetFullPath(portName);
				foreach (string proc in Directory.GetDirectories("/proc"))
				{
					try
					{
						foreach (string fd in Directory.GetFiles(Path.Combine(proc, "fd")))
						{
							StringBuilder target = new StringBuilder(4096);
							int length = readlink(fd, target, target.Capacity);
							if (length > 0 && target.ToString(0, length) == port)
								apps.Add(File.ReadAllText(Path.Combine(proc, "comm")).Trim());
						}
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Debug("Cannot list the processes using " + portName, ex);
			}
			return string.Join(", ", apps.ToArray());
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int readlink(string path, StringBuilder buffer, int size);

		public bool WritePacket(Packet packet)
		{
			_lastWritePacket = packet;
			return WriteArrayList(packet.GetBytes());
		}

		public void WriteCommand(byte command)
		{
			WritePacket(new PacketWithAdditionalZeroByte(command));
		}

		public bool WriteArrayList(ArrayList bytes)
		{
			byte[] buffer = (byte[])bytes.ToArray(typeof(byte));
			Write(buffer, 0, buffer.Length);
			return true;
		}

		public bool ReadPacket(ref Packet packet)
		{
			return ReadPacket(ref packet, 1);
		}

		/// <summary>
		/// Reads one frame into the given packet, trying up to attempts times, each bounded by
		/// ReadTimeout. A timeout, short frame or wrong checksum gives false and an empty data list;
		/// the operation is then left as it was.
		/// </summary>
		public bool ReadPacket(ref Packet packet, int attempts)
		{
			packet.data = new ArrayList();
			for (int i = 0; i < attempts; i++)
			{
				try
				{
					if (ReadFrame(packet))
						return true;
				}
				catch (Exception ex)
				{
					_logger.Debug("No frame read from " + PortName + ": " + ex.Message);
				}
			}
			return false;
		}

		private bool ReadFrame(Packet packet)
		{
			while (ReadByte() != 0xFE)
			{
			}
			byte operation = (byte)ReadByte();
			byte reserved = (byte)ReadByte();
			byte length = (byte)ReadByte();
			if (length < 5)
				return false;
			byte[] data = new byte[length - 5];
			byte checkSum = (byte)(0xFE + operation + reserved + length);
			for (int i = 0; i < data.Length; i++)
			{
				data[i] = (byte)ReadByte();
				checkSum += data[i];
			}
			if ((byte)ReadByte() != (byte)(checkSum ^ chsumXORnumber))
				return false;
			packet.operation = operation;
			packet.data.AddRange(data);
			return true;
		}
	}
}
