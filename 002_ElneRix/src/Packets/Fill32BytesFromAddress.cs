/*
 * FillEprom request with three data bytes: the two address bytes in the order given, then the fill
 * byte.
 */
namespace ElneRix.Packets
{
    public class Fill32BytesFromAddress:PacketWithAdditionalZeroByte
    {
        public Fill32BytesFromAddress(byte low, byte high, byte fillbyte)
        {
            operation = (byte) PacketType.FillEprom;
            data.Add(low);
            data.Add(high);
            data.Add(fillbyte);
        }
    }
}
