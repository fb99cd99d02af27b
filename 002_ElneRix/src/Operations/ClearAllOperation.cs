/*
 * Sets device memory to 0xFF in 32-byte blocks. It first asks the device for the fill limit, then
 * sends one fill packet per block and reads a reply after each without checking it.
 */
using ElneRix.Packets;
using log4net;

namespace ElneRix.Operations
{
    public class ClearAllOperation : Operation
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ClearAllOperation)); 

        public override bool DoAction(CustomComponents.QCSerial sPort, Executor executor)
        {
            int fillMax=17000;
            Packet packet;
            try
            {
                sPort.WriteCommand(243);//FillERAMOp
                System.Threading.Thread.Sleep(1000);//give some time for the DFU bootloader to do memory erase -- important for ElneRix.
                packet = new Packet();
                sPort.ReadPacket(ref packet);
                // The limit arrives big-endian in the first two data bytes: 0x01 and 0x00 give
                // 256.
                fillMax = (byte)packet.data[0] * 256 + (byte)packet.data[1];

            }
            catch (System.Exception exc)
            {
                if (_logger.IsErrorEnabled) _logger.Error("Error DoAction", exc);
                fillMax = 17000;
            }

            // A failed read and a zero limit both fall back to 17000.
            if (fillMax == 0) fillMax = 17000;

            // Address 135 is filled on its own before the loop.
            int i = 135;
            Fill32BytesFromAddress query = new Fill32BytesFromAddress((byte)(i / 256), (byte)(i % 256), 0xff);
            sPort.WritePacket(query);
            Packet response = new Packet();
            sPort.ReadPacket(ref response);

            for (i = 0; i < fillMax; i += 32)
            {
                // Blocks starting at 160, 192 and 224 are left untouched. With a limit of 256 the
                // loop fills blocks 0, 32, 64, 96 and 128.
                if ((i >= 160) && (i <= 0xe0)) { continue; }

                query = new Fill32BytesFromAddress((byte)(i / 256), (byte)(i % 256), 0xff);
                sPort.WritePacket(query);
                response = new Packet();
                sPort.ReadPacket(ref response);
            }

            // Returns true whatever the fill replies said.
            return true;
        }
    }
}
