using System.IO;

namespace NewCustomerApplication.Tools
{
    /// <summary>
    /// Fixed PDF names in the Reports folder under the application path; the folder is created on
    /// demand, and each report overwrites its previous file.
    /// </summary>
    public static class ReportFileNames
    {
        public static string GetAllReportFileName()
        {
            return GetReportFileName("AllReport.pdf");
        }

        public static string GetChartReportFileName()
        {
            return GetReportFileName("ChartReport.pdf");
        }

        public static string GetSummaryReportFileName()
        {
            return GetReportFileName("SummaryReport.pdf");
        }

        private static string GetReportFileName(string name)
        {
            return Path.Combine(ApplicationFiles.FolderFullPath(Folders.ReportFolder), name);
        }
    }
}
