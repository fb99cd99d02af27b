/*
 * Packs text and small signed values into bytes: ASCII text becomes a byte list, and time-zone
 * offsets and signed ints map to bytes, with negatives wrapped by adding 256.
 */
using System;
using System.Text;
using System.Collections;

namespace NewCustomerApplication.Tools
{
	/// <summary>
	/// Summary description for NumbersConverter.
	/// </summary>
	public class NumbersConverter
	{
		static public ArrayList ConvertToASCII(string unicodeString)
		{
			ASCIIEncoding ascii = new ASCIIEncoding();

			byte[] asciiBytes = ascii.GetBytes(unicodeString);

			return new ArrayList(asciiBytes);
		}

		public static byte TimeZoneToByte(int hour, int minute)
		{
			bool bNeg = false;

			if(hour < 0 || minute < 0)
				bNeg = true;
				

			hour = Math.Abs(hour);
			minute = Math.Abs(minute);

			// Counts quarter hours; for example, -5 h -30 min gives 5*4+30/15 = 22, stored as
			// 256-22 = 234.
			if(!bNeg)
			 		return (byte)(hour * 4 + minute / 15); 
			else
					return (byte)(256 - (hour * 4 + minute / 15));
			
			
		}
		

		static public byte ConvertByte(int number)
		{
			if(number < 0)
					return (byte)(256 + number);
			else
					return (byte)number;	
		}

		static public int ConvertByte(byte number)
		{
		// Only values over 200 read back as negative: 234 gives -22.
		if(number > 200)
					return (int)number - 256;
			else
					return number;	
		}



	}
}
