/*
 * Requests samples at an address with operation code 0x07, appending the address high byte first,
 * so 0x1234 becomes 0x12, 0x34.
 */
namespace ElneRix.Packets
{
    public class SSamplesPacket:PacketWithAdditionalZeroByte
    {
        public int Address;
        public SSamplesPacket(int addr):
            base()
        {
            Address = addr;
            operation = 0x07;
            data.Add((byte)(addr / 0x100));
            data.Add((byte)(addr % 0x100));
        }
    }
}
