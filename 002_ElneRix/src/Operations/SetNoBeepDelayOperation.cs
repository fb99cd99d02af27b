/*
 * Sends a one-byte no-beep delay. When the reply does not carry the SetNoBeepDelay operation, it
 * sends the delay once more.
 */
using System;
using ElneRix.CustomComponents;
using ElneRix.Packets;
using log4net;

namespace ElneRix.Operations
{
    public class SetNoBeepDelayOperation : Operation
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(SetNoBeepDelayOperation));

        byte delay;

        public SetNoBeepDelayOperation(byte delay)
        {
            this.delay = delay;
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            PacketWithAdditionalZeroByte query = new PacketWithAdditionalZeroByte();
            query.operation = (byte)PacketType.SetNoBeepDelay;

            query.data.Add(delay);

            Packet response = new Packet();
            try
            {
                sPort.WritePacket(query);
                // Waits 50 ms so the device can answer before the read.
                System.Threading.Thread.Sleep(50);
                sPort.ReadPacket(ref response);
                if (response.operation != (byte)PacketType.SetNoBeepDelay)
                {
                    // The second reply is not checked; DoAction returns true either way.
                    sPort.WritePacket(query);
                    System.Threading.Thread.Sleep(50);
                    sPort.ReadPacket(ref response);
                }
            }
            catch(Exception ep)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error DoAction", ep);
                // Only an exception from the port gives false.
                return false;
            }

            return true;
        }
    }
}
