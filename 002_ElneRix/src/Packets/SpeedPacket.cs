/*
 * A packet with operation code 0xF5 that appends the requested device speed to its data.
 */
namespace ElneRix.Packets
{
    public class SpeedPacket : PacketWithAdditionalZeroByte
    {
        public SpeedPacket(DeviceSpeed speed):
            base()
        {
            operation = 0xF5;
            data.Add(speed);
        }
    }
}
