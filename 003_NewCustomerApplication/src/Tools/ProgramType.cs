/*
 * Returns the first line of progtype.txt in the given folder, trimmed and lowercased, or
 * "universal" when that line cannot be read.
 */
using System;
 using System.IO;

namespace NewCustomerApplication.Tools 
{
    public class ProgramType
    {
        public static string GetProgramType(string path)
        {
            string ret = "universal";

            try
            {
                using (TextReader InFile = new StreamReader(path + "\\progtype.txt"))
                {
                    // An empty file makes ReadLine return null, so Trim throws and the catch below
                    // returns "universal".
                    ret = InFile.ReadLine().Trim().ToLower();
                }
            }
            catch
            {
                ret = "universal";
            }

            return ret;
        }

    }
}
