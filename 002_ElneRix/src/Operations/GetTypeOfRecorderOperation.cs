using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class GetTypeOfRecorderOperation : Operation
    {
        public byte recorderType;

        public byte processorType;

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            // Command 0x64 returns recorder and processor type in data bytes 2 and 3; a short
            // reply throws here since the read result is not checked.
            var packetOut = new Packet(0x64);
            var packetIn = new Packet();
            sPort.WritePacket(packetOut);
            System.Threading.Thread.Sleep(200);

            sPort.ReadPacket(ref packetIn);
            this.recorderType = (byte)packetIn.data[2];
            this.processorType = (byte)packetIn.data[3];

            return true;
        }
    }
}
