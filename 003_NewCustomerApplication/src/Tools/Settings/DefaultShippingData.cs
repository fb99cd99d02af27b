namespace NewCustomerApplication.Tools.Settings
{
    /// <summary>
    /// How the documentation editor synchronises dictionaries with the server.
    /// </summary>
    public class DefaultShippingData
    {
        /// <summary>
        /// True merges the whole server dictionary; false only the items of the recorder, which
        /// needs a numeric serial number.
        /// </summary>
        public bool LoadDictionaryFromServer { get; set; } = true;

        /// <summary>
        /// Uploads the local dictionary on save when the user uploads with a login.
        /// </summary>
        public bool Autosynchronyze { get; set; } = true;
    }
}
