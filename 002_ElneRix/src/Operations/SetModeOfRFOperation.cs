/*
 * Sends a two-byte grid mode. On a CheckModeOfGridOk reply, it stores the mode the device reports
 * back in modeL and modeH.
 */
using ElneRix.CustomComponents;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class SetModeOfRFOperation : Operation
    {
        public byte modeL;
        public byte modeH;

        /// <summary>
        /// Leaves both bytes 0, so DoAction sends mode 0.
        /// </summary>
        public SetModeOfRFOperation() { }

        public SetModeOfRFOperation(byte modeL, byte modeH)
        {
            this.modeL = modeL;
            this.modeH = modeH;
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            PacketWithAdditionalZeroByte command = new PacketWithAdditionalZeroByte();
            command.operation = (byte)PacketType.SetModeOfGrid;
            // Sent low byte first.
            command.data.Add(modeL);
            command.data.Add(modeH);

            Packet response = new Packet();

            sPort.WritePacket(command);
            if (sPort.ReadPacket(ref response))
            {
                if (response.operation != (byte)PacketType.CheckModeOfGridOk)
                {
                    return false;
                }
                else
                {
                    // The reply carries the high byte first, the reverse of the request order.
                    modeH = (byte)response.data[0];
                    modeL = (byte)response.data[1];
                    return true;
                }
            }

            // A missing reply, like a wrong operation, gives false and leaves the fields as sent.
            return false;
        }
    }

}
