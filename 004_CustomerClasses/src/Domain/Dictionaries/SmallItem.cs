/*
 * Id, name, type and registration flag for an item, with Id kept as a string. A new instance gets
 * the hash of a new Guid as its Id, and the constructor turns a positive value negative through a
 * parse round trip, so "731" becomes "-731". CompanyItem uses these ids for new locations.
 */
using System;
using System.Xml.Serialization;

namespace CustomerClasses.Domain.Dictionaries
{
    [Serializable]
    public class SmallItem
    {
        #region Fields

        private string _id = Guid.NewGuid().GetHashCode().ToString();
        private bool _isRegistered;

        #endregion

        #region Constructors

        public SmallItem()
        {
            if (int.Parse(_id) > 0)
            {
                _id = (-int.Parse(_id)).ToString();
            }
        }

        #endregion

        #region Properties

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool IsRegistered
        {
            get { return _isRegistered; }
            set { _isRegistered = value; }
        }

        public string Name { get; set; }
        public int Type { get; set; }

        #endregion
    }
}
