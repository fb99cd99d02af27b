/*
 * Drives a serial-port conversation with a device: it finds the port, probes the checksum XOR
 * value, opens a session, runs operations and shuts down. A static singleton and a static
 * download-session flag are shared through GetExecutorInstance. While that flag is set, the port
 * and device session stay open between calls; otherwise each Execute closes them. The usual order
 * is FindDeviceConnectedPort (which calls TrySetCheckSumXORNumber, then StartSession), followed by
 * Execute calls that reuse the open session. Successful operations are recorded on device, which
 * TryConnect and FindXORNumber also read or update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using log4net;
using ElneRix.Operations;
using ElneRix.Packets;
using ElneRix.Tools;
using ElneRix.Tools.Language;

namespace ElneRix
{
	public class Executor
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(Executor));

		/// <summary>
		/// Receives the result of an Execute call and the operation it ended on; in the batch form
		/// that operation is null when no session could be started.
		/// </summary>
		public delegate void EndHandler(bool isSuccess, Operation operation);

		private string _port;

		/// <summary>
		/// Set once TryConnect succeeds; StartSession returns early while it is set, and EndSession
		/// sends the end command only when it is set.
		/// </summary>
		private bool _isSessionWithDeviceStarted;

		/// <summary>
		/// Shared instance handed out by GetExecutorInstance; each subclass keeps its own separate
		/// field.
		/// </summary>
		private static Executor _downloadSessionInstance;

		public Operation lastOperation;

		/// <summary>
		/// Static, so every executor, subclasses included, shares it. While true, Execute and
		/// EndAction leave the port and device session open, and FindXORNumber keeps the port open
		/// after probing.
		/// </summary>
		protected static bool _downloadSessionStarted;

		/// <summary>
		/// When set, TryConnect opens the session with OpenWedgeOperation instead of the start
		/// packet and device-type query.
		/// </summary>
		public static bool WedgeRecorderDetected = false;

		public Device device;

		/// <summary>
		/// Number of connection attempts in StartSession; opening the port gets one more try than
		/// this.
		/// </summary>
		protected int attemptsCount = 3;

		/// <summary>
		/// Milliseconds to sleep after each failed connection attempt in StartSession.
		/// </summary>
		protected int connectTimeOut = 200;

		public EndHandler EndExecutor { get; set; }
		public QCSerial sPort { get; set; }
		public PrintStatusDelegate status { get; set; }
		public bool withoutSleepTimouts { get; set; }

		/// <summary>
		/// Types of operations whose failure was tolerated in the last batch Execute; it is
		/// replaced with a new list once a batch has a session.
		/// </summary>
		public List<Type> LastSkippedOperationTypes;

		/// <summary>
		/// Builds the port at 4800 baud, 8 data bits, no parity and one stop bit, with 200 ms
		/// timeouts; it neither opens the port nor creates device.
		/// </summary>
		protected Executor(string currentComPort, PrintStatusDelegate status)
		{
			_port = currentComPort;
			if (sPort == null)
			{
				sPort = new QCSerial(currentComPort, 4800, Parity.None, 8, StopBits.One);
				sPort.DownloadSessionStarted = _downloadSessionStarted;
			}
			sPort.withoutSleepTimouts = withoutSleepTimouts;
			sPort.ReadTimeout = 200;
			sPort.WriteTimeout = 200;
			this.status = status;
		}

		/// <summary>
		/// Returns the shared instance, creating it on first use for port com1, then swaps in the
		/// status callback; on later calls EndExecutor is left unchanged.
		/// </summary>
		public static Executor GetExecutorInstance(PrintStatusDelegate printStatusDelegate)
		{
			if (_downloadSessionInstance == null)
			{
				_downloadSessionInstance = GetExecutorInstance("com1", null);
			}
			_downloadSessionInstance.status = printStatusDelegate;
			return _downloadSessionInstance;
		}

		public static Executor GetExecutorInstance()
		{
			return GetExecutorInstance(null);
		}

		/// <summary>
		/// Switches this instance into download-session mode: clears the port-usage notes, marks
		/// the port and the shared flag, drops any end callback and creates a new device bound to
		/// this executor.
		/// </summary>
		protected void StartDownloadSession(PrintStatusDelegate printStatusDelegate)
		{
			QCSerial.PortUsingInfo = new List<string>();
			sPort.DownloadSessionStarted = true;
			EndExecutor = null;
			status = printStatusDelegate;
			device = Device.CreateDevice(printStatusDelegate, this);
			_downloadSessionStarted = true;
			_logger.Info("Starting downloading session...");
		}

		/// <summary>
		/// Creates and starts the shared instance only on the first call; later calls ignore
		/// currentComPort and just clear EndExecutor and swap in the new status callback.
		/// </summary>
		public static Executor GetExecutorInstance(string currentComPort, PrintStatusDelegate printStatusDelegate)
		{
			if (_downloadSessionInstance == null)
			{
				Executor executor = new Executor(currentComPort, printStatusDelegate);
				executor.StartDownloadSession(printStatusDelegate);
				_downloadSessionStarted = true;
				_downloadSessionInstance = executor;
			}
			_downloadSessionInstance.EndExecutor = null;
			_downloadSessionInstance.status = printStatusDelegate;
			return _downloadSessionInstance;
		}

		/// <summary>
		/// Ends the device session, closes and disposes the port, then clears the shared flag and
		/// the base singleton field, so the next GetExecutorInstance builds a fresh instance.
		/// </summary>
		protected void EndDownloadSess()
		{
			EndSession();
			ReleasePort();
			_downloadSessionStarted = false;
			_downloadSessionInstance = null;
		}

		/// <summary>
		/// Resets the port-usage notes and the shared flag, then tears down the base instance if
		/// one exists.
		/// </summary>
		private static void EndDownloadSession()
		{
			QCSerial.PortUsingInfo = new List<string>();
			_downloadSessionStarted = false;
			if (_downloadSessionInstance != null)
			{
				_downloadSessionInstance.EndDownloadSess();
				_downloadSessionInstance = null;
			}
		}

		/// <summary>
		/// Tears down the base, fast and express singletons in that order; each call acts only on
		/// its own instance.
		/// </summary>
		public static void EndAllDownloadSessions()
		{
			EndDownloadSession();
			FastExecutor.EndDownloadSession();
			ExpressExecutor.EndDownloadSession();
		}

		/// <summary>
		/// Returns the name of the first port on which an XOR value is found and a session starts.
		/// The configured port is tried first, then the others in sorted name order; an empty
		/// string means none answered.
		/// </summary>
		public string FindDeviceConnectedPort()
		{
			// Zero both values so FindXORNumber probes afresh instead of returning a value cached
			// from an earlier port.
			QCSerial.chsumXORnumber = 0;
			Packet.chsumXORnumber = 0;
			string[] portNames = (from i in SerialPort.GetPortNames()
							  orderby i
							  select i).ToArray();
			bool portListed = false;
			foreach (string portName in portNames)
			{
				if (portName.ToLower() == _port.ToLower())
				{
					portListed = true;
					break;
				}
			}
			if (portListed)
			{
				bool sessionStarted = false;
				bool xorNumberFound = false;
				try
				{
					xorNumberFound = TrySetCheckSumXORNumber();
					if (xorNumberFound)
					{
						sessionStarted = StartSession();
						if (sessionStarted)
						{
							return _port;
						}
					}
				}
				catch (Exception exception)
				{
					_logger.Error("FindDeviceConnectedPortError", exception);
					if (sessionStarted)
					{
						EndSession();
					}
					ReleasePort();
				}
				finally
				{
					// Runs on the successful return too: if the probe failed or no download
					// session is active, any started session is ended and the port released, so
					// only a download session keeps the port open.
					if (!xorNumberFound || !_downloadSessionStarted)
					{
						if (sessionStarted)
						{
							EndSession();
						}
						ReleasePort();
					}
				}
			}
			// After a failed attempt sPort is null, because TrySetCheckSumXORNumber or ReleasePort
			// cleared it, so each candidate name gets a new port object.
			foreach (string portName in portNames)
			{
				if (portName.ToLower() == _port.ToLower())
				{
					continue;
				}
				// Reuse the current port object only when it already targets this name; otherwise
				// build one with the constructor's settings.
				if (sPort == null || sPort.PortName.ToLower() != portName.ToLower())
				{
					sPort = new QCSerial(portName, 4800, Parity.None, 8, StopBits.One);
					sPort.DownloadSessionStarted = _downloadSessionStarted;
				}
				sPort.withoutSleepTimouts = withoutSleepTimouts;
				sPort.ReadTimeout = 200;
				sPort.WriteTimeout = 200;
				bool sessionStarted = false;
				bool xorNumberFound = false;
				try
				{
					xorNumberFound = TrySetCheckSumXORNumber();
					if (xorNumberFound)
					{
						sessionStarted = StartSession();
						if (sessionStarted)
						{
							return portName;
						}
					}
				}
				catch (Exception)
				{
					if (sessionStarted)
					{
						EndSession();
					}
					ReleasePort();
				}
				finally
				{
					if (!xorNumberFound || !_downloadSessionStarted)
					{
						if (sessionStarted)
						{
							EndSession();
						}
						ReleasePort();
					}
				}
			}
			return "";
		}

		protected void PrintStatus(string message)
		{
			if (status != null)
			{
				status(message);
			}
		}

		/// <summary>
		/// Packs the two version bytes into one int with Contr in the high byte: Contr 2 and Quartz
		/// 5 give (2 &lt;&lt; 8) + 5 = 517. Returns 0 when the operation fails.
		/// </summary>
		public int GetVersion()
		{
			GetVersionOperation getVersionOperation = new GetVersionOperation();
			if (!Execute(getVersionOperation))
			{
				return 0;
			}
			int version = getVersionOperation.Contr;
			version <<= 8;
			return version + getVersionOperation.Quartz;
		}

		public bool GetRFModeExisting()
		{
			return Execute(new GetModeOfRFOperation());
		}

		/// <summary>
		/// Sends a fixed table of sixteen values through SetCalibrateDataOperation; the result is
		/// discarded.
		/// </summary>
		public void SetCalibrateData()
		{
			SetCalibrateDataOperation setCalibrateDataOperation = new SetCalibrateDataOperation(0.23f, 0.28f, 0.34f, 0.39f, 0.42f, 0.45f, 0.48f, 0.54f, 0.63f, 0.71f, 0.75f, 0.75f, 0.75f, 0.75f, 0.75f, 0.75f);
			Execute(setCalibrateDataOperation);
		}

		public void SetCalibrateData(string filename)
		{
			SetCalibrateDataOperation setCalibrateDataOperation = new SetCalibrateDataOperation(filename);
			Execute(setCalibrateDataOperation);
		}

		/// <summary>
		/// Does nothing when sPort is already null; afterwards sPort is null until a new port
		/// object is assigned.
		/// </summary>
		public void ReleasePort()
		{
			if (sPort != null)
			{
				sPort.Close();
				sPort.Dispose();
				sPort = null;
			}
		}

		/// <summary>
		/// Probes for the checksum XOR value by sending the start packet (operation 1) up to six
		/// times, alternating the value: tries run with 165, 0, 165, 0, 165, 0. After the fourth
		/// try it sends the Op.EndSessionOp command and waits 500 ms. A nonzero cached value is
		/// returned without probing. On success a StartOperation is recorded on device; on failure
		/// both values are reset to 0 and an exception is thrown.
		/// </summary>
		public byte FindXORNumber()
		{
			_logger.Debug("FindXORNumber start");
			if (QCSerial.chsumXORnumber != 0)
			{
				_logger.Debug("XOR Number already was found: " + QCSerial.chsumXORnumber.ToString("X"));
				return QCSerial.chsumXORnumber;
			}
			try
			{
				if (!sPort.IsOpen)
				{
					_logger.Debug("Trying open port " + sPort.PortName);
					sPort.Open();
					_logger.Info("Port " + sPort.PortName + " opened");
					_logger.Debug("Port " + sPort.PortName + " is opened");
				}
				sPort.RtsEnable = false;
				sPort.DtrEnable = true;
			}
			catch (Exception ex)
			{
				// When access is denied, record in QCSerial.PortUsingInfo which applications hold
				// the port before rethrowing.
				if (ex is UnauthorizedAccessException)
				{
                        Action action = delegate
                        {
                            string infoAboutAppsUsedSerialPosts = QCSerial.GetInfoAboutAppsUsedSerialPosts(sPort.PortName);
                            if (infoAboutAppsUsedSerialPosts != "")
                            {
                                string text = $"{sPort.PortName} is being used by: " + infoAboutAppsUsedSerialPosts;
                                QCSerial.PortUsingInfo.Add(text);
                                _logger.Info(text);
                            }
                        };
					action();
				}
				QCSerial.chsumXORnumber = 0;
				Packet.chsumXORnumber = 0;
				throw new Exception($"Cannot open port: {sPort.PortName} ", ex);
			}
			// QCSerial and Packet each keep their own copy of the value, and this class always
			// sets the two together.
			QCSerial.chsumXORnumber = 165;
			Packet.chsumXORnumber = 165;
			PacketWithAdditionalZeroByte packetWithAdditionalZeroByte = new PacketWithAdditionalZeroByte();
			packetWithAdditionalZeroByte.operation = 1;
			Packet destPacket = new Packet();
			for (int i = 0; i < 6; i++)
			{
				sPort.WritePacket(packetWithAdditionalZeroByte);
				if (sPort.ReadPacket(ref destPacket, 1))
				{
					device.AddOperation(new StartOperation
					{
						ok = true
					});
					// Outside a download session the port is closed after probing; StartSession
					// reopens it.
					try
					{
						if (!_downloadSessionStarted)
						{
							sPort.Close();
						}
					}
					catch (Exception ex2)
					{
						_logger.Error("Cannot close com port", ex2);
					}
					_logger.Info("XOR number of checksum found: " + QCSerial.chsumXORnumber.ToString("X"));
					return Packet.chsumXORnumber;
				}
				// Flip to the other candidate value for the next try.
				if (Packet.chsumXORnumber == 165)
				{
					QCSerial.chsumXORnumber = 0;
					Packet.chsumXORnumber = 0;
				}
				else
				{
					QCSerial.chsumXORnumber = 165;
					Packet.chsumXORnumber = 165;
				}
				if (i == 3)
				{
					sPort.WriteCommand((byte)Op.EndSessionOp);
					System.Threading.Thread.Sleep(500);
				}
			}
			try
			{
				if (!_downloadSessionStarted)
				{
					sPort.Close();
				}
			}
			catch (Exception ex3)
			{
				_logger.Error("cannot close Com port", ex3);
			}
			QCSerial.chsumXORnumber = 0;
			Packet.chsumXORnumber = 0;
			// The message contains "XOR", which TrySetCheckSumXORNumber checks to log this case at
			// Info level.
			throw new Exception("Cannot find XOR, all read tries failed");
		}

		/// <summary>
		/// Wraps FindXORNumber and turns any failure into false after reporting it through status;
		/// on failure the port is closed and sPort becomes null.
		/// </summary>
		public bool TrySetCheckSumXORNumber()
		{
			try
			{
				FindXORNumber();
			}
			catch (Exception ex)
			{
				PrintStatus(ex.Message);
				string text = "Cannot find XOR number of checksum, port: " + sPort.PortName;
				PrintStatus(text);
				// The all-tries-failed case and the access-denied case go to Info; any other
				// failure is logged as an error with the exception.
				if (ex.Message.IndexOf("XOR", StringComparison.CurrentCultureIgnoreCase) > -1)
				{
					_logger.Info(text);
				}
				else if (!(ex.InnerException is UnauthorizedAccessException))
				{
					_logger.Error(text, ex);
				}
				else
				{
					_logger.Info(text);
				}
				sPort.Close();
				_logger.Info("Port " + sPort.PortName + " is closed");
				sPort = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sets the attempt count and retry delay; unlike GetExecutorInstance, it neither starts a
		/// download session nor creates device.
		/// </summary>
		public Executor(string currentComPort, PrintStatusDelegate status, int connectTimeOut, int countAttempts)
			: this(currentComPort, status)
		{
			attemptsCount = countAttempts;
			this.connectTimeOut = connectTimeOut;
		}

		/// <summary>
		/// Without the wedge flag, the start packet is sent only when device has no StartOperation
		/// yet. A reply whose operation is not 2 fails the attempt, while no reply falls through to
		/// the device-type query, whose success decides the result and is recorded on device.
		/// </summary>
		private bool TryConnect()
		{
			bool connected = false;
			if (!WedgeRecorderDetected)
			{
				bool startRecorded = device.GetLastOperationByType<StartOperation>() != null;
				if (!startRecorded)
				{
					PacketWithAdditionalZeroByte packetWithAdditionalZeroByte = new PacketWithAdditionalZeroByte();
					packetWithAdditionalZeroByte.operation = 1;
					sPort.WritePacket(packetWithAdditionalZeroByte);
					Packet destPacket = new Packet();
					if (sPort.ReadPacket(ref destPacket) && destPacket.operation != 2)
					{
						return false;
					}
				}
				GetDeviceTypeOperation getDeviceTypeOperation = new GetDeviceTypeOperation();
				if (getDeviceTypeOperation.DoAction(sPort, this))
				{
					device.AddOperation(getDeviceTypeOperation);
					connected = true;
				}
				else
				{
					connected = false;
				}
			}
			else
			{
				OpenWedgeOperation openWedgeOperation = new OpenWedgeOperation();
				connected = openWedgeOperation.DoAction(sPort, this);
			}
			return connected;
		}

		/// <summary>
		/// Tries 19200 then 9600 baud. For each rate it sends a speed request, waits 100 ms,
		/// switches locally and sends the start packet, keeping the first rate that gets an
		/// operation 2 reply. If neither rate works the port returns to 4800 after a 200 ms pause.
		/// </summary>
		public void TryToSpeedUp()
		{
			DeviceSpeed[] speeds = new DeviceSpeed[2]
			{
				DeviceSpeed.S19200,
				DeviceSpeed.S9600
			};
			int[] baudRates = new int[2]
			{
				19200,
				9600
			};
			for (int i = 0; i < baudRates.Length; i++)
			{
				_logger.Debug("Try to use speed: " + baudRates[i]);
				SpeedPacket speedPacket = new SpeedPacket(speeds[i]);
				sPort.WritePacket(speedPacket);
				System.Threading.Thread.Sleep(100);
				sPort.BaudRate = baudRates[i];
				PacketWithAdditionalZeroByte packetWithAdditionalZeroByte = new PacketWithAdditionalZeroByte();
				packetWithAdditionalZeroByte.operation = 1;
				sPort.WritePacket(packetWithAdditionalZeroByte);
				System.Threading.Thread.Sleep(100);
				Packet destPacket = new Packet();
				if (sPort.ReadPacket(ref destPacket) && destPacket.operation == 2)
				{
					_logger.Debug("Current speed: " + baudRates[i]);
					return;
				}
			}
			_logger.Debug("Current speed: 4800");
			sPort.BaudRate = 4800;
			System.Threading.Thread.Sleep(200);
		}

		/// <summary>
		/// Returns true at once if a session is already marked started. Otherwise it opens the port
		/// if needed and calls TryConnect up to attemptsCount times. With the default of 3, opening
		/// gets 4 tries 25 ms apart and connecting gets 3 tries with connectTimeOut ms after each
		/// failure. On failure the port is closed.
		/// </summary>
		protected virtual bool StartSession()
		{
			if (_isSessionWithDeviceStarted)
			{
				return true;
			}
			bool connected = false;
			PrintStatus(Language.CONNECTING_TO_DEVICE);
			if (!sPort.IsOpen)
			{
				for (int i = 0; i <= attemptsCount; i++)
				{
					try
					{
						PrintStatus("Port is being opened.");
						sPort.Open();
						PrintStatus("Port is opened.");
						break;
					}
					catch (Exception ex)
					{
						PrintStatus(ex.Message);
						PrintStatus(ex.Message);
						PrintStatus("" + ex.GetType());
						PrintStatus(ex.StackTrace);
						PrintStatus(Language.ERROR_CANT_OPEN_PORT);
						PrintStatus("Attempt #: " + (i + 1) + " failed.");
						string text = ((sPort._lastWritePacket != null) ? BitConverter.ToString(sPort._lastWritePacket.GetBytesArr()) : "undefined");
						_logger.Error($"Can't open port:{sPort.PortName}, last write packet:{text}", ex);
						if (ex is UnauthorizedAccessException)
						{
							new Action(delegate
							{
								string infoAboutAppsUsedSerialPosts = QCSerial.GetInfoAboutAppsUsedSerialPosts(sPort.PortName);
								if (infoAboutAppsUsedSerialPosts != "")
								{
									string portUsingInfo = $"{sPort.PortName} is being used by: " + infoAboutAppsUsedSerialPosts;
									QCSerial.PortUsingInfo.Add(portUsingInfo);
									_logger.Info(portUsingInfo);
								}
							})();
						}
						System.Threading.Thread.Sleep(25);
						// Give up only after the last of attemptsCount + 1 tries.
						if (i >= attemptsCount)
						{
							return false;
						}
					}
				}
			}
			sPort.RtsEnable = false;
			sPort.DtrEnable = true;
			for (int j = 0; j < attemptsCount; j++)
			{
				_logger.Debug($"Attempt #{j + 1} of starting session with device");
				if (TryConnect())
				{
					PrintStatus(Language.SUCCESSFULLY_CONNECTED);
					connected = true;
					_isSessionWithDeviceStarted = true;
					break;
				}
				_isSessionWithDeviceStarted = false;
				_logger.Debug($"Attempt #{j + 1} of starting session with device failed");
				System.Threading.Thread.Sleep(connectTimeOut);
			}
			if (connected)
			{
				_logger.Info("Session with device started");
			}
			else
			{
				_isSessionWithDeviceStarted = false;
				sPort.Close();
				_logger.Info("Session with device isn't started");
			}
			return connected;
		}

		/// <summary>
		/// Sends the Op.EndSessionOp command and waits 500 ms only if a session is marked started;
		/// the flag is cleared either way, so a second call sends nothing.
		/// </summary>
		public virtual void EndSession()
		{
			if (_isSessionWithDeviceStarted)
			{
				sPort.WriteCommand((byte)Op.EndSessionOp);
				System.Threading.Thread.Sleep(500);
			}
			_isSessionWithDeviceStarted = false;
			_logger.Info("Session with device is ended");
		}

		/// <summary>
		/// Called from the batch Execute's finally block. Outside a download session it ends the
		/// device session and closes the port; EndExecutor is invoked in both cases.
		/// </summary>
		private void EndAction(bool isSuccess, Operation operation)
		{
			if (!_downloadSessionStarted)
			{
				EndSession();
				PrintStatus(Language.DISCONNECTING___);
				sPort.Close();
			}
			if (EndExecutor != null)
			{
				EndExecutor(isSuccess, operation);
			}
		}

		/// <summary>
		/// Runs the batch with no failures allowed to be skipped.
		/// </summary>
		public bool Execute(ArrayList operations)
		{
			return Execute(operations, new List<Type>());
		}

		/// <summary>
		/// Runs the operations in order inside one session and stops at the first failure whose
		/// type is not in allowSkipOperationTypes. Allowed failures are recorded in
		/// LastSkippedOperationTypes and count as success. Exceptions are logged and fail the batch.
		/// </summary>
		public bool Execute(ArrayList operations, List<Type> allowSkipOperationTypes)
		{
			bool isSuccess = false;
			Operation operation = null;
			try
			{
				if (!StartSession())
				{
					PrintStatus(Language.CANT_CONNECT_TO_THE_DEVICE);
					return false;
				}
				LastSkippedOperationTypes = new List<Type>();
				foreach (Operation currentOperation in operations)
				{
					// Give the operation this executor's status callback unless it already has
					// one.
					if (currentOperation.status == null && status != null)
					{
						currentOperation.status = status;
					}
					operation = currentOperation;
					isSuccess = currentOperation.DoAction(sPort, this);
					if (isSuccess)
					{
						device.AddOperation(currentOperation);
					}
					else
					{
						if (!allowSkipOperationTypes.Contains(operation.GetType()))
						{
							return false;
						}
						LastSkippedOperationTypes.Add(operation.GetType());
						isSuccess = true;
					}
					lastOperation = currentOperation;
				}
			}
			catch (Exception ex)
			{
				if (_logger.IsErrorEnabled)
				{
					_logger.Error("Error execute", ex);
				}
				isSuccess = false;
			}
			finally
			{
				EndAction(isSuccess, operation);
			}
			// A successful batch is also passed to device as a whole through AddOperations.
			if (isSuccess)
			{
				device.AddOperations(operations.ToArray());
			}
			return isSuccess;
		}

		/// <summary>
		/// Runs one operation, starting a session if none is open and ending it unless a download
		/// session is active. An ArgumentOutOfRangeException is reported as "The device is not
		/// recorder"; any other exception is only logged, and both cases return false. The
		/// operation is recorded on device only on success.
		/// </summary>
		public bool Execute(Operation operation)
		{
			bool isSuccess = false;
			if (operation.status == null && status != null)
			{
				operation.status = status;
			}
			try
			{
				if (StartSession())
				{
					isSuccess = operation.DoAction(sPort, this);
					if (!_downloadSessionStarted)
					{
						EndSession();
					}
					lastOperation = operation;
				}
				else
				{
					PrintStatus(Language.CANT_CONNECT_TO_THE_DEVICE);
				}
			}
			catch (ArgumentOutOfRangeException exception)
			{
				_logger.Error("The device is not recorder", exception);
				PrintStatus("The device is not recorder");
			}
			catch (Exception ex)
			{
				_logger.Error("Error execute", ex);
			}
			finally
			{
				// Outside a download session the port is closed and the session flag cleared even
				// after an exception; EndExecutor then receives the result.
				if (!_downloadSessionStarted && sPort != null)
				{
					sPort.Close();
					_isSessionWithDeviceStarted = false;
					PrintStatus(Language.DISCONNECTED);
				}
				if (EndExecutor != null)
				{
					EndExecutor(isSuccess, operation);
				}
			}
			if (isSuccess)
			{
				device.AddOperation(operation);
			}
			return isSuccess;
		}

		public void StartTest()
		{
			StartTestOperation operation = new StartTestOperation();
			Execute(operation);
		}

		public void SetPrinterData(string companyName, string location)
		{
			SetPrinterInfoOperation operation = new SetPrinterInfoOperation(companyName, location);
			Execute(operation);
		}

		/// <summary>
		/// Range arguments are narrowed to bytes with NumbersConverter.ConvertByte before sending,
		/// and a success message goes to status when the operation succeeds.
		/// </summary>
		public bool SetData(byte type, byte tripD, byte tripM, string serialnumber, int rngL1, int rngH1, int rngL2, int rngH2, int rngL3, int rngH3, byte hard, byte cooldown)
		{
			// Sends the current UTC time with the year offset from 2000. For example, 2024 is sent
			// as 24. Returns the result of the operation.
			DateTime utcNow = TimeZone.CurrentTimeZone.ToUniversalTime(DateTime.Now);
			DefaultSetDataOperation defaultSetDataOperation = new DefaultSetDataOperation();
			defaultSetDataOperation.SetData(type, tripD, tripM, serialnumber,
				(byte)(utcNow.Year - 2000), (byte)utcNow.Month, (byte)utcNow.Day,
				(byte)utcNow.Hour, (byte)utcNow.Minute, (byte)utcNow.Second,
				NumbersConverter.ConvertByte(rngL1), NumbersConverter.ConvertByte(rngH1),
				NumbersConverter.ConvertByte(rngL2), NumbersConverter.ConvertByte(rngH2),
				NumbersConverter.ConvertByte(rngL3), NumbersConverter.ConvertByte(rngH3),
				hard, cooldown);
			bool result = Execute(defaultSetDataOperation);
			if (result)
			{
				PrintStatus(Language.THE_DEVICE_WAS_SUCCESSFULLY_INITIATED);
			}
			return result;
		}

		public void ClearAll()
		{
			ClearAllOperation operation = new ClearAllOperation();
			Execute(operation);
		}

		/// <summary>
		/// Polls on a thread-pool thread every 200 ms until sPort is null or closed, and returns
		/// whether that happened within timeout milliseconds. On timeout it sets cancel so the poll
		/// loop exits at its next check, then waits for the loop to finish before returning false.
		/// </summary>
		public bool WaitForPortClose(int timeout)
		{
			_logger.Debug("Start wait for port closing");
			bool cancel = false;
			Action<object> action = delegate
			{
				do
				{
					if (sPort == null)
					{
                            // A null port counts as closed.
                            break;
					}
                    if (cancel)
					{
						return;
					}
					System.Threading.Thread.Sleep(200);
				}
				while (sPort != null && sPort.IsOpen);
			};
			IAsyncResult asyncResult = action.BeginInvoke(null, null, null);
			bool portClosed = asyncResult.AsyncWaitHandle.WaitOne(timeout);
			if (!portClosed)
			{
				cancel = true;
			}
			asyncResult.AsyncWaitHandle.WaitOne();
			_logger.Debug("Port closing = " + portClosed);
			return portClosed;
		}
	}
}
