/*
 * Decodes battery info replies by fixed byte offsets in the data list. The handheld subclass reads
 * bytes 12 to 15 again under another scheme.
 */
using System;

namespace ElneRix.Packets
{
    public class RBatteryInfo : Packet
    {

        /// <summary>
        /// Byte 2 is the year past 2000, and bytes 3 and 4 are month and day; a month or day out of
        /// range makes the DateTime constructor throw.
        /// </summary>
        public DateTime SetupDate
        {
            get
            {
                int year = (byte)data[2]+2000;
                int month = (byte)data[3];
                int day = (byte)data[4];
                return new DateTime(year, month, day);
            }
        }

        public byte day
        {
            get
            {
                return (byte)data[4];
            }
        }

        public byte month
        {
            get
            {
                return (byte)data[3];
            }
        }

        public byte year
        {
            get
            {
                return (byte)data[2];
            }
        }

        public byte BBulk
        {
            get
            {
                return (byte)data[5];
            }
        }

        /// <summary>
        /// Two-byte counts are big-endian: bytes 1 and 44 give 1*256+44 = 300.
        /// </summary>
        public int KernelDays
        {
            get
            {
                return (byte)data[6] * 256 + (byte)data[7];
            }
        }

        public int BeepDays
        {
            get
            {
                return (byte)data[8] * 256 + (byte)data[9];
            }
        }

        public int LedDays
        {
            get
            {
                return (byte)data[10] * 256 + (byte)data[11];
            }
        }
        public int Trans
        {
            get
            {
                return (byte)data[14] * 256 + (byte)data[15];
            }
        }

        /// <summary>
        /// NTrip and NTrip10 are single bytes, unlike the two-byte counts around them.
        /// </summary>
        public int NTrip
        {
            get
            {
                return (byte)data[12];
            }
        }

        public int NTrip10
        {
            get
            {
                return (byte)data[13];
            }
        }

        public byte LSession
        {
            get
            {
                return (byte)data[16];
            }
        }
        public byte HSession
        {
            get
            {
                return (byte)data[17];
            }
        }
    }

    /// <summary>
    /// Handheld replies reuse bytes 12 to 15 for WaitHours and Sessions.
    /// </summary>
    public class RHHBatteryInfoPacket : RBatteryInfo
    {
        /// <summary>
        /// Combines the two bytes with a multiplier of 16, not 256: bytes 2 and 5 give 2*16+5 = 37.
        /// </summary>
        public int WaitHours
        {
            get
            {
                return (byte)data[12] * 16 + (byte)data[13];
            }
        }

        public int Sessions
        {
            get
            {
                return (byte)data[14] * 16 + (byte)data[15];
            }
        }
    }
}
