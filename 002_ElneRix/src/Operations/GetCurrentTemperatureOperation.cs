/*
 * Reads the live temperature: writes command 0x12, waits 100 ms, reads a CurrentTemperaturePacket
 * and stores its value in currentTemp.
 */
using System;
using log4net;

namespace ElneRix.Operations
{
    /// <summary>
    /// Reads the current temperature
    /// </summary>
    public class GetCurrentTemperatureOperation : Operation
    {
        /// <summary>
        /// Temperature we've got from the device
        /// </summary>
        public float currentTemp = 250;

        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetCurrentTemperatureOperation));


        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            try
            {
                sPort.WriteCommand(0x12);
                System.Threading.Thread.Sleep(100);
                Packets.Packet packet = new Packets.CurrentTemperaturePacket();
                // The boolean result of ReadPacket is not checked; only an exception counts as
                // failure.
                sPort.ReadPacket(ref packet);
                currentTemp = ((packet as Packets.CurrentTemperaturePacket).currentTemperature);
            }
            catch (Exception err)
            {
                if (_logger.IsErrorEnabled)
                {
                    _logger.Error("Error DoAction", err);
                }
                // A failed or short read leaves currentTemp unchanged.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads a byte as a signed two's-complement value: 200 becomes -56, while 127 stays 127.
        /// </summary>
        private int ConvertByte(byte byteToConvert)
        {
            if (byteToConvert > 127)
                return byteToConvert - 256;

            return byteToConvert;
        }
    }
}
