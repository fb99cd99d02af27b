/*
 * Asks the device to select a record; its one data byte is the record number, passed one-based by
 * GetRecordersData.
 */
namespace ElneRix.Packets
{
    public class SetHHCurRecorder : PacketWithAdditionalZeroByte
    {
        public SetHHCurRecorder(byte currentPacket)
        {
            this.operation = (byte)PacketType.SetHHCurrentRecorder;
            AddByte(currentPacket);
        }
    }
}
