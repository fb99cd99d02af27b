/*
 * Small data holder whose Id starts as the hash of a new Guid. The constructor negates a positive
 * value, so each default instance gets a random id that is zero or negative until a caller or the
 * serializer sets one.
 */
using System;
using System.Xml.Serialization;
using CustomerClasses.Domain.Dictionaries;

namespace CustomerClasses.Domain.Dictionaries
{
    [Serializable]
    public class SmallCommodityItem
    {
        #region Fields

        private CommodityTypes _type;
        private int _id = Guid.NewGuid().GetHashCode();

        #endregion

        #region Constructors

        public SmallCommodityItem()
        {
            if (_id > 0)
                _id = -_id;
        }

        #endregion

        #region Properties

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public CommodityTypes Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Name { get; set; }

        #endregion
    }
}
