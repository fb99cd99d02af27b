/*
 * Fills one 32-byte block starting at a given address with one byte, and reports whether the
 * device acknowledged it.
 */
using log4net;
using ElneRix.CustomComponents;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class Fill32BytesFromAddressOperation: Operation
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof (Fill32BytesFromAddressOperation)); 

        private int _startAddress;
        private byte _fillByte;

        public Fill32BytesFromAddressOperation(int startAddress, byte fillByte)
        {
            _startAddress = startAddress;
            _fillByte = fillByte;
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            bool success = false;
            Fill32BytesFromAddress packet = GetPacket();

            try
            {
                // printInfo is logged at debug level before sending, when it is set.
                if (!string.IsNullOrEmpty(printInfo))
                    _logger.Debug(printInfo);

                sPort.WritePacket(packet);
                // Gives the device 250 ms before the reply is read.
                System.Threading.Thread.Sleep(250);

                Packet resp = new Packet();
                if (sPort.ReadPacket(ref resp))
                {
                    // Only a reply with operation 0x02 counts as success. No reply, another
                    // operation or any exception gives false.
                    if (resp.operation == 0x02)
                        success = true;
                }
            }
            catch (System.Exception exc)
            {
                _logger.Error(exc);
            }
            return success;
        }

        public Fill32BytesFromAddress GetPacket()
        {
            // The address goes high byte first: 300 becomes 1 and 44.
            return new Fill32BytesFromAddress((byte)(_startAddress / 256), (byte)(_startAddress % 256), _fillByte);
        }
    }
}
