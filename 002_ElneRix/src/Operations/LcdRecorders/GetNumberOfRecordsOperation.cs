/*
 * Asks an LCD recorder how many records it holds with command 0x38 and reads the count from the
 * reply.
 */
using System;
using System.Linq;

namespace ElneRix.Operations.LcdRecorders
{
    public class GetNumberOfRecordsOperation : Operation
    {
        private int _recordsCount;

        public int RecordsCount
        {
            get { return _recordsCount; }
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            var packet = new Packets.PacketWithAdditionalZeroByte(0x38);

            sPort.WritePacket(packet);

            var answer = new Packets.Packet();
            if (sPort.ReadPacket(ref answer))
            {
                var data = answer.GetData();
                // The first two data bytes are read as a signed 16-bit value in machine byte
                // order. On little-endian hardware 0x10, 0x00 gives 16, and counts above 32767
                // come out negative.
                _recordsCount = BitConverter.ToInt16(data.Take(2).ToArray(), 0);                              
                return true;
            }
            return false;
        }
    }
}
