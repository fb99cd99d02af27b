/*
 * Identifies a handheld unit by sending a code 0xa0 packet and reading the reply with no delay. A
 * first byte of 1 marks the unit as Express, otherwise it stays HandHeld. Bytes 1 and 2 give the
 * firmware year, bytes 3 and 4 the month and day, and byte 5 the recorder count. Results are
 * exposed only through read-only properties.
 */
using System;
using ElneRix.Packets;
using log4net;

namespace ElneRix.Operations.HH
{
    public class GetHandHeldTypeOperation : Operation
    {

        private DeviceType _deviceType = DeviceType.HandHeld;

        /// <summary>
        /// Stays DateTime.MinValue until a reply decodes.
        /// </summary>
        private DateTime _firmwareDate = new DateTime();

        private int _recordersCount;

        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetHandHeldTypeOperation));

        public DeviceType DeviceType
        {
            get
            {
                return _deviceType;
            }
        }

        public DateTime FirmwareDate
        {
            get
            {
                return _firmwareDate;
            }

        }

        public int RecordersCount
        {
            get
            {
                return _recordersCount;
            }

        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            SetStatus(Tools.Language.Language.READING_DATA);
            PacketWithAdditionalZeroByte gp = new PacketWithAdditionalZeroByte(0xa0);
            sPort.WritePacket(gp);
            Packet rp = new Packet();
            if (sPort.ReadPacket(ref rp))
            {
                try
                {
                    if (Convert.ToInt32(rp.data[0]) == 1)
                    {
                        // This is set before the date is parsed, so an invalid date returns false
                        // with the device type already changed.
                        _deviceType = ElneRix.DeviceType.Express;
                    }
                    // BitConverter uses the platform byte order. On little-endian hardware data[1]
                    // is the low byte, so 0x34, 0x12 gives 0x1234.
                    byte[] year = { (byte)rp.data[1], (byte)rp.data[2] };
                    _firmwareDate = new DateTime(BitConverter.ToUInt16(year, 0), (byte)rp.data[3], (byte)rp.data[4]);

                    _recordersCount = (byte)rp.data[5];
                    return true;
                }
                catch (Exception exe)
                {
                    if (_logger.IsErrorEnabled)
                        _logger.Error("Error DoAction", exe);
                    return false;
                }
            }
            
            return false;
        }
    }
}
