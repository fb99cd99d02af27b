/*
 * Three executor variants built on Executor. FastExecutor and ExpressExecutor each keep their own
 * singleton and try to raise the baud rate once, after the first successful StartSession of an
 * instance. FastExecutor does this through the base TryToSpeedUp with 19200 and 9600 baud;
 * ExpressExecutor runs its own scan of eight rates. Ending either singleton goes through the base
 * EndDownloadSess, which also clears the shared download-session flag and the base singleton
 * field. ExecutorWithoutEnd replaces EndSession with an empty method.
 */
using System;
using System.IO.Ports;
using System.Threading;
using log4net;
using ElneRix.Operations;
using ElneRix.Packets;
using ElneRix.Tools;
using ElneRix.Tools.Language;

namespace ElneRix
{
    public class FastExecutor : Executor
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Executor));

        private bool setupSpeedPerformed;

        /// <summary>
        /// Separate from the base class field, so this singleton is created independently of the
        /// base one.
        /// </summary>
        private static FastExecutor _downloadSessionInstance;

        /// <summary>
        /// Creates and starts the fast singleton on the first call; later calls ignore
        /// currentComPort, clear EndExecutor and swap in the status callback.
        /// </summary>
        public static new FastExecutor GetExecutorInstance(string currentComPort, PrintStatusDelegate printStatusDelegate)
        {
            if (_downloadSessionInstance == null)
            {
                FastExecutor fastExecutor = new FastExecutor(currentComPort, printStatusDelegate);
                fastExecutor.StartDownloadSession(printStatusDelegate);
                _downloadSessionInstance = fastExecutor;
            }
            _downloadSessionInstance.EndExecutor = null;
            _downloadSessionInstance.status = printStatusDelegate;
            return _downloadSessionInstance;
        }

        private FastExecutor(string currentComPort, PrintStatusDelegate status)
            : base(currentComPort, status)
        {
        }

        /// <summary>
        /// The speed step runs only on the first successful session of this instance; every
        /// successful start reports the current rate through status.
        /// </summary>
        protected override bool StartSession()
        {
            if (base.StartSession())
            {
                if (!setupSpeedPerformed)
                {
                    TryToSpeedUp();
                    setupSpeedPerformed = true;
                }
                PrintStatus($"Current speed: {sPort.BaudRate}");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hides the base static method; EndAllDownloadSessions calls both.
        /// </summary>
        public new static void EndDownloadSession()
        {
            if (_downloadSessionInstance != null)
            {
                _downloadSessionInstance.EndDownloadSess();
                _downloadSessionInstance = null;
            }
        }
    }
}
namespace ElneRix
{
    public class ExpressExecutor : Executor
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Executor));

        /// <summary>
        /// Candidate rates, highest first; the first rate the device accepts is kept.
        /// </summary>
        private static readonly int[] speedValues = new int[8]
        {
            256000,
            128000,
            115200,
            57600,
            38400,
            19200,
            14400,
            9600
        };

        private bool setupSpeedPerformed;

        private static ExpressExecutor _downloadSessionInstance;

        private ExpressExecutor(string currentComPort, PrintStatusDelegate status)
            : base(currentComPort, status)
        {
        }

        public new static ExpressExecutor GetExecutorInstance()
        {
            return GetExecutorInstance("com1", null);
        }

        public new static ExpressExecutor GetExecutorInstance(string currentComPort, PrintStatusDelegate printStatusDelegate)
        {
            if (_downloadSessionInstance == null)
            {
                ExpressExecutor expressExecutor = new ExpressExecutor(currentComPort, printStatusDelegate);
                expressExecutor.StartDownloadSession(printStatusDelegate);
                _downloadSessionInstance = expressExecutor;
            }
            _downloadSessionInstance.EndExecutor = null;
            _downloadSessionInstance.status = printStatusDelegate;
            return _downloadSessionInstance;
        }

        public new static void EndDownloadSession()
        {
            if (_downloadSessionInstance != null)
            {
                // The flag is cleared and the instance then dropped, so the next
                // GetExecutorInstance builds one that probes speed again.
                _downloadSessionInstance.setupSpeedPerformed = false;
                _downloadSessionInstance.EndDownloadSess();
                _downloadSessionInstance = null;
            }
        }

        /// <summary>
        /// For each rate, sends an ExpressSpeedPacket carrying rate / 4 (115200 gives 28800; 256000
        /// gives 64000, which fits in a ushort), waits 100 ms and switches locally. A rate is kept
        /// only if the device answers with operation 245 and then answers the start packet with
        /// operation 2. Otherwise, or on any exception, the port drops back to 4800 for 100 ms
        /// before the next rate. If all eight fail, it stays at 4800.
        /// </summary>
        private void TryToSpeedUp()
        {
            foreach (int speed in speedValues)
            {
                try
                {
                    _logger.Debug("Try to connect with speed: " + speed);
                    ExpressSpeedPacket expressSpeedPacket = new ExpressSpeedPacket((ushort)(speed / 4));
                    sPort.WritePacket(expressSpeedPacket);
                    Thread.Sleep(100);
                    sPort.BaudRate = speed;
                    Packet destPacket = new Packet();
                    if (sPort.ReadPacket(ref destPacket, 1) && destPacket.operation == 245)
                    {
                        PacketWithAdditionalZeroByte packetWithAdditionalZeroByte = new PacketWithAdditionalZeroByte();
                        packetWithAdditionalZeroByte.operation = 1;
                        sPort.WritePacket(packetWithAdditionalZeroByte);
                        Thread.Sleep(100);
                        destPacket = new Packet();
                        if (sPort.ReadPacket(ref destPacket) && destPacket.operation == 2)
                        {
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
                sPort.BaudRate = 4800;
                Thread.Sleep(100);
            }
        }

        protected override bool StartSession()
        {
            if (base.StartSession())
            {
                if (!setupSpeedPerformed)
                {
                    TryToSpeedUp();
                    setupSpeedPerformed = true;
                }
                PrintStatus($"Current speed: {sPort.BaudRate}");
                return true;
            }
            return false;
        }
    }
}
namespace ElneRix
{
    /// <summary>
    /// Executor whose EndSession does nothing when called through an ExecutorWithoutEnd reference.
    /// </summary>
    public class ExecutorWithoutEnd : Executor
    {
        public ExecutorWithoutEnd(string currentComPort, PrintStatusDelegate status)
            : base(currentComPort, status)
        {
        }

        /// <summary>
        /// Hides rather than overrides the virtual base method, so calls through an Executor
        /// reference still run Executor.EndSession. The same holds for calls made inside Executor,
        /// such as from Execute, EndAction or EndDownloadSess.
        /// </summary>
        public new void EndSession()
        {
        }
    }
}
