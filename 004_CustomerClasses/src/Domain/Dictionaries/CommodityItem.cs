/*
 * Holds one commodity entry as plain read-write properties with no checks or logic. Each new
 * instance gets its own UniqueId and starts as CommodityTypes.User with both deletion flags false,
 * and every setter, UniqueId's included, simply replaces the stored value.
 */
using System;

namespace CustomerClasses.Domain.Dictionaries
{
    [Serializable]
    public class CommodityItem
    {
        private int _commodityId;
        private String _commodityName;
        /// <summary>
        /// New entries stay User until the CommodityType setter is called.
        /// </summary>
        private CommodityTypes _commodityType = CommodityTypes.User;
        private bool _globalyDeleted;
        private bool _localyDeleted;
        /// <summary>
        /// Generated once per instance when the object is built; any later assignment through
        /// UniqueId overrides it.
        /// </summary>
        private Guid _uniqueId = Guid.NewGuid();
        public int CommodityId
        {
            get
            {
                return _commodityId;
            }

            set
            {
                _commodityId = value;
            }
        }

        public String CommodityName
        {
            get
            {
                return _commodityName;
            }

            set
            {
                _commodityName = value;
            }
        }

        public CommodityTypes CommodityType
        {
            get
            {
                return _commodityType;
            }

            set
            {
                _commodityType = value;
            }
        }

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
    }
}
