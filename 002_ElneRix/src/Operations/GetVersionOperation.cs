/*
 * Reads the version block with a ReadBytes request at 0xe0 and exposes bytes 2 to 6 of the reply
 * as properties.
 */
using System.Threading;
using ElneRix.Packets;
using ElneRix.Tools.Language;

namespace ElneRix.Operations
{
    public class GetVersionOperation: Operation
    {
        /// <summary>
        /// Null until DoAction runs, so reading any property earlier throws NullReferenceException.
        /// </summary>
        private Packet _packet;

        /// <summary>
        /// Controller version
        /// </summary>
        public byte Contr { get { return (byte)_packet.data[2]; } }
 
        /// <summary>
        /// Quartz version
        /// </summary>
        public byte Quartz { get { return (byte)_packet.data[3]; } }

        /// <summary>
        /// Month, Day and Year are returned as raw reply bytes without conversion.
        /// </summary>
        public byte Month { get { return (byte)_packet.data[4]; } }
        public byte Day { get { return (byte)_packet.data[5]; } }
        public byte Year { get { return (byte)_packet.data[6]; } }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            _packet = new Packet();
            ReadBytes bytes = new ReadBytes(0, 0xe0);
            sPort.WritePacket(bytes);
            Thread.Sleep(50);
            return sPort.ReadPacket(ref _packet);
        }
    }
}
