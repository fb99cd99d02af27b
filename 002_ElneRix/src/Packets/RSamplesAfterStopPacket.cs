namespace ElneRix.Packets
{
	/// <summary>
	/// Reply to a read of block 0x80; the count of samples recorded after the stop is a big-endian
	/// int16 in data bytes 30 and 31 (memory 0x9C-0x9D).
	/// </summary>
	public class RSamplesAfterStopPacket : Packet
	{
		public int AfterStopCount
		{
			get
			{
				if (data.Count < 32)
					return 0;
				return (byte)data[30] * 256 + (byte)data[31];
			}
		}
	}
}
