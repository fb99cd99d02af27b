/*
 * Holds a company record with its array of locations and the rules for finding, adding, merging
 * and pruning them. Locations are matched by id plus registration flag, by unique id, or by
 * trimmed, case-insensitive name. Name searches and filtering skip entries flagged as locally or
 * globally deleted unless told otherwise, while id lookups see every entry. The array's contents
 * are never edited in place: MergeLocations and OptimizeLocations copy it into an ArrayList, edit
 * that and store a new array, and AddLocation goes through MergeLocations.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace CustomerClasses.Domain.Dictionaries
{
    [Serializable]
    public class CompanyItem
    {
        #region Fields

        private int _companyId;
        private string _companyName;
        private int _companyType;
        private bool _isRegistered;
        /// <summary>
        /// Starts as an empty array so every lookup and merge can loop over it before Locations is
        /// assigned.
        /// </summary>
        private LocationItem[] _locations = new LocationItem[] {};
        private bool _globalyDeleted;
        private bool _localyDeleted;
        private Guid _uniqueId = Guid.NewGuid();

        #endregion

        #region Properties

        public int CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        public int CompanyType
        {
            get { return _companyType; }
            set { _companyType = value; }
        }

        public bool IsRegistered
        {
            get { return _isRegistered; }
            set { _isRegistered = value; }
        }

        public LocationItem[] Locations
        {
            get { return _locations; }
            set { _locations = value; }
        }

        public bool GlobalyDeleted
        {
            get { return _globalyDeleted; }
            set { _globalyDeleted = value; }
        }

        public bool LocalyDeleted
        {
            get { return _localyDeleted; }
            set { _localyDeleted = value; }
        }

        public Guid UniqueId
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        #endregion

        #region Locations

        /// <summary>
        /// A location matches when both its id and registration flag equal the argument's, or when
        /// its UniqueId is the same. The first match in array order is returned; with no match the
        /// result is null.
        /// </summary>
        public LocationItem FindLocation(LocationItem location)
        {
            foreach (LocationItem loc in _locations)
            {
                if ((loc.LocationId == location.LocationId && loc.IsRegistered == location.IsRegistered) ||
                    loc.UniqueId.Equals(location.UniqueId))
                {
                    return loc;
                }
            }
            return null;
        }

        /// <summary>
        /// True when containerName contains the trimmed includedName, ignoring case; for example "
        /// dock " matches "North Dock 2". A blank includedName always matches, because IndexOf of
        /// an empty string returns 0.
        /// </summary>
        private bool CompareNames(string includedName, string containerName)
        {
            return containerName.ToLower().IndexOf(includedName.Trim().ToLower()) >= 0;
        }

        public LocationItem[] FilterLocations(string locationName)
        {
            // When the text is already the exact name of a non-deleted location (trimmed, any
            // case), the filter is cleared, so every non-deleted location is returned rather than
            // the name matches alone.
            if (FindLocationByName(locationName) != null)
            {
                locationName = "";
            }

            var list = new ArrayList();
            foreach (LocationItem loc in _locations)
            {
                if (!loc.GlobalyDeleted && !loc.LocalyDeleted)
                {
                    if (CompareNames(locationName, loc.LocationName) || locationName.Trim() == "")
                    {
                        list.Add(loc);
                    }
                }
            }

            return list.ToArray(typeof (LocationItem)) as LocationItem[];
        }

        /// <summary>
        /// Compares trimmed, lowercased names and skips locally or globally deleted entries unless
        /// findInDeleted is set.
        /// </summary>
        public LocationItem FindLocationByName(string locationName, bool findInDeleted = false)
        {
            foreach (LocationItem loc in _locations)
            {
                if ((findInDeleted || (!loc.GlobalyDeleted && !loc.LocalyDeleted)) &&
                    (loc.LocationName.ToLower().Trim().Equals(locationName.ToLower().Trim())))
                {
                    return loc;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on id and registration flag only, and unlike FindLocation it ignores UniqueId. A
        /// null argument returns null.
        /// </summary>
        public LocationItem FindLocationById(SmallItem location)
        {
            if (location == null)
            {
                return null;
            }

            foreach (LocationItem loc in _locations)
            {
                if (loc.LocationId == location.Id && loc.IsRegistered == location.IsRegistered)
                {
                    return loc;
                }
            }
            return null;
        }

        /// <summary>
        /// Each source entry that FindLocation matches overwrites the existing object's id, name
        /// and GlobalyDeleted, and leaves its LocalyDeleted and IsRegistered as they were.
        /// Unmatched entries are appended. Lookups run against _locations, not the growing list, so
        /// two new source entries with the same id are both appended.
        /// </summary>
        public void MergeLocations(LocationItem[] source)
        {
            var tempLocations = new ArrayList();
            tempLocations.AddRange(_locations);

            foreach (LocationItem location in source)
            {
                LocationItem found = FindLocation(location);

                if (found == null)
                {
                    tempLocations.Add(location);
                }
                else
                {
                    found.LocationId = location.LocationId;
                    found.LocationName = location.LocationName;
                    found.GlobalyDeleted = location.GlobalyDeleted;
                }
            }

            _locations = tempLocations.ToArray(typeof (LocationItem)) as LocationItem[];
        }

        public LocationItem AddLocation(string name)
        {
            // Deleted locations are searched too, so a name is restored rather than added twice.
            LocationItem found = FindLocationByName(name, true);
            if (found == null)
            {
                found = new LocationItem();
                found.LocationName = name;

                // A new SmallItem already has a random id that is zero or negative, and
                // IsRegistered false, so the loop runs only when that id is taken by an
                // unregistered location. Each pass draws another Guid hash and negates it if it is
                // positive, for example 731 becomes -731.
                var smallLocation = new SmallItem();
                while (FindLocationById(smallLocation) != null)
                {
                    int id = Guid.NewGuid().GetHashCode();
                    if (id >= 0)
                        id = -id;
                    smallLocation.Id = id.ToString();
                    smallLocation.Name = found.LocationName;
                }

                found.LocationId = smallLocation.Id;
                MergeLocations(new LocationItem[] { found });
            }
            else if (found.LocalyDeleted || found.GlobalyDeleted)
            {
                // Clearing both flags makes the entry visible again to FilterLocations and to
                // FindLocationByName's default search.
                found.LocalyDeleted = false;
                found.GlobalyDeleted = false;
                MergeLocations(new LocationItem[] { found });
            }

            return found;
        }

        /// <summary>
        /// Walks the original array in order, handling only entries still in the working list. A
        /// globally deleted entry is dropped, and a kept entry removes every later entry with
        /// exactly the same name (case-sensitive, untrimmed). Locally deleted entries stay. For
        /// names [A, B, A, C] with B globally deleted, the result is [A, C].
        /// </summary>
        public void OptimizeLocations()
        {
            var tempLocations = new ArrayList();
            tempLocations.AddRange(_locations);

            for (int i = 0; i < _locations.Length; i++)
            {
                if (tempLocations.Contains(_locations[i]))
                {
                    if (_locations[i].GlobalyDeleted)
                    {
                        tempLocations.Remove(_locations[i]);
                    }
                    else
                    {
                        for (int j = i + 1; j < _locations.Length; j++)
                        {
                            if (_locations[i].LocationName == _locations[j].LocationName)
                            {
                                tempLocations.Remove(_locations[j]);
                            }
                        }
                    }
                }
            }

            _locations = tempLocations.ToArray(typeof (LocationItem)) as LocationItem[];
        }

        #endregion

        /// <summary>
        /// Produces text such as "id:5,name:North"; a null name leaves nothing after "name:".
        /// </summary>
        public override string ToString()
        {
            return "id:" + CompanyId + ",name:" + CompanyName;
        }
    }
}
