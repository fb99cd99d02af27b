/*
 * The recorder count is the first data byte, so it ranges from 0 to 255.
 */
namespace ElneRix.Packets
{
    public class RHHRecorderCountPacket: Packet
    {
        public int count { get { return (byte)this.data[0]; } }
    }
}
