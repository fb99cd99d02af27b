/*
 * Decodes the recorder information reply. Each decoded property reads data afresh on every access,
 * and the layout depends on operation: for operation 4 each field sits two bytes earlier than for
 * any other operation, giving offsets 0 and 2. Setters of the decoded properties discard their
 * values, while IsReusable, FirmareDate, Comment1 and Comment2 are plain stored properties. Serial
 * digits are BCD, while date bytes and temperatures are binary, and temperatures are signed.
 */
using System;
using ElneRix.RecorderType;
using CustomerClasses;
using log4net;

namespace ElneRix.Packets
{
    /// <summary>
    /// Query Recorder Type
    /// </summary>
    public class RInfoPacket : PacketWithAdditionalZeroByte, IRInfoPacket
    {
        private RecorderType.RecorderType _recorderType;
        
        private static readonly ILog _logger = LogManager.GetLogger(typeof(RInfoPacket));

        /// <summary>
        /// Turns one BCD byte into its decimal digits, so 0x07 gives "07" and 0x42 gives "42".
        /// Nibbles above 9 are not rejected, so 0x1A gives 20 and 0xFF gives 165, which is three
        /// characters.
        /// </summary>
        private static string getSerByte(byte byteToConvert)
        {
            int tmp = byteToConvert / 16 * 10 + byteToConvert % 16;
            string tmps = tmp.ToString();
            if (tmps.Length == 1) tmps = "0" + tmps;
            return tmps;
        }   
        /// <summary>
        /// Reads the byte as a signed two's-complement value: 0x7F stays 127, and 0xFE becomes 254
        /// - 256 = -2.
        /// </summary>
        private int ConvertByte(byte byteToConvert)
        {
          
            if (byteToConvert > 0x7f)
            {
                return byteToConvert - 256;
            }
            return byteToConvert;
        }

        /// <summary>
        /// serial with zeroes
        /// </summary>
        /// <returns></returns>
        private string getSerialNumberWithZeroes()
        {
            // Concatenates five BCD serial bytes into ten digits, using data[3..7] for operation 4
            // and data[5..9] otherwise. For example, 0x00 0x12 0x34 0x56 0x78 gives "0012345678".
            int offset;
            if (operation == 4) offset = 0;
            else offset = 2;
            return getSerByte((byte)data[3 + offset]) + getSerByte((byte)data[4 + offset]) + getSerByte((byte)data[5 + offset]) + getSerByte((byte)data[6 + offset]) + getSerByte((byte)data[7 + offset]);
        }

        /// <summary>
        /// Get serial number with zero
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string GetSerialNumberWithZero(byte[] data)
        {
            // Applies the same decoding to the first five bytes of the caller's array. Parsing as
            // Int64 drops leading zeros, so "0012345678" becomes "12345678". An array with fewer
            // than five bytes throws.
            string tmp = getSerByte(data[0]) + getSerByte(data[1]) + getSerByte(data[2]) + getSerByte(data[3]) + getSerByte(data[4]);
            return Int64.Parse(tmp).ToString();
        }



        public string SerialNumber
        {
            get
            {
                try
                {
                    // Leading zeros are dropped the same way. If this throws, the error is logged
                    // and the padded string is returned from a second call to
                    // getSerialNumberWithZeroes, so an exception from reading data is raised again
                    // to the caller.
                    return Int64.Parse(getSerialNumberWithZeroes()).ToString();
                }
                catch (Exception ex)
               {
                    if (_logger.IsErrorEnabled)
                        _logger.Error("Error get Serial Number", ex);
                }
                 return getSerialNumberWithZeroes();
            }
            set
            {
            }
        }

        public int MaxTemperature
        {
            get
            {
                // The three temperatures follow the end date bytes, and each is signed through
                // ConvertByte.
                if (operation == 4)
                    return ConvertByte((byte)data[20]);
                else return ConvertByte((byte)data[22]);
            }
            set
            {
            }
        }

        public int AverageTemperature
        {
            get
            {
                if (operation == 4)
                    return ConvertByte((byte)data[21]);
                else return ConvertByte((byte)data[23]);
            }
            set
            {
            }
        }

        public int MinTemperature
        {
            get
            {
                if (operation == 4)
                    return ConvertByte((byte)data[22]);
                else return ConvertByte((byte)data[24]);
            }
            set
            {
            }
        }

        public DateTime DateStarted
        {
            get
            {
                int offset;
                if (operation == 4) offset = 0;
                else offset = 2;
                // The year byte is a plain binary offset added to 2000, not BCD like the serial
                // digits.
                int YEAR = ((byte)data[8 + offset]) + 2000;
                int MONTH = (byte)data[9 + offset];
                int DAY = (byte)data[10 + offset];
                int HOUR = (byte)data[11 + offset];
                int MINUTE = (byte)data[12 + offset];
                int SEC = (byte)data[13 + offset];

                try
                {
                    // The device time is built with Unspecified kind, which ToLocalTime treats as
                    // UTC before converting. An impossible value such as month 0 becomes a
                    // NoStartDateException.
                    DateTime dateToReturn = new DateTime(YEAR, MONTH, DAY, HOUR, MINUTE, SEC);
                    return dateToReturn.ToLocalTime();
                }
                catch (Exception)
                {
                    throw new NoStartDateException();
                }
            }
            set
            {
            }
        }


        public DateTime? DateEnded
        {
            get
            {
                int offset;
                if (operation == 4) offset = 0;
                else offset = 2;
                // Uses the same layout six bytes later. An impossible end time yields null instead
                // of an exception.
                int YEAR = ((byte)data[14 + offset]) + 2000;
                int MONTH = (byte)data[15 + offset];
                int DAY = (byte)data[16 + offset];
                int HOUR = (byte)data[17 + offset];
                int MINUTE = (byte)data[18 + offset];
                int SEC = (byte)data[19 + offset];
                try
                {
                    DateTime dateToReturn = new DateTime(YEAR, MONTH, DAY, HOUR, MINUTE, SEC);
                    return dateToReturn.ToLocalTime();
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set
            {
            }
        }

        /// <summary>
        /// For packets other than operation 4, bit 0 of data[33] separates SelectDigital (clear) from QC10V2
        /// (set).
        /// </summary>
        private RecorderType.RecorderType GetRecorderType()
        {
            int offset;
            bool res;
            // Operation 4 packets read no flag byte, so type code 6 always maps to SelectDigital
            // there. data[33] is an absolute index and is not shifted by the offset.
            if (operation == 4)
            {
                offset = 0;
                res = true;
            }
            else
            {
                offset = 2;
                if (((byte)data[33] & 1) == 0) res = true;
                else res = false;
            }
            // The type code is the first field: data[0] for operation 4, data[2] otherwise.
            switch ((byte)data[offset])
            {
                case 1:
                    return RecorderType.RecorderType.ELNERIX2;
                case 2:
                    return RecorderType.RecorderType.SmartCheck;
                case 3:
                    return RecorderType.RecorderType.DataLogger;
                case 5:
                    return RecorderType.RecorderType.QualityBlue;
                case 6:
                    if (res) return RecorderType.RecorderType.SelectDigital;
                    else return ElneRix.RecorderType.RecorderType.QC10V2;
                case 7:
                    return RecorderType.RecorderType.ChartLogger;
                case 0x45:
                    return RecorderType.RecorderType.Lightning;
                case 0x55:
                    return RecorderType.RecorderType.LRT;
                case 0x65:
                    return RecorderType.RecorderType.BLE;
                // Unknown type codes fall back to ELNERIX2.
                default:
                    return RecorderType.RecorderType.ELNERIX2;
            }
        }

        public RecorderType.RecorderType Type
        {
            get
            {
                return GetRecorderType();
            }
            set
            {
            }
        }

        public bool IsReusable
        {
            get;
            set;
        }

        public byte TripDays
        {
            get
            {
                // Trip days and minutes precede the type-specific fields, at data[1..2] or
                // data[3..4].
                if (operation == 4)
                    return (byte)data[1];
                else return (byte)data[3];
            }
            set
            {
            }
        }

        public byte TripMinutes
        {
            get
            {
                if (operation == 4)
                    return (byte)data[2];
                else return (byte)data[4];
            }
            set
            {
            }
        }

        public int RngHigh
        {
            get
            {
                // RngHigh sits one byte before RngLow; both are signed through ConvertByte.
                if (operation == 4)
                    return ConvertByte((byte)data[25]);
                else return ConvertByte((byte)data[27]);
            }
            set
            {
            }
        }


        public int RngLow
        {
            get
            {
                if (operation == 4)
                    return ConvertByte((byte)data[26]);
                else return ConvertByte((byte)data[28]);
            }
            set
            {
            }
        }


        public int Tign
        {
            get
            {
                // Tign follows the range pair and is signed in the same way.
                if (operation == 4)
                    return ConvertByte((byte)data[27]);
                else return ConvertByte((byte)data[29]);
            }
            set
            {
            }
        }

        public int SamplesCount
        {
            get
            {
                // This is a big-endian 16-bit count, so 0x01 then 0x2C gives 1*256 + 44 = 300.
                if (operation == 4)
                    return ((byte)data[23] * 256 + (byte)data[24]);
                else return ((byte)data[25] * 256 + (byte)data[26]);
            }
            set
            {
            }
        }

        public DateTime FirmareDate
        {
            get;
            set;
        }


        public string Comment1
        {
            get;
            set;
        }

        public string Comment2
        {
            get;
            set;
        }


    }
}
