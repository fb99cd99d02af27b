/*
 * Requests the metadata of one stored record with a 0x39 packet and decodes the reply into a
 * SimpleRInfoPacket. The result starts from fields built from the first record's info. The
 * response then overwrites the start address, serial, dates, sample count and temperature limits,
 * or only the error code when the device answers with operation 0x1f.
 */
using System;
using System.Linq;
using CustomerClasses;
using ElneRix.Packets;

namespace ElneRix.Operations.LcdRecorders
{
    /// <summary>
    /// Retrieves record info
    /// </summary>
    public class GetMetadataOperation : Operation
    {

        private IRInfoPacket _firstRecordInfo;
        private bool _skipNullStartDate;
        public SimpleRInfoPacket recordInfo;
        private short _recordIndex { get; set; }
        
        public GetMetadataOperation(
            short recordIndex, 
            IRInfoPacket firstRecordInfo,
            bool skipNullStartDate)
        {
            _skipNullStartDate = skipNullStartDate;
            this._recordIndex = recordIndex;
            this._firstRecordInfo = firstRecordInfo;
        }

        /// <summary>
        /// The record index follows the opcode; on a little-endian machine index 3 gives 0x03 then
        /// 0x00.
        /// </summary>
        public static PacketWithAdditionalZeroByte GetOperationRequestPacket(short recordIndex)
        {
            PacketWithAdditionalZeroByte packet = new PacketWithAdditionalZeroByte(0x39);
            byte[] recordIndexBytes = BitConverter.GetBytes(recordIndex);
            packet.AddByte(recordIndexBytes[0]);
            packet.AddByte(recordIndexBytes[1]);
            return packet;
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            var downloadMetadataPacket = GetOperationRequestPacket(this._recordIndex);
            sPort.WritePacket(downloadMetadataPacket);
            Packet downloadMetadataResponsePacket = new Packet();
            if (!sPort.ReadPacket(ref downloadMetadataResponsePacket))
            {
                return false;
            }

            // Returns true whenever a reply arrives, error replies included, so a device error
            // shows only in recordInfo.ErrorCode.
            recordInfo = ProcessPacket(downloadMetadataResponsePacket, _firstRecordInfo, _skipNullStartDate);
           
            return true;
        }

        public static SimpleRInfoPacket ProcessPacket(Packet downloadMetadataResponsePacket, IRInfoPacket firstRecord, bool skipNullStartDate)
        {
                SimpleRInfoPacket recordInfo = SimpleRInfoPacket.FromIRInfoPacket(firstRecord, skipNullStartDate);
                byte[] data = downloadMetadataResponsePacket.GetData();

                // An error reply holds the code in its first two data bytes, and the other fields
                // keep the values built from the first record.
                if (downloadMetadataResponsePacket.operation == 0x1f)
                {
                    recordInfo.ErrorCode = BitConverter.ToInt16(data, 0);
                    return recordInfo;
                }

                // Bytes 2 and 3 give the data start address, low byte first on a little-endian
                // machine.
                recordInfo.DataStartAddress =
                    BitConverter.ToInt16(
                        data
                            .Skip(2)
                            .Take(2)
                            .ToArray(), 0);
                // Each byte's hex digits are used as decimal digits, so bytes 0x05 and 0x34 give
                // "0534"; a byte with a hex letter in its second form fails int.Parse.
                recordInfo.Serial4EndNumber = data[4].ToString("X2") + int.Parse(data[5].ToString("X")).ToString("00");
                // The last four characters of the first record's serial are swapped for the new
                // ending.
                if (firstRecord.SerialNumber.Length >= 4)
                {
                    recordInfo.SerialNumber = firstRecord.SerialNumber.Substring(0, firstRecord.SerialNumber.Length - 4) + 
                        recordInfo.Serial4EndNumber;
                }
                else
                {
                    // A serial shorter than four characters is replaced by the ending alone, with
                    // leading zeros dropped: "0534" becomes "534".
                    recordInfo.SerialNumber = int.Parse(recordInfo.Serial4EndNumber).ToString();
                }
                // Bytes 6 to 11 hold the year after 2000, month, day, hour, minute and second.
                // ToLocalTime treats the Unspecified value as UTC, and out-of-range values make
                // the DateTime constructor throw.
                recordInfo.DateStarted = new DateTime((data[6] + 2000), data[7], data[8], data[9], data[10], data[11]).ToLocalTime();
                // A zero year byte at index 12 leaves DateEnded null.
                if (data[12] != 0)
                {
                    recordInfo.DateEnded = new DateTime((data[12] + 2000), data[13], data[14], data[15], data[16], data[17]).ToLocalTime();
                }
                else
                {
                    recordInfo.DateEnded = null;
                }

                // Bytes 18 and 19 are big-endian, so reversing them before ToInt16 turns 0x01,
                // 0x2C into 300.
                recordInfo.SamplesCount = BitConverter.ToInt16(data.Skip(18).Take(2).Reverse().ToArray(), 0);
                // Both limits are taken as raw byte values with no scaling.
                recordInfo.MaxTemperature = data[20];
                recordInfo.MinTemperature = data[21];

                return recordInfo;
            
        }

        private void ProcessResponse()
        {
        }
    }
}
