/*
 * Reply packet for range and state data. Hard exposes data[8], which GetHardStateOperation stores
 * as hardByte.
 */
namespace ElneRix.Packets
{
	/// <summary>
	/// Summary description for RRangesAndStatePacket.
	/// </summary>
	public class RRangesAndStatePacket:PacketWithAdditionalZeroByte
	{
        public byte Hard
        {
            get
            {
                return (byte)data[8];
            }
        }
		public RRangesAndStatePacket()
		{
		}
	}
}
