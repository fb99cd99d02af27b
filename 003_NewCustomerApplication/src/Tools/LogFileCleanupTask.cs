using System;
using System.IO;
using System.Text;
using CustomerClasses.ZipCompress;
using log4net;
using log4net.Appender;

namespace NewCustomerApplication.Tools
{
    /// <summary>
    /// Collects the log files of the log4net file appenders (with their rolled-over copies) into
    /// one zip in the temporary archive folder and mails it.
    /// </summary>
    public class LogFileCleanupTask
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(LogFileCleanupTask));

        public static void SendLogs()
        {
            StringBuilder text = new StringBuilder();
            foreach (IAppender appender in LogManager.GetRepository().GetAppenders())
            {
                FileAppender fileAppender = appender as FileAppender;
                if (fileAppender == null || fileAppender.File == null)
                    continue;
                string folder = Path.GetDirectoryName(fileAppender.File);
                foreach (string file in Directory.GetFiles(folder, Path.GetFileName(fileAppender.File) + "*"))
                {
                    text.AppendLine("==== " + file);
                    // The appender keeps its file open for writing, so it is read with sharing.
                    using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        text.AppendLine(reader.ReadToEnd());
                    }
                }
            }

            string logsFile = Path.Combine(ApplicationFiles.GetTemporyArchiveFolder(), "logs.zip");
            new ZipCompressor().Compress(text.ToString(), logsFile);
            _logger.Info("Sending logs " + logsFile);

            Mailer mailer = new Mailer();
            mailer.filename = logsFile;
            mailer.Start();
        }
    }
}
