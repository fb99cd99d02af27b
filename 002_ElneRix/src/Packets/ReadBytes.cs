/*
 * Same 0x07 read request as GetDataPacket, taking the address bytes high first.
 */
namespace ElneRix.Packets
{
	public class ReadBytes : PacketWithAdditionalZeroByte
	{
		public ReadBytes(byte addrH, byte addrL)
		{
			operation = 0x07;
			data.Add(addrH);
			data.Add(addrL);
		}
	}
}
