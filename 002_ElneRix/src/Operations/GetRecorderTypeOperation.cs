using System;

namespace ElneRix.Operations
{
    public class GetRecorderTypeOperation : Operation
    {
        public const byte OperationId = 0x03;

        public ElneRix.RecorderType.RecorderType type = ElneRix.RecorderType.RecorderType.QualityBlue;

        public Packets.RInfoPacket rInfoPacket;

        /// <summary>
        /// Sends the command byte, waits 100 ms for the reply, then reads it as an RInfoPacket; a
        /// failed read gives false.
        /// </summary>
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            sPort.WriteCommand(OperationId);
            SetStatus(Tools.Language.Language.READING_DATA);
            System.Threading.Thread.Sleep(100);
            Packets.Packet packet = new Packets.RInfoPacket();
            if (!sPort.ReadPacket(ref packet))
                return false;
            Packets.RInfoPacket rip = packet as Packets.RInfoPacket;
            // The type is decoded from the packet bytes each time Type is read, so rip must hold a
            // full reply.
            type = rip.Type;
            rInfoPacket = rip;
            SetStatus("Recorder type: ElneRix");
            return true;
        }

    }
}
