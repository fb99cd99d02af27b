using System.Collections;
using ElneRix.Packets;
using ElneRix.Tools;

namespace ElneRix.Operations
{
	public class SetPrinterInfoOperation : PrinterOperation
	{
		/// <summary>
		/// Payload: company name, 0, location, 0, each in ASCII.
		/// </summary>
		public SetPrinterInfoOperation(string companyName, string location)
		{
			ArrayList payload = NumbersConverter.ConvertToASCII(companyName);
			payload.Add((byte)0);
			payload.AddRange(NumbersConverter.ConvertToASCII(location));
			payload.Add((byte)0);
			packet = new SetPrinterInfoPacket(payload);
		}
	}
}
