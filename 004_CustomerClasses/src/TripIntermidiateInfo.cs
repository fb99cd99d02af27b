/*
 * Carries a recorder trip between reading and storage. Callers fill some fields directly, such as
 * alarm settings, shipment strings, raw bytes and the temperature list. Other properties forward
 * to an IRInfoPacket for dates, range limits, sample count, temperatures and comments, and
 * DlCommentStr1 and DlCommentStr2 write back into that packet. The packet must therefore exist
 * before any of these properties is used, which both constructors ensure. Static helpers map
 * recorder types to short codes and back. SimpleRInfoPacket is a settable copy of a packet, made
 * by FromIRInfoPacket, which also records whether the start date could be read.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

using CustomerClasses;
using ElneRix.RecorderType;

namespace CustomerClasses
{
    public class TripIntermidiateInfo
    {
        /// <summary>
        /// Left out when an XmlSerializer writes this object; after reading, the packet is whatever
        /// the default constructor made.
        /// </summary>
        [XmlIgnore()]public IRInfoPacket packet;

        public int SamplesAfterStopCount;
        public ArrayList temperatures;
        
        public byte hardByte;
        public byte lowTemp1;
        public byte highTemp1;
        public byte lowTemp2;
        public byte highTemp2;
        public byte lowTemp3;
        public byte highTemp3;
        
        public int typeofrecorder;
        public int typeofprocessor;

        private string _dlCommentStr1;
        private string _dlCommentStr2;

        public bool alarm;


        public DateTime alarmDateTime;

        public bool isAlarmParametersAvailable;

        public byte alarmParameters_lval;
        public byte alarmParameters_mval;
        public byte alarmParameters_hval;
        public byte alarmParameters_lrelax;
        public byte alarmParameters_hrelax;
        public int alarmParameters_conf;

        public string ShipingLocID;
        public string POname;
        public string Commodity;
        public string Customer;
        public string destDC;

        
        public string Vendor;
        public string Carrier;

        public byte[] RawData;

        /// <summary>
        /// Starts with an empty SimpleRInfoPacket, so the forwarding properties and the comment
        /// setters have a packet to work on, for example when an XmlSerializer builds the object.
        /// </summary>
        public TripIntermidiateInfo()
        {
            packet = new SimpleRInfoPacket();
        }

        public TripIntermidiateInfo(IRInfoPacket infoPacket)
        {
           
            packet = infoPacket;
            // Stores the enum's number after a cast to byte, so only its low eight bits are kept.
            typeofrecorder = (byte)infoPacket.Type;
        }

        /// <summary>
        /// Builds a short code for a recorder, and isReusable is checked before isWedge. A reusable
        /// LCDIT gives "ECh", a reusable Boomerang2 gives "BG2", and any other reusable type gives
        /// "BG". A non-reusable wedge gives "WG" whatever recType is. Otherwise each listed type
        /// has its own code, and any unlisted one, None included, falls back to "QB".
        /// </summary>
        public static string GetRecorderTypeName(ElneRix.RecorderType.RecorderType recType,bool isReusable,bool isWedge)
        {
            if (isReusable) //if it is reusble recorder then it can be bg1, bg2 or echograph 
            {
                switch (recType)
                {
                    case ElneRix.RecorderType.RecorderType.LCDIT: 
                        return "ECh";
                    case ElneRix.RecorderType.RecorderType.Boomerang2:
                        return "BG2";
                    default:
                        return "BG";
                }
            }
            else if (isWedge)
            {
                return "WG";
            }
            else
            {
                switch (recType)
                {
                    case ElneRix.RecorderType.RecorderType.ELNERIX2:
                        return "QC";
                    case ElneRix.RecorderType.RecorderType.SmartCheck:
                        return "SC";
                    case ElneRix.RecorderType.RecorderType.DataLogger:
                        return "DL";
                    case ElneRix.RecorderType.RecorderType.QualityBlue:
                        return "QB";
                    case ElneRix.RecorderType.RecorderType.SelectDigital:
                        return "SD";
                    case ElneRix.RecorderType.RecorderType.RFSelect:
                        return "RFS";
                    case ElneRix.RecorderType.RecorderType.ChartLogger:
                        return "ChL";
                    case ElneRix.RecorderType.RecorderType.Terminal_Trip:
                        return "TmTr";
                    case ElneRix.RecorderType.RecorderType.Boomerang2:
                        return "BG2";
                    case ElneRix.RecorderType.RecorderType.LCDIT:
                        return "ECh";
                    case ElneRix.RecorderType.RecorderType.Lightning:
                        return "LN";
                    case ElneRix.RecorderType.RecorderType.LRT:
                        return "LRT";
                    case ElneRix.RecorderType.RecorderType.BLE:
                        return "BLE";
                    default:
                        return "QB";
                }
            }
        }

        /// <summary>
        /// Turns a code from GetRecorderTypeName back into a type, comparing case-sensitively and
        /// never reading isReusable or isWedge. "BG", "WG", an unknown string or null all give
        /// QualityBlue.
        /// </summary>
        public static ElneRix.RecorderType.RecorderType GetRecorderType(string recType,bool isReusable,bool isWedge)
        {
            switch (recType)
            {
                case "QC":
                    return ElneRix.RecorderType.RecorderType.ELNERIX2;
                case "SC":
                    return ElneRix.RecorderType.RecorderType.SmartCheck;
                case "DL":
                    return ElneRix.RecorderType.RecorderType.DataLogger;
                case "QB":
                    return ElneRix.RecorderType.RecorderType.QualityBlue;
                case "SD":
                    return ElneRix.RecorderType.RecorderType.SelectDigital;
                case "RFS":
                    return ElneRix.RecorderType.RecorderType.RFSelect;
                case "ChL":
                    return ElneRix.RecorderType.RecorderType.ChartLogger;
                case "TmTr":
                    return ElneRix.RecorderType.RecorderType.Terminal_Trip;
                case "BG2":
                    return ElneRix.RecorderType.RecorderType.Boomerang2;
                case "ECh":
                    return ElneRix.RecorderType.RecorderType.LCDIT;
                case "LN":
                    return ElneRix.RecorderType.RecorderType.Lightning;
                case "LRT":
                    return ElneRix.RecorderType.RecorderType.LRT;
                case "BLE":
                    return ElneRix.RecorderType.RecorderType.BLE;
                default:
                    return ElneRix.RecorderType.RecorderType.QualityBlue;
            }

        }
        /// <summary>
        /// Counts ELNERIX2 as well as None as an undefined recorder type.
        /// </summary>
        public static bool IsUndefTypeOfRecorder(ElneRix.RecorderType.RecorderType recType)
        {
            if (recType == ElneRix.RecorderType.RecorderType.ELNERIX2 || recType == ElneRix.RecorderType.RecorderType.None)
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }


        /// <summary>
        /// This property and the read-only ones below only forward to packet; nothing is cached
        /// here, so they always show the packet's current values.
        /// </summary>
        public byte TripD
        {
            get
            {
                return packet.TripDays;
            }
        }

        public byte TripM
        {
            get
            {
                return packet.TripMinutes;
            }
        }

        public Int32 RngH
        {
            get
            {
                return packet.RngHigh;
            }
        }

        public Int32 RngL
        {
            get
            {
                return packet.RngLow;
            }
        }

        public Int32 Tign
        {
            get
            {
                return packet.Tign;
            }
        }

        public Int32 SamplesCount
        {
            get
            {
                return packet.SamplesCount;
            }
        }

        public string SerialNumber
        {
            get
            {
                return packet.SerialNumber;
            }
        }
        
        public ElneRix.RecorderType.RecorderType RecorderType
        {
            get
            {
                return packet.Type;
            }
        }
        /// <summary>
        /// True only when reading packet.DateStarted does not throw and gives a date after
        /// DateTime.MinValue; an exception from the packet becomes false.
        /// </summary>
        public bool IsDateStartAvailable
        {
            get
            {
                try
                {
                    return packet.DateStarted > DateTime.MinValue;    
                }
                catch (Exception)
                {
                    return false;
                }
                
            }
        }

        /// <summary>
        /// Not guarded: an exception from the packet's getter reaches the caller, so check
        /// IsDateStartAvailable or isDateStartedAvailable first.
        /// </summary>
        public DateTime DateStarted
        {
            get
            {
                return packet.DateStarted;
            }
        }
        
        /// <summary>
        /// Unlike IsDateStartAvailable, this returns true whenever the read succeeds, even when the
        /// date is DateTime.MinValue.
        /// </summary>
        public Boolean isDateStartedAvailable()
        {
            try
            {
                DateTime dt = packet.DateStarted;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public Int32 MaxTemperature
        {
            get
            {
                return packet.MaxTemperature;
            }
        }

        public Int32 AverageTemperature
        {
            get
            {
                return packet.AverageTemperature;
            }
        }

        public Int32 MinTemperature
        {
            get
            {
                return packet.MinTemperature;
            }
        }
//new field from specification 2.1
        public DateTime? DateEnded
        {
            get
            {
                return packet.DateEnded;
            }
        }

        /// <summary>
        /// Reads and writes packet.Comment1 directly, so the comment is stored in the packet and
        /// not in this object.
        /// </summary>
        public string DlCommentStr1
        {
            get
            {
                return packet.Comment1;
            }
            set
            {
                packet.Comment1 = value;
            }


        }

        /// <summary>
        /// Same pass-through as DlCommentStr1, for packet.Comment2.
        /// </summary>
        public string DlCommentStr2
        {
            get
            {
                return packet.Comment2;
            }
            set
            {
                packet.Comment2 = value;
            }


        }
    }

    //for reading cdo files
    public class NoStartDateException:System.Exception
    {
        
    }
    /// <summary>
    /// Settable implementation of IRInfoPacket and ILcmRecordersData with no logic of its own.
    /// Reading DateStarted never throws here, and IsStartDateAvailable tells whether that property
    /// holds a date that was really read.
    /// </summary>
    public class SimpleRInfoPacket : IRInfoPacket,ILcmRecordersData
    {
        public string SerialNumber {get;set;}
        public Int32 MaxTemperature { get; set;} 
        public Int32 AverageTemperature { get; set;} 
        public Int32 MinTemperature { get; set;} 
        
        public DateTime DateStarted  { get; set;} 
        public Boolean IsStartDateAvailable { get; set; }


        public DateTime? DateEnded { get; set; } 

        
        public ElneRix.RecorderType.RecorderType Type { get; set; }
        public bool IsReusable { get; set; }
        public byte TripDays { get; set; }
        public byte TripMinutes { get; set; }
        public Int32 RngHigh { get; set; }
        public Int32 RngLow { get; set; }
        public Int32 Tign { get; set; }
        public Int32 SamplesCount { get; set; }
        public DateTime FirmareDate { get; set; }
        public string Comment1 { get; set; }
        public string Comment2 { get; set; }
        public string Serial4EndNumber { get; set; }


        //additional fields from Boomerang specification
        public Int16 DataStartAddress { get;set;}
        public Int16 ErrorCode {get;set;}
        public const Int16 ErrorCodeIndexRecordOutOfRange = -2;

        /// <summary>
        /// Copies each value read from rp into a new SimpleRInfoPacket. DataStartAddress, ErrorCode
        /// and Serial4EndNumber are not set here and keep their defaults.
        /// </summary>
        public static SimpleRInfoPacket FromIRInfoPacket(IRInfoPacket rp,bool skipNullStartDate) 
        {
            
            SimpleRInfoPacket srp = new SimpleRInfoPacket();
            srp.SerialNumber = rp.SerialNumber;
            
            srp.MaxTemperature = rp.MaxTemperature;
            srp.AverageTemperature = rp.AverageTemperature; 
            srp.MinTemperature = rp.MinTemperature;
            // rp.DateStarted can throw. In that case DateStarted stays default(DateTime) and
            // IsStartDateAvailable is false, and unless skipNullStartDate is true a
            // NoStartDateException is thrown and no packet is returned.
            try 
            {
                srp.DateStarted = rp.DateStarted;
                // Set only after the date was assigned, so the flag is true only when the read
                // succeeded.
                srp.IsStartDateAvailable = true;
            }
            catch (Exception)
            {
               
                srp.IsStartDateAvailable=false;
                if (!skipNullStartDate)
                {
                    throw new NoStartDateException();
                }
            }
            srp.DateEnded = rp.DateEnded;
            
            srp.Type = rp.Type;
            srp.IsReusable = rp.IsReusable;
            srp.TripDays = rp.TripDays;
            srp.TripMinutes = rp.TripMinutes;
            srp.RngHigh = rp.RngHigh;
            srp.RngLow = rp.RngLow;
            srp.Tign = rp.Tign;
            srp.SamplesCount = rp.SamplesCount;
            srp.FirmareDate = rp.FirmareDate;
            srp.Comment1 = rp.Comment1;
            srp.Comment2 = rp.Comment2;
            return srp;
            
        }

    }
}
