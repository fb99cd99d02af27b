/*
 * Extends the basic recorder info packet with six text fields. PO, DoorNumber and Inspector start
 * as empty strings, while Commodity, Vendor and Carrier start as null. With the constructor
 * private, instances come from FromIRInfoPacket. That method copies the shared header values from
 * any IRInfoPacket and leaves all six extra fields at their defaults for callers to set
 * afterwards.
 */
using CustomerClasses;

namespace ElneRix.Packets
{
    public class RInfoPacketExtended: SimpleRInfoPacket
    {
        private string _po = "";
        private string _doorNumber = "";
        private string _inspector = "";

        public string PO
        {
            get { return _po; }
            set { _po = value; }
        }

        public string DoorNumber
        {
            get { return _doorNumber; }
            set { _doorNumber = value; }
        }

        public string Inspector
        {
            get { return _inspector; }
            set { _inspector = value; }
        }

        public string Commodity { get; set; }
        public string Vendor { get; set; }
        public string Carrier { get; set; }

        private RInfoPacketExtended() {}

        public static RInfoPacketExtended FromIRInfoPacket(IRInfoPacket rp)
        {
            return new RInfoPacketExtended
            {
                 SerialNumber = rp.SerialNumber,
                 MaxTemperature = rp.MaxTemperature,
                 AverageTemperature = rp.AverageTemperature,
                 MinTemperature = rp.MinTemperature,
                 DateStarted = rp.DateStarted,
                 DateEnded = rp.DateEnded,
                 Type = rp.Type,
                 IsReusable = rp.IsReusable,
                 TripDays = rp.TripDays,
                 TripMinutes = rp.TripMinutes,
                 RngHigh = rp.RngHigh,
                 RngLow = rp.RngLow,
                 Tign = rp.Tign,
                 SamplesCount = rp.SamplesCount,
                 FirmareDate = rp.FirmareDate,
                 Comment1 = rp.Comment1,
                 Comment2 = rp.Comment2
            };
        }
    }
}
