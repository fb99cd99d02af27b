/*
 * Builds and sends the device configuration packet. SetData packs the serial number into five BCD
 * bytes and stores a ConfigPacket, which DoAction later writes, so SetData must succeed before
 * DoAction. DefaultSetDataOperation fills the clock fields from the current UTC time and narrows
 * the signed range values to bytes before calling SetData.
 */
using log4net;
using ElneRix.IProgressable;
using ElneRix.Packets;
using ElneRix.Tools;
using System;

namespace ElneRix.Operations
{
    public class SetDataOperation : Operation
    {
        static readonly ILog _logger = LogManager.GetLogger(typeof(SetDataOperation));
    

        /// <summary>
        /// Stays null until SetData succeeds, and each later SetData replaces it.
        /// </summary>
        PacketWithAdditionalZeroByte packet;

        /// <summary>
        /// Packs a two-digit decimal value as BCD with the tens in the high nibble: 42 becomes
        /// 4*16+2 = 0x42.
        /// </summary>
        static byte PackByte(byte byteToPack)
        {
            return (byte)(byteToPack / 10 * 16 + byteToPack % 10);
        }

        /// <summary>
        /// Expects a padded string; input shorter than eight characters makes Substring throw, and
        /// every character from the ninth on goes into the last group.
        /// </summary>
        void PackSerial(string serialnumber, ref byte byte1, ref byte byte2, ref byte byte3, ref byte byte4, ref byte byte5)
        {
            var str1 = serialnumber.Substring(0, 2);
            var str2 = serialnumber.Substring(2, 2);
            var str3 = serialnumber.Substring(4, 2);
            var str4 = serialnumber.Substring(6, 2);
            var str5 = serialnumber.Substring(8);
            byte1 = PackByte(byte.Parse(str1));
            byte2 = PackByte(byte.Parse(str2));
            byte3 = PackByte(byte.Parse(str3));
            byte4 = PackByte(byte.Parse(str4));
            byte5 = PackByte(byte.Parse(str5));
        }

        /// <summary>
        /// Pads with leading zeros to ten digits, then packs five pairs. For example, "12345"
        /// becomes "0000012345" and then 0x00, 0x00, 0x01, 0x23, 0x45. Non-digit characters make
        /// byte.Parse throw.
        /// </summary>
        public static void PackSerial(string serialnumber,out byte[] res)
        {
            var dif = serialnumber.Length;
            for (int i = 0; i < 10 - dif; i++)
                serialnumber = "0" + serialnumber;
            var str1 = serialnumber.Substring(0, 2);
            var str2 = serialnumber.Substring(2, 2);
            var str3 = serialnumber.Substring(4, 2);
            var str4 = serialnumber.Substring(6, 2);
            var str5 = serialnumber.Substring(8);
            res = new byte[5];            
            res[0] = PackByte(byte.Parse(str1));
            res[1] = PackByte(byte.Parse(str2));
            res[2] = PackByte(byte.Parse(str3));
            res[3] = PackByte(byte.Parse(str4));
            res[4] = PackByte(byte.Parse(str5));            
        }

        public virtual bool SetData(byte type, byte tripD,byte trimM, string serialnumber, byte year, byte month, byte day, byte hour, byte minute, byte sec, byte rngL1, byte rngH1, byte rngL2, byte rngH2, byte rngL3, byte rngH3, byte hard, byte tign)
        {
            // A blank or whitespace-only serial gives false without building a packet; a null
            // serial throws.
            if (serialnumber.Trim() == "")
                return false;
            var dif = serialnumber.Length;
            for (int i = 0; i < 10 - dif; i++)
                serialnumber = "0" + serialnumber;

            byte serialBite1 = 0;
            byte serialBite2 = 0;
            byte serialBite3 = 0;
            byte serialBite4 = 0;
            byte serialBite5 = 0;
            PackSerial(serialnumber, ref serialBite1, ref serialBite2, ref serialBite3, ref serialBite4, ref serialBite5);

            packet = new ConfigPacket(type, tripD,trimM, serialBite1, serialBite2, serialBite3, serialBite4, serialBite5, year, month, day, hour, minute, sec, rngL1, rngH1, rngL2, rngH2, rngL3, rngH3, hard, tign);
            return true;
        }

        /// <summary>
        /// Fails when SetData did not succeed first, leaving no packet to send. A failed read is
        /// only logged; the result reflects the write alone.
        /// </summary>
        public override bool DoAction(QCSerial sPort, Executor executor)
        {           
            if (packet == null)
                return false;
            var chSumPacket = packet.GetBytes();


            // The result is WritePacket's return value; the reply is read but not inspected.
            var res = sPort.WritePacket(packet);
            var packetIn = new Packet();

            try
            {
                sPort.ReadPacket(ref packetIn);
            }
            catch (Exception ex)
            {
                if (_logger.IsErrorEnabled)
                    _logger.Error("Error DoAction",ex);
            }
            return res;
        }
    }

    /// <summary>
    /// Adds a SetData overload that takes int ranges and supplies the date and time itself.
    /// </summary>
    public class DefaultSetDataOperation : SetDataOperation
    {
        public bool SetData(byte type, byte tripD, byte tripM, string serialnumber, 
                                       int rngL1, int rngH1, 
                                       int rngL2, int rngH2, 
                                       int rngL3, int rngH3, 
                                       byte hard, byte cooldown)
        {          

            // Local time is converted to UTC, so the date and time fields are sent in UTC.
            DateTime date = TimeZone.CurrentTimeZone.ToUniversalTime(DateTime.Now);           

            // Negative ranges go out as two's complement bytes, so -5 is sent as 251. False for a
            // blank serial, as the full SetData.
            return base.SetData (type, tripD, tripM, serialnumber, 
                                    (byte)(date.Year - 2000), (byte)date.Month, (byte)date.Day,
                                    (byte)date.Hour, (byte)date.Minute, (byte)date.Second,
                                    NumbersConverter.ConvertByte(rngL1), NumbersConverter.ConvertByte(rngH1),
                                    NumbersConverter.ConvertByte(rngL2), NumbersConverter.ConvertByte(rngH2),
                                    NumbersConverter.ConvertByte(rngL3), NumbersConverter.ConvertByte(rngH3),
                                    hard, cooldown);

        }
    }
 
}
