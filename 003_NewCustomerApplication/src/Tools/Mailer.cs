using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace NewCustomerApplication.Tools
{
    /// <summary>
    /// Hands a file to the user's mail program as an attachment of a new message. The program is
    /// app.config appSettings "MailClient" (default xdg-email) and is started as
    /// "MailClient --attach FILE".
    /// </summary>
    public class Mailer
    {
        public string filename;

        public void Start()
        {
            string mailClient = ConfigurationManager.AppSettings["MailClient"] ?? "xdg-email";
            // Paths are built with backslashes; another program needs this system's separator.
            string file = Path.GetFullPath(filename.Replace('\\', Path.DirectorySeparatorChar));
            ProcessStartInfo startInfo = new ProcessStartInfo(mailClient, "--attach \"" + file + "\"");
            startInfo.UseShellExecute = false;
            Process.Start(startInfo);
        }
    }
}
