/*
 * Writes a battery setup date and bulk type to the device.
 */
using ElneRix.Packets;
using System;
using System.Threading;

namespace ElneRix.Operations
{
    public class SetBatteryDataOperation : Operation
    {
        PacketWithAdditionalZeroByte packet;

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            sPort.WritePacket(packet);
            System.Threading.Thread.Sleep(200);
            var packetIn = new Packet();
            sPort.ReadPacket(ref packetIn);
            // Returns true whatever the read yields; the reply is read and not inspected.
            return true;

        }
        public SetBatteryDataOperation(DateTime date, byte BBulkType)
        {
            // The year goes out as its offset from 2000 in one byte.
            packet = new SetBatteryDataPacket((byte)(date.Year - 2000), (byte)date.Month, (byte)date.Day, BBulkType);
        }
    }
}
