using System.Collections;

namespace ElneRix.Packets
{
	/// <summary>
	/// A packet sent with a leading 0x00 before the frame; the extra byte is not counted in the
	/// length or the checksum.
	/// </summary>
	public class PacketWithAdditionalZeroByte : Packet
	{
		public PacketWithAdditionalZeroByte()
			: base()
		{
		}

		public PacketWithAdditionalZeroByte(int operation)
			: base(operation)
		{
		}

		public override ArrayList GetBytes()
		{
			ArrayList result = base.GetBytes();
			result.Insert(0, (byte)0);
			return result;
		}
	}
}
