/*
 * Builds the 0xED calibration packet: sixteen coefficients, each stored as one signed fixed-point
 * byte, followed by a one-byte sum of those bytes.
 */
using System;

namespace ElneRix.Packets
{
	public class CalibratePacket : PacketWithAdditionalZeroByte
	{
		public CalibratePacket(float cft00,
			float cft01,
			float cft02,
			float cft03,
			float cft04,
			float cft05,
			float cft06,
			float cft07,
			float cft08,
			float cft09,
			float cft10,
			float cft11,
			float cft12,
			float cft13,
			float cft14,
			float cft15
		)
		{
			operation = 0xED;
			byte b0 = FloatToByte(cft00);
			data.Add(b0);
			byte b1 = FloatToByte(cft01);
			data.Add(b1);
			byte b2 = FloatToByte(cft02);
			data.Add(b2);
			byte b3 = FloatToByte(cft03);
			data.Add(b3);
			byte b4 = FloatToByte(cft04);
			data.Add(b4);
			byte b5 = FloatToByte(cft05);
			data.Add(b5);
			byte b6 = FloatToByte(cft06);
			data.Add(b6);
			byte b7 = FloatToByte(cft07);
			data.Add(b7);
			byte b8 = FloatToByte(cft08);
			data.Add(b8);
			byte b9 = FloatToByte(cft09);
			data.Add(b9);
			byte b10 = FloatToByte(cft10);
			data.Add(b10);
			byte b11 = FloatToByte(cft11);
			data.Add(b11);
			byte b12 = FloatToByte(cft12);
			data.Add(b12);
			byte b13 = FloatToByte(cft13);
			data.Add(b13);
			byte b14 = FloatToByte(cft14);
			data.Add(b14);
			byte b15 = FloatToByte(cft15);
			data.Add(b15);

			// The int sum is cut to its low byte, so bytes 0x80 and 0x90 alone would give 0x10.
			byte summ = (byte)(b0 + b1 + b2 + b3 + b4 + b5 + b6 + b7 + b8 + b9 + b10 + b11 + b12 + b13 + b14 + b15);
			data.Add(summ);
		}

		/// <summary>
		/// Clamps to -8..7 and scales by 16, which gives steps of 1/16. 1.5 becomes 24 (0x18) and
		/// -0.5 becomes 0xF8; 0.1 becomes 1 because the cast truncates toward zero.
		/// </summary>
		public static byte FloatToByte(float value)
		{
			if(value > 7.0)
			{
				value = 7.0F;
			} else if
			(value < -8.0)
			{
				value = -8.0F;
			} 
			value = value * 16.0F;
			// Negative values go through SByte, so they become two's complement bytes.
			return (Byte)(SByte)value;
		}
	}
}
