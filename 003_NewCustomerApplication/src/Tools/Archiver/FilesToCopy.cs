namespace NewCustomerApplication.Tools.Archiver
{
    public class FilesToCopy
    {
        /// <summary>
        /// Files necessary to save
        /// </summary>
        public static string[] filesToCopy = new string[] { "list.lst" };

    }
}
