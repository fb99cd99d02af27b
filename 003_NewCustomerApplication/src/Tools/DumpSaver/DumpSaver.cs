/*
 * Formats a memory read and its trip as one string. Save builds the text afresh on each call and
 * writes nothing to disk. Only the last part of the stored file name appears in the header.
 */
using System;
using System.IO;
using System.Text;
using CustomerClasses.Domain;
using ElneRix.Operations;

namespace NewCustomerApplication.Tools.DumpSaver
{
    /// <summary>
    /// Turns a memory read into ASCII text for mailing: a header describing the trip, then the
    /// bytes in hex, 16 per line after their address.
    /// </summary>
    public class DumpSaver
    {
        private TripInfo _tripInfo;
        private GetEEPromOperation _operation;
        private string _fileName;

        public DumpSaver(TripInfo tripInfo, GetEEPromOperation operation, string fileName)
        {
            _tripInfo = tripInfo;
            _operation = operation;
            _fileName = fileName;
        }

        public string Save()
        {
            StringBuilder text = new StringBuilder();
            // Path.GetFileName drops the folders, so a full path shows only its file name.
            text.AppendLine("Dump: " + Path.GetFileName(_fileName));
            text.AppendLine("Serial number: " + _tripInfo.serialNumber);
            text.AppendLine("Reference number: " + _tripInfo.referenceNumber);
            text.AppendLine("Recorder type: " + _tripInfo.typeOfRecorder);
            text.AppendLine("Started: " + _tripInfo.dateRange.startDate.ToString("yyyy-MM-dd HH:mm"));
            text.AppendLine("Ended: " + _tripInfo.dateRange.endDate.ToString("yyyy-MM-dd HH:mm"));
            text.AppendLine("Interval: " + _tripInfo.interval);
            text.AppendLine("Samples: " + _tripInfo.countOfSamples + ", after stop: " + _tripInfo.countOfSpecialSamples);
            // Both bytes are printed as two hex digits, high byte first, e.g. 0x01 and 0xF4 give
            // "01 F4".
            text.AppendLine("Size bytes: " + _operation.hByte.ToString("X2") + " " + _operation.lByte.ToString("X2"));
            text.AppendLine("Bytes read: " + _operation.resultBytes.Count);

            for (int i = 0; i < _operation.resultBytes.Count; i++)
            {
                // Every 16th byte opens a line headed by its offset in four hex digits: byte 16
                // opens "0010:" and byte 32 opens "0020:".
                if (i % 16 == 0)
                {
                    // No break before the first line, so the hex starts right after the header
                    // lines.
                    if (i > 0)
                        text.AppendLine();
                    text.Append(i.ToString("X4")).Append(':');
                }
                // Convert.ToByte throws OverflowException for a value outside 0 to 255.
                text.Append(' ').Append(Convert.ToByte(_operation.resultBytes[i]).ToString("X2"));
            }
            // Ends the last hex line; when no bytes were read it adds one empty line after the
            // header.
            text.AppendLine();
            return text.ToString();
        }
    }
}
