namespace ElneRix.Packets
{
	/// <summary>
	/// CRC-8 of one behaviour-flag byte: polynomial 0x07, initial value 0, no reflection, no
	/// final XOR.
	/// </summary>
	public static class CalcCrc8
	{
		public static byte GetCrc(byte value)
		{
			byte crc = value;
			for (int i = 0; i < 8; i++)
			{
				crc = (crc & 0x80) != 0 ? (byte)((crc << 1) ^ 0x07) : (byte)(crc << 1);
			}
			return crc;
		}
	}
}
