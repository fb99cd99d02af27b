/*
 * Reads temperature ranges and the state byte for code 0xa0. A result already held by
 * executor.device is reused; otherwise an SSamplesPacket is sent, the reply is read, and on a
 * successful read it is stored on executor.device through AddOperation. The packet must hold 0x00
 * in data[0] and 0xa0 in data[1], or the method returns false before unpacking anything.
 */
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class GetHardStateOperation : Operation
    {
        public byte hardByte;
        public byte lowTemp1;
        public byte highTemp1;
        public byte lowTemp2;
        public byte highTemp2;
        public byte lowTemp3;
        public byte highTemp3;
        public byte lastAddrH;
        public byte lastAddrL;

        public bool DoAction(QCSerial sPort, Executor executor, bool withoutSleepTimouts)
        {
            Packets.Packet packet = executor.device.GetDataOperationResult(0xa0);

            if (packet == null)
            {
                packet = new Packets.RRangesAndStatePacket();

                SSamplesPacket ssp = new SSamplesPacket(0xa0);

                sPort.WritePacket(ssp);

                // Callers passing true skip the 50 ms wait between write and read; the
                // parameterless override keeps it.
                if (!withoutSleepTimouts)
                    System.Threading.Thread.Sleep(50);

                if (sPort.ReadPacket(ref packet))
                {
                    GetDataOperation getOperation = new GetDataOperation(0xa0);
                    getOperation.ReadPacket = packet;
                    executor.device.AddOperation(getOperation);
                }
            }
            if ((byte)packet.data[0] != 0x00)
                return false;
            if ((byte)packet.data[1] != 0xa0)
                return false;
            // Each range pair is stored high then low, with high at the even index and low right
            // after it.
            lowTemp1 = (byte)packet.data[3];
            highTemp1 = (byte)packet.data[2];
            lowTemp2 = (byte)packet.data[5];
            highTemp2 = (byte)packet.data[4];
            lowTemp3 = (byte)packet.data[7];
            highTemp3 = (byte)packet.data[6];
            hardByte = (packet as RRangesAndStatePacket).Hard;
            lastAddrH = (byte)packet.data[9];
            lastAddrL = (byte)packet.data[10];
            return true;
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            return DoAction(sPort, executor, false);
        }
    }
}
