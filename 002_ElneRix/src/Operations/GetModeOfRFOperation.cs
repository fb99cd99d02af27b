/*
 * Queries the RF module mode with command 0xE8. When the reply carries operation code 0xE7, its
 * first two data bytes are stored as modeL and modeH.
 */
using ElneRix.Packets;

namespace ElneRix.Operations
{
    /// <summary>
    /// Reads the mode of the RF module
    /// </summary>
    public class GetModeOfRFOperation : Operation
    {
        public byte modeL = 0;
        public byte modeH = 0;

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            var packet = new PacketWithAdditionalZeroByte();
            packet.operation = 0xE8;
            sPort.WritePacket(packet);

            var answer = new Packet();
            if (sPort.ReadPacket(ref answer))
            {
                // Any other reply code is rejected and leaves both mode bytes unchanged.
                if (answer.operation != 0xE7)
                    return false;

                modeL = (byte)answer.data[0];
                modeH = (byte)answer.data[1];
                return true;
            }
            return false;
        }
    }
}
