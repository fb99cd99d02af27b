/*
 * Builds the operation 10 configuration packet. The constructor appends 22 bytes to data in a
 * fixed order: type, tripD, trimM, five serial bytes, six date and time bytes, three range pairs,
 * hard and tign.
 */
namespace ElneRix.Packets
{
	/// <summary>
	/// Summary description for ConfigPacket.
	/// </summary>
	public class ConfigPacket : PacketWithAdditionalZeroByte
	{
		public ConfigPacket(byte type,
			byte tripD,
			byte trimM,
			byte ser1,
            byte ser2,
            byte ser3,
            byte ser4,
            byte ser5,
			byte year,
			byte month,
			byte day,
			byte hour,
			byte minute,
            byte sec,
			byte rngL1,
			byte rngH1,
            byte rngL2,
			byte rngH2,
            byte rngL3,
			byte rngH3,
            byte hard,
			byte tign)
		{
			operation = 10;
			data.Add(type);
			data.Add(tripD);
			data.Add(trimM);
			data.Add(ser1);
            data.Add(ser2);
            data.Add(ser3);
            data.Add(ser4);
            data.Add(ser5);
            data.Add(year);
            data.Add(month);
            data.Add(day);
            data.Add(hour);
            data.Add(minute);
            data.Add(sec);
            // Each range pair goes out high byte first, which is the reverse of the parameter
            // order.
            data.Add(rngH1);
            data.Add(rngL1);
            data.Add(rngH2);
            data.Add(rngL2);
            data.Add(rngH3);
            data.Add(rngL3);
            data.Add(hard);
            data.Add(tign);
		}
	}
}
