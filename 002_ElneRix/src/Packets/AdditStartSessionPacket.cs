/*
 * A packet with operation code 0x01 that appends the value 1 to its data.
 */
namespace ElneRix.Packets
{
    public class AdditStartSessionPacket : Packet
    {
        public AdditStartSessionPacket():base()
        {
            operation = 0x01;
            data.Add(1);
        }
    }
}
