namespace ElneRix.Packets
{
    public class SetBatteryDateType
    { };

    /// <summary>
    /// в зависимости от модели рекордера влияет на последующие значения в пакете 0xa4
    /// </summary>
    public class SetBatteryDateBBulk : SetBatteryDateType
    {
        public byte BBulkType;
    };

    public class SetBatteryDateRecorderType : SetBatteryDateType
    {
        public byte RecorderType;
    };

    /// <summary>
    /// Пакет для установки даты, с которой рекордер ведет отсчет емкости батареи.
    /// </summary>
    public class SetBatteryDataPacket : PacketWithAdditionalZeroByte
    {
        /// <summary>
        /// Operation 0xa4 sets the battery date.
        /// </summary>
        public SetBatteryDataPacket()
            : base()
        {
            operation = 0xa4;
        }

        public SetBatteryDataPacket(byte year, byte month, byte day) 
            : this()
        {
            AddByte(year);
            AddByte(month);
            AddByte(day);
        }

        /// <summary>
        /// The type byte follows year, month and day, so the payload is year-2000, month, day,
        /// type.
        /// </summary>
        public SetBatteryDataPacket(byte year, byte month, byte day,byte BBulkType) 
            : this(year, month, day)
        {            
            AddByte(BBulkType);
        }
    }
}
