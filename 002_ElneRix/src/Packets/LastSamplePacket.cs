namespace ElneRix.Packets
{
    /// <remarks>
    /// No data specified
    /// </remarks>
    public class LastSamplePacket : PacketWithAdditionalZeroByte
    {
        /// <summary>
        /// Opcode 18, sent with no payload.
        /// </summary>
        public LastSamplePacket()
        {
            operation = 18;
        }
    }
}
