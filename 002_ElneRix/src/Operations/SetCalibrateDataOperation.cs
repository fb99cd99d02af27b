/*
 * Sends sixteen calibration coefficients to the device. Each constructor builds a single
 * CalibratePacket, either from sixteen floats or from the first line of a text file. DoAction
 * writes that packet and reports whether a response packet was read; the response content is not
 * examined.
 */
using System;
using ElneRix.Packets;
using System.IO;
using System.Globalization;

namespace ElneRix.Operations
{
	/// <summary>Writes calibration coefficients</summary>
    public class SetCalibrateDataOperation:Operation
    {
        /// <summary>
        /// Built once by a constructor and sent unchanged on each DoAction call.
        /// </summary>
        private PacketWithAdditionalZeroByte _packet;

        public SetCalibrateDataOperation(
            float cft00,
            float cft01,
            float cft02,
            float cft03,
            float cft04,
            float cft05,
            float cft06,
            float cft07,
            float cft08,
            float cft09,
            float cft10,
            float cft11,
            float cft12,
            float cft13,
            float cft14,
            float cft15
        )
        {
            _packet =
                new CalibratePacket(
                    cft00,
                    cft01,
                    cft02,
                    cft03,
                    cft04,
                    cft05,
                    cft06,
                    cft07,
                    cft08,
                    cft09,
                    cft10,
                    cft11,
                    cft12,
                    cft13,
                    cft14,
                    cft15
                    );
        }

        /// <summary>
        /// The file must hold all sixteen values on its first line, separated by single spaces;
        /// later lines are ignored. An empty file makes ReadLine return null, so Replace throws
        /// NullReferenceException.
        /// </summary>
        public SetCalibrateDataOperation(string filename)
        {
            using (StreamReader sr = new StreamReader(filename))
            {
                // Dots become the current culture's separator so that float.Parse accepts "1.5" in
                // cultures that use a comma.
                string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                string line = sr.ReadLine();
                line = line.Replace(".", separator);
                // Splitting on a single space keeps empty entries, so a double or trailing space
                // changes the count or makes float.Parse throw FormatException.
                string[] values = line.Split(new char[] { ' ' });
                if (values.Length != 16)
                {
                    throw new Exception("Calibrate file must contians exact 16 values.");
                }
                // float.Parse follows the current culture. Values outside -8 to 7 are clamped
                // later, when the packet is built.
                float cft00 = float.Parse(values[0]);
                float cft01 = float.Parse(values[1]);
                float cft02 = float.Parse(values[2]);
                float cft03 = float.Parse(values[3]);
                float cft04 = float.Parse(values[4]);
                float cft05 = float.Parse(values[5]);
                float cft06 = float.Parse(values[6]);
                float cft07 = float.Parse(values[7]);
                float cft08 = float.Parse(values[8]);
                float cft09 = float.Parse(values[9]);
                float cft10 = float.Parse(values[10]);
                float cft11 = float.Parse(values[11]);
                float cft12 = float.Parse(values[12]);
                float cft13 = float.Parse(values[13]);
                float cft14 = float.Parse(values[14]);
                float cft15 = float.Parse(values[15]);
                _packet =
                    new CalibratePacket(
                        cft00,
                        cft01,
                        cft02,
                        cft03,
                        cft04,
                        cft05,
                        cft06,
                        cft07,
                        cft08,
                        cft09,
                        cft10,
                        cft11,
                        cft12,
                        cft13,
                        cft14,
                        cft15
                        );
            }
        }

        /// <summary>
        /// Success means only that some response packet was read.
        /// </summary>
        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            Packet packet = new Packet();
            sPort.WritePacket(_packet);
            return sPort.ReadPacket(ref packet);
        }
    }
}
