/*
 * Reads whether the device is marked reusable. It asks for the behavior flags first. When those
 * say not reusable, it falls back to searching memory for a serial-number record that carries its
 * own reusable byte.
 */
using log4net;

using ElneRix.CustomComponents;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class GetBehaviorFlagsOperation : Operation
    {
        private static ILog _logger = LogManager.GetLogger(typeof(GetBehaviorFlagsOperation));

        public bool IsReusable;
        public string SerialNumber;

        public GetBehaviorFlagsOperation()
        {
        }
        public override bool DoAction(CustomComponents.QCSerial sPort, Executor executor)
        {
            sPort.WritePacket(GetIsReusablePacket());

            var p = new Packet();
            if (sPort.ReadPacket(ref p, 1) && p.operation == 0x26)
            {
                // Byte 4 of the reply holds the behavior flags; bit 0 set means reusable, whatever
                // other bits are set.
                IsReusable = ContainsReusableFlag(p.GetBytesArr()[4]); 

                if (!IsReusable)
                {
                    // The search runs through the executor. When it succeeds, its IsReusable
                    // replaces the flag result and SerialNumber is filled.
                    var readSerial = new SearchSerialNumberOperation();
                    if (executor.Execute(readSerial))
                    {
                        SerialNumber = readSerial.SerialNumber;
                        IsReusable = readSerial.IsReusable;
                    }

                    if (!IsReusable) 
                        _logger.Info("reusable isn't detected");
                }

                if (IsReusable)
                    _logger.Info("detected reusable");

                // Every path returns true, so callers must read IsReusable, not the return value.
                // Without a 0x26 reply, IsReusable is false.
                return true;
            }

            IsReusable = false;
            _logger.Info("reusable isn't detected");

            return true;
        }

        public PacketWithAdditionalZeroByte GetIsReusablePacket()
        {
            return new PacketWithAdditionalZeroByte
                {operation = 0x25};
        }

        public static bool ContainsReusableFlag(byte flags)
        {
            // Example: flags 0x03 give true, 0x02 give false.
            return (flags & GetBehaviorFlagsByte(true)) != 0;
        }
        public static byte GetBehaviorFlagsByte(bool isReusable)
        {
            // Uses the same values as SetBehaviorFlags.GetBehaviorFlags, so a flag written there
            // reads back here.
            return (isReusable)
                       ? (byte)1 // 0b0000 0001
                       : (byte)0;
        }
    }
}
