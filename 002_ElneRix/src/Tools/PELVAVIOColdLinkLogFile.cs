/*
 * Appends timestamped lines to a text log file, opening and closing the file for each write so no
 * handle stays open between calls. The file name is fixed by the constructor, which also writes a
 * start marker. The PutToLog overloads write plain text, a hex dump of a byte list, or one value
 * in hex.
 */
using System;
using System.IO;
using System.Collections;

namespace ElneRix.Tools
{
    public class PELVAVIOColdLinkLogFile
    {
        private string fileName;

        /// <summary>
        /// Leaves fileName null, so later PutToLog calls make StreamWriter throw
        /// ArgumentNullException.
        /// </summary>
        public PELVAVIOColdLinkLogFile()
        {
        }

        public PELVAVIOColdLinkLogFile(String fileName)
        {
            this.fileName = fileName;
            //if the file exists and is too big, delete it
            if (File.Exists(this.fileName))
            {
                FileInfo fi = new FileInfo(this.fileName);
                // Files over 10,000,000 bytes are deleted before the start marker is written, so
                // the log is reset rather than trimmed.
                if (fi.Length > 10000000)
                {
                    fi.Delete();
                }
            }
            using (StreamWriter w = new StreamWriter(this.fileName, true))
            {
                w.Write(DateTime.Now);
                w.Write(":");
                w.WriteLine("=====start working with serial port=====");
            }
        }

        public void PutToLog(string strtowrite)
        {
            using (StreamWriter w = new StreamWriter(fileName, true))
            {
                w.Write(DateTime.Now);
                w.Write(":");
                w.WriteLine(strtowrite);
            }
        }

        public void PutToLog(string action, ArrayList al)
        {

            using (StreamWriter w = new StreamWriter(fileName, true))
            {
                string dt = DateTime.Now.ToString();
                w.Write(dt);
                w.Write(":");
                w.Write(action);
                w.Write(":");
                for (int i = 0; i < al.Count; i++)
                {
                    // Every element must be a boxed byte, written as two uppercase hex digits and
                    // a space.
                    w.Write(((byte)al[i]).ToString("X2"));
                    w.Write(" ");
                    // After every 17 bytes a new line starts, indented by the timestamp length
                    // plus three spaces. So 34 bytes give two full lines and an indented empty
                    // line before the final line break.
                    if ((i + 1) % 17 == 0)
                    {
                        w.WriteLine("");
                        for (int j = 0; j < dt.Length + 3; j++)
                        {
                            w.Write(" ");
                        }
                    }
                }
                w.WriteLine("");
            }
        }

        public void PutToLog(string action, int bt)
        {
            using (StreamWriter w = new StreamWriter(fileName, true))
            {
                w.Write(DateTime.Now);
                w.Write(":");
                w.Write(action);
                w.Write(":");
                // X2 pads to at least two digits: 5 becomes 05 and 300 becomes 12C.
                w.WriteLine(bt.ToString("X2"));
            }
        } 
    }
}
