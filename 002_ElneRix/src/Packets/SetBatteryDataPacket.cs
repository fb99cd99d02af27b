namespace ElneRix.Packets
{
    /// <summary>
    /// Four bytes follow the 0xF0 operation in this order: year, month, day, bbulk.
    /// </summary>
    public class SetBatteryDataPacket : PacketWithAdditionalZeroByte
    {
        public SetBatteryDataPacket(byte year, byte month, byte day, byte bbulk) :
            base()
        {
            operation = 0xF0;
            data.Add(year);
            data.Add(month);
            data.Add(day);
            data.Add(bbulk);
        }
    }
}
