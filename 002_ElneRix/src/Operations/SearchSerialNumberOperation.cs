/*
 * Looks for a CRC-checked serial-number record at up to three memory addresses. At the first
 * address that passes, it takes the serial number and the reusable byte from it.
 */
using System;
using System.Linq;
using Common;
using log4net;
using ElneRix.CustomComponents;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class SearchSerialNumberOperation : Operation
    {
        private static ILog _logger = LogManager.GetLogger(typeof(SearchSerialNumberOperation));

        public string SerialNumber;
        public bool IsReusable;

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            GetEEPromSizeOperation op = new GetEEPromSizeOperation();
            if (executor.Execute(op))
            {
                // The third address is 608 bytes before the end of memory: with maxAddress 0x1FFF
                // it is 0x1DA0.
                var addrs = new[] { 0x0002, 0x0060, op.maxAddress + 1 - 608 };
                foreach (var addr in addrs)
                {
                    var rdOp = new GetDataOperation(addr);
                    if (executor.Execute(rdOp))
                    {
                        // After two leading data bytes come six record bytes, then their stored
                        // two-byte CRC. The CRC is compared as a hex string with the computed CRC
                        // in low-byte-first order.
                        var bytes = rdOp.ReadPacket.GetData().Skip(2).Take(6).ToArray();
                        var crc = BitConverter.ToString(rdOp.ReadPacket.GetData().Skip(8).Take(2).ToArray());
                        if (BitConverter.ToString(Crc16.Crc16AsArray(bytes)) == crc)
                        {
                            _logger.Debug("BOOM check info found in address:" + addr.ToString("X"));
                            // Reusable when the last of the six bytes equals 1.
                            IsReusable = bytes[5] == 1;
                            SerialNumber = RInfoPacket.GetSerialNumberWithZero(bytes);
                            break;
                        }
                        else
                        {
                            _logger.Debug("Cannot find BOOM check info in address:" + addr.ToString("X"));
                        }
                    }
                }
                // Returns true even when no address matches, leaving the fields unset. Returns
                // false only when the memory size cannot be read.
                return true;
            }
            return false;
        }
    }
}
