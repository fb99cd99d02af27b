using System.Diagnostics;
using System.IO;

namespace NewCustomerApplication.Tools
{
    /// <summary>
    /// Hands a file to the user's mail program (xdg-email) as an attachment of a new message.
    /// </summary>
    public class Mailer
    {
        public string filename;

        public void Start()
        {
            // Paths are built with backslashes; another program needs this system's separator.
            string file = Path.GetFullPath(filename.Replace('\\', Path.DirectorySeparatorChar));
            ProcessStartInfo startInfo = new ProcessStartInfo("xdg-email", "--attach \"" + file + "\"");
            startInfo.UseShellExecute = false;
            Process.Start(startInfo);
        }
    }
}
