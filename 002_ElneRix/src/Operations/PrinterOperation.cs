using ElneRix.Packets;

namespace ElneRix.Operations
{
	/// <summary>
	/// Sends the packet a subclass builds and succeeds when any valid reply arrives.
	/// </summary>
	public class PrinterOperation : Operation
	{
		protected Packet packet;

		public override bool DoAction(QCSerial sPort, Executor executor)
		{
			sPort.WritePacket(packet);
			Packet response = new Packet();
			return sPort.ReadPacket(ref response);
		}
	}
}
