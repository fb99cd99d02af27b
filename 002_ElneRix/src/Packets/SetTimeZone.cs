namespace ElneRix.Packets
{
	/// <summary>
	/// Sets the printer's clock and time zone (quarter hours, negative as 256 - n).
	/// </summary>
	public class SetTimeZone : PacketWithAdditionalZeroByte
	{
		public SetTimeZone(byte year, byte month, byte day, byte hour, byte minute, byte second, byte zone)
		{
			operation = 0x82;
			data.Add(year);
			data.Add(month);
			data.Add(day);
			data.Add(hour);
			data.Add(minute);
			data.Add(second);
			data.Add(zone);
		}
	}
}
