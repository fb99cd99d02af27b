namespace CustomerClasses.ZipCompress
{
    /// <summary>
    /// Holds the compression level used for zip output; changing it alters size and speed only.
    /// </summary>
    public class CurrentZipCompressLevel
    {
        /// <summary>
        /// From 1 to 9: 1-fastest, 9-max compression
        /// </summary>
        public const int CompressLevel = 6;

    }


}
