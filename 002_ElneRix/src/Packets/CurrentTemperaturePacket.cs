/*
 * currentTemperature treats data[0] as the high byte and data[1] as the low byte of a signed
 * 16-bit value, then divides by 16.
 */
using System;

namespace ElneRix.Packets
{
	/// <summary>
	/// Query current temperature
	/// </summary>
	public class CurrentTemperaturePacket : PacketWithAdditionalZeroByte
	{
		public float currentTemperature
		{
			get
			{
				int count = data.Count;
                byte[] reverseArray = { 0, 0, 0, 0 };
                reverseArray[0] = (byte)data[1];
                reverseArray[1] = (byte)data[0];
                byte reserved = (byte)data[2];
                // On little-endian hardware, 0x01, 0x90 gives 400, so 25.0; 0xFF, 0xF0 gives -16,
                // so -1.0.
                int tmpI = (int)BitConverter.ToInt16(reverseArray, 0);
                float tmpF = (float)tmpI;
                return tmpF / 16;

			}
		}
	}
}
