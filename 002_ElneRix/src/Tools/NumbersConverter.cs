/*
 * Helpers that turn text, time zone offsets and signed numbers into bytes, and bytes back into
 * signed numbers.
 */
using System.Collections;
using System.Text;

namespace ElneRix.Tools
{
    public class NumbersConverter
    {
        public static ArrayList ConvertToASCII(string unicodeString)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] encodedBytes = ascii.GetBytes(unicodeString);            
            return new ArrayList(encodedBytes);
        }

        public static byte TimeZoneToByte(int hour, int minute, bool isMinus)
        {
            // Counts quarter hours: 5:30 gives 22, and the same offset marked negative gives
            // 256-22 = 234.
            if (!isMinus)
                return (byte)(hour * 4 + minute / 15);
            else return (byte)(256 - (hour * 4 + minute / 15));
        }

        public static byte ConvertByte(int number)
        {
            if(number<0)
                return (byte)(256+number);
            else return (byte)number;
        }

        public static int ConvertByte(byte number)
        {
            // Bytes above 200 read as negative, so 251 gives -5, but 200 stays 200.
            if (number > 200)
                return number-256;
            else return number;
        }

    }
}
