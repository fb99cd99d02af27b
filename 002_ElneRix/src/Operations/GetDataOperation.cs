/*
 * Reads device memory at Address and keeps the reply in ReadPacket, where callers such as
 * SearchSerialNumberOperation take the data.
 */
using ElneRix.CustomComponents;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class GetDataOperation : Operation
    {
        public int Address;
        public Packet ReadPacket;

        public GetDataOperation(int address)
        {
            Address = address;
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            GetDataPacket getDataPacket = GetPacket();

            sPort.WritePacket(getDataPacket);

            ReadPacket = new Packet();
            // Returns whether a reply was read; ReadPacket is replaced on every call.
            return sPort.ReadPacket(ref ReadPacket);
        }

        public ElneRix.Packets.GetDataPacket GetPacket()
        {
            // Low byte first, unlike the fill packets: 0x0160 is sent as 0x60 then 0x01.
            return new GetDataPacket((byte)(Address % 256), (byte)(Address / 256)); 
        }
    }
}
