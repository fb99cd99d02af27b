using System;
using CustomerClasses.Domain;

namespace NewCustomerApplication.Tools
{
    /// <summary>
    /// A trip together with the data file it was loaded from or saved to. A new instance holds no
    /// trip; DevicesList uses one as its empty current device.
    /// </summary>
    public class TripInfoWithFileName
    {
        public TripInfo tripInfo;
        public bool isSaved;
        public string _path;

        /// <summary>
        /// The same value as _path. Giving the trip a file marks it saved.
        /// </summary>
        public string path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
                isSaved = !String.IsNullOrEmpty(value);
            }
        }
    }
}
