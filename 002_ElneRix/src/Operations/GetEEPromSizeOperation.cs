/*
 * Reads the device's maximum address. It takes the reply to request 160 from the device's stored
 * results when one is present, and otherwise queries the serial port.
 */
using log4net;
using ElneRix.Packets;
using ElneRix.Tools;
using System;
using System.Threading;

namespace ElneRix.Operations
{
    public class GetEEPromSizeOperation : Operation
    {
        static readonly ILog _logger = LogManager.GetLogger(typeof(GetEEPromSizeOperation));
    

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            // Keeps the 50 ms pause between write and read.
            return DoAction(sPort, executor, false);
        }

        /// <summary>
        /// Uses a cached result for command 160 when the device has one, and only asks the port
        /// otherwise; a failed read gives false.
        /// </summary>
        public bool DoAction(QCSerial sPort, Executor executor, bool withoutSleepTimouts)
        {            
            Packet packetIn=executor.device.GetDataOperationResult(160);
            if (packetIn == null)
            {
                packetIn = new Packet();

                var packetOut = new GetDataPacket((byte)160, 0);

                try
                {
                    sPort.WritePacket(packetOut);
                    if (!withoutSleepTimouts)
                        System.Threading.Thread.Sleep(50);
                    if (!sPort.ReadPacket(ref packetIn))
                        return false;
                }
                catch (Exception ex)
                {
                    if (_logger.IsErrorEnabled)
                        _logger.Error("Error DoAction", ex);
                    return false;
                }               
            }

            // Bytes 9 and 10 form a big-endian value, so 0x01 and 0xF4 give 500. A reply shorter
            // than 11 bytes throws here, since this line is outside the try.
            maxAddress = (byte)packetIn.data[9] * 256 + (byte)packetIn.data[10];
            return true;
        }

        /// <summary>
        /// Stays 0 until a DoAction succeeds.
        /// </summary>
        public int maxAddress = 0;
    }
}
