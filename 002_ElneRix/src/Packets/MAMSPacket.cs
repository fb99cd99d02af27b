/*
 * MAMS builds a 40-bit number from data[2] to data[6], with data[6] most significant. For example,
 * data[2]=0x01, data[3]=0x02 and the rest zero gives 0x0201 = 513.
 */
using System;

namespace ElneRix.Packets
{
	/// <summary>
	/// Summary description for MAMSPacket.
	/// </summary>
	public class MAMSPacket:Packet
	{
		public MAMSPacket()
		{
		}
		
		public long MAMS
		{
			get
			{
				long returnValue=Convert.ToInt64(data[6]);
				returnValue<<=8;
				returnValue+=Convert.ToInt64(data[5]);
				returnValue<<=8;
				returnValue+=Convert.ToInt64(data[4]);
				returnValue<<=8;
				returnValue+=Convert.ToInt64(data[3]);
				returnValue<<=8;
				returnValue+=Convert.ToInt64(data[2]);
				return returnValue;
			}
		}
	}
}
