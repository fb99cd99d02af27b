/*
 * Holds one location entry: a string id, a name, a registration flag, two deletion flags and a
 * UniqueId. The accessors are plain and do no checks. Each new instance gets its own Guid, which
 * the setter may replace.
 */
using System;

namespace CustomerClasses.Domain.Dictionaries
{
    [Serializable]
    public class LocationItem
    {
        private String _locationId;
        private String _locationName;
        private bool _isRegistered;
        private bool _globalyDeleted;
        private bool _localyDeleted;

        /// <summary>
        /// Created when the object is built, so two separately built items never share an id unless
        /// one is assigned.
        /// </summary>
        private Guid  _uniqueId = Guid.NewGuid();

        public String LocationId
        {
            get
            {
                return _locationId;
            }

            set
            {
                _locationId = value;
            }
        }

        public String LocationName
        {
            get
            {
                return _locationName;
            }

            set
            {
                _locationName = value;
            }
        }

        public bool IsRegistered
        {
            get
            {
                return _isRegistered;
            }

            set
            {
                _isRegistered = value;
            }
        }

        /// <summary>
        /// This deleted location for all users
        /// </summary>
        public bool GlobalyDeleted
        {
            get
            {
                return _globalyDeleted;
            }

            set
            {
                _globalyDeleted = value;
            }
        }

        /// <summary>
        /// This deleted location for concrete user
        /// </summary>
        public bool LocalyDeleted
        {
            get
            {
                return _localyDeleted;
            }

            set
            {
                _localyDeleted = value;
            }
        }

        public Guid UniqueId
        {
            get
            {
                return _uniqueId;
            }

            set
            {
                _uniqueId = value;
            }
        }

        /// <summary>
        /// Joins id and name with fixed labels, for example "id:7,name:Dock". A null id or name
        /// adds nothing, so two nulls give "id:,name:".
        /// </summary>
        public override string ToString()
        {
            return "id:" + LocationId + ",name:" + LocationName;
        }
    
   }
}
