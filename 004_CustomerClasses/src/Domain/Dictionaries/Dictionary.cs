/*
 * Holds the company and commodity lists used for lookup, filtering and editing, and loads or saves
 * them through ZipCompressor. Lookups scan the arrays from the start and return the first match.
 * The Add methods reuse an entry found by name, reviving it if deleted, or else create one with a
 * fresh id. Both paths go through the Merge methods, which update matching entries in place,
 * append the rest and then replace the backing array. OptimizeDictionary drops globally deleted
 * entries and later duplicates, and ConvertOldDictionary runs it before rewriting location ids and
 * saving. Both arrays start empty, so a new instance or a failed load answers lookups with null or
 * empty results.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using CustomerClasses.ZipCompress;
using CustomerClasses.XML;

namespace CustomerClasses.Domain.Dictionaries
{
	[Serializable]
	public class Dictionary
	{
		/// <summary>
		/// Any failure while reading or decompressing, including a missing file, returns a new
		/// empty dictionary, so callers cannot tell a failed load from an empty file.
		/// </summary>
		public static Dictionary LoadFromFile(string filename)
		{
			try
			{
				ZipCompressor compressor = new ZipCompressor();
				return compressor.DecompressDictionaries(Path.GetFullPath(filename));
			}
			catch (Exception)
			{
				return new Dictionary();
			}
		}

		/// <summary>
		/// Registered location ids without a "g" or "l" prefix get "g" added, so running this again
		/// leaves them unchanged. A file that cannot be read throws and is left as it is.
		/// </summary>
		public static void ConvertOldDictionary(string filename)
		{
			// The path is resolved to an absolute one against the current directory; unlike
			// LoadFromFile, a read error here propagates.
			Dictionary dictionary = new ZipCompressor().DecompressDictionaries(Path.GetFullPath(filename));
			// Optimizing first drops globally deleted and duplicate entries, so only the surviving
			// companies get their location ids rewritten.
			dictionary.OptimizeDictionary();
			foreach (CompanyItem companyItem in dictionary.Companies)
			{
				foreach (LocationItem locationItem in companyItem.Locations)
				{
					// Only registered locations are prefixed. Example: "123" becomes "g123", while
					// "l5" and "g9" stay as they are.
					if (locationItem.IsRegistered)
					{
						if (!locationItem.LocationId.StartsWith("g")
							&& !locationItem.LocationId.StartsWith("l"))
						{
							locationItem.LocationId = "g" + locationItem.LocationId;
						}
					}
				}
			}
			// A failed save raises its error.
			dictionary.SaveToFile(filename);
		}

		public CompanyItem[] Companies
		{
			get { return _companies; }
			set { _companies = value; }
		}

		public CommodityItem[] Commodities
		{
			get { return _commodities; }
			set { _commodities = value; }
		}

		public string ServerUrl
		{
			get { return _serverUrl; }
			set { _serverUrl = value; }
		}

		/// <summary>
		/// Empties both lists but keeps ServerUrl.
		/// </summary>
		public void ClearDictionary()
		{
			_companies = new CompanyItem[0];
			_commodities = new CommodityItem[0];
		}

		/// <summary>
		/// Case-insensitive substring test with includedName trimmed. An empty includedName matches
		/// every name because IndexOf of an empty string is 0. Example: " cm" matches "ACME Foods".
		/// </summary>
		private bool CompareNames(string includedName, string containerName)
		{
			return containerName.ToLower().IndexOf(includedName.Trim().ToLower()) >= 0;
		}

		/// <summary>
		/// Checks each stored company in order for the same CompanyId and IsRegistered, or an equal
		/// UniqueId, so an earlier UniqueId match wins over a later id match.
		/// </summary>
		public CompanyItem FindCompany(CompanyItem company)
		{
			foreach (CompanyItem companyItem in _companies)
			{
				if ((companyItem.CompanyId == company.CompanyId
					&& companyItem.IsRegistered == company.IsRegistered)
					|| companyItem.UniqueId.Equals(company.UniqueId))
				{
					return companyItem;
				}
			}
			return null;
		}

		/// <summary>
		/// If companyName exactly names a company of this type, the filter is dropped and every
		/// live company of the type is returned. That exact test is trimmed, case-sensitive and
		/// ignores deletion flags; otherwise a substring match applies. Example: "Acme" with an
		/// Acme present returns all companies of the type, while "acm" returns only those
		/// containing it.
		/// </summary>
		public CompanyItem[] FilterCompanies(string companyName, int companyType)
		{
			if(FindCompanyByName(companyName, companyType) != null)
				companyName = "";
			ArrayList companies = new ArrayList();

			foreach (CompanyItem company in _companies)
			{
				if (!company.LocalyDeleted && !company.GlobalyDeleted && company.CompanyType == companyType)
				{
					if(CompareNames(companyName, company.CompanyName) || companyName == "")
						companies.Add(company);
				}
			}
			return companies.ToArray(typeof(CompanyItem)) as CompanyItem[];
		}

		/// <summary>
		/// Exact match on trimmed name and type, case-sensitive, with deletion flags ignored;
		/// returns the first hit.
		/// </summary>
		public CompanyItem FindCompanyByName(string companyName, int companyType)
		{
			foreach (CompanyItem company in _companies)
				if (companyType == company.CompanyType && company.CompanyName.Trim().Equals(companyName.Trim()))
					return company;

			return null;
		}

		/// <summary>
		/// The first pass prefers a company whose FindLocationByName finds the location; if none
		/// does, the second pass falls back to the first company with the name and type.
		/// </summary>
		public CompanyItem FindCompanyByNameAndLocation(string companyName, int companyType, string location)
		{
			foreach (CompanyItem company in _companies)
				if (companyType == company.CompanyType && company.CompanyName.Trim().Equals(companyName.Trim())
					&& company.FindLocationByName(location) != null)
					return company;
			foreach (CompanyItem company in _companies)
				if (companyType == company.CompanyType && company.CompanyName.Trim().Equals(companyName.Trim()))
					return company;

			return null;
		}

		/// <summary>
		/// Same scheme as FilterCompanies, but the exact-match test is case-insensitive and skips
		/// deleted commodities, and there is no type filter.
		/// </summary>
		public CommodityItem[] FilterCommodities(string commodityName)
		{
			if(FindCommodityByName(commodityName) != null)
				commodityName = "";
			ArrayList commodities = new ArrayList();

			foreach (CommodityItem commodity in _commodities)
			{
				if (!commodity.GlobalyDeleted && !commodity.LocalyDeleted)
				{
					if (CompareNames(commodityName, commodity.CommodityName) || commodityName.Trim() == "")
						commodities.Add(commodity);
				}
			}
			return commodities.ToArray(typeof(CommodityItem)) as CommodityItem[];
		}

		public CommodityItem FindCommodityByName(string commodityName)
		{
			return FindCommodityByName(commodityName, false);
		}

		/// <summary>
		/// Trimmed, case-insensitive comparison; deleted commodities are skipped unless
		/// findInDeleted is true.
		/// </summary>
		public CommodityItem FindCommodityByName(string commodityName, bool findInDeleted)
		{
			foreach (CommodityItem commodity in _commodities)
				if (findInDeleted || (!commodity.GlobalyDeleted && !commodity.LocalyDeleted))
					if (commodity.CommodityName.ToLower().Trim().Equals(commodityName.ToLower().Trim()))
						return commodity;

			return null;
		}

		/// <summary>
		/// Matches on CommodityId plus CommodityType, or on UniqueId, checked per element as in
		/// FindCompany.
		/// </summary>
		public CommodityItem FindCommodity(CommodityItem commodity)
		{
			foreach (CommodityItem commodityItem in _commodities)
			{
				if ((commodityItem.CommodityId == commodity.CommodityId
					&& commodityItem.CommodityType == commodity.CommodityType)
					|| commodityItem.UniqueId.Equals(commodity.UniqueId))
				{
					return commodityItem;
				}
			}
			return null;
		}

		/// <summary>
		/// Compares the numeric CompanyId as text with the SmallItem's Id. Example: id 7 gives "7",
		/// so an Id of "007" does not match.
		/// </summary>
		public CompanyItem FindCompanyById(SmallItem company)
		{
			if (company == null)
			{
				return null;
			}
			foreach (CompanyItem companyItem in _companies)
			{
				if (companyItem.CompanyId.ToString() == company.Id
					&& companyItem.IsRegistered == company.IsRegistered)
				{
					return companyItem;
				}
			}
			return null;
		}

		/// <summary>
		/// Needs both Id and Type to match; a null argument returns null.
		/// </summary>
		public CommodityItem FindCommodityById(SmallCommodityItem commodity)
		{
			if (commodity == null)
			{
				return null;
			}
			foreach (CommodityItem commodityItem in _commodities)
			{
				if (commodityItem.CommodityId == commodity.Id
					&& commodityItem.CommodityType == commodity.Type)
				{
					return commodityItem;
				}
			}
			return null;
		}

		/// <summary>
		/// Matching uses FindCompany against the stored array as it was before the call, so two new
		/// source items that match each other are both appended. Matches are updated in place, so
		/// references held elsewhere see the change. LocalyDeleted and IsRegistered are not copied,
		/// and locations go through MergeLocations.
		/// </summary>
		public void MergeCompanies(CompanyItem[] source)
		{
			ArrayList companies = new ArrayList();
			companies.AddRange(_companies);
			foreach (CompanyItem companyItem in source)
			{
				CompanyItem existingCompany = FindCompany(companyItem);
				if (existingCompany == null)
				{
					companies.Add(companyItem);
				}
				else
				{
					existingCompany.CompanyId = companyItem.CompanyId;
					existingCompany.CompanyName = companyItem.CompanyName;
					existingCompany.CompanyType = companyItem.CompanyType;
					existingCompany.GlobalyDeleted = companyItem.GlobalyDeleted;
					existingCompany.MergeLocations(companyItem.Locations);
				}
			}
			_companies = (companies.ToArray(typeof(CompanyItem)) as CompanyItem[]);
		}

		public void OptimizeDictionary()
		{
			ArrayList companyList = new ArrayList();
			companyList.AddRange(_companies);

			// Loops over the original array while removing from the list. Contains skips entries
			// already removed, and the first occurrence wins. Example: [A, B, A'] with A' of the
			// same name and type as A gives [A, B].
			for (int i = 0; i < _companies.Length; i++)
			{
				if (companyList.Contains(_companies[i]))
				{
					// A globally deleted entry is removed without removing its later duplicates.
					// Example: [A deleted, A2, A3] keeps only A2, since A2 then removes A3.
					if (_companies[i].GlobalyDeleted)
					{
						companyList.Remove(_companies[i]);
					}
					else
					{
						_companies[i].OptimizeLocations();
						for (int j = i + 1; j < _companies.Length; j++)
						{
							// Company names are compared case-sensitively; commodity names below
							// are compared case-insensitively.
							if (_companies[i].CompanyName == _companies[j].CompanyName
								&& _companies[i].CompanyType == _companies[j].CompanyType)
							{
								// The duplicate is dropped whatever its own deletion flags are.
								companyList.Remove(_companies[j]);
							}
						}
					}
				}
			}
			_companies = (companyList.ToArray(typeof(CompanyItem)) as CompanyItem[]);

			ArrayList commodityList = new ArrayList();
			commodityList.AddRange(_commodities);

			for (int i = 0; i < _commodities.Length; i++)
			{
				if (commodityList.Contains(_commodities[i]))
				{
					if (_commodities[i].GlobalyDeleted)
					{
						commodityList.Remove(_commodities[i]);
					}
					else
					{
						// Same pass as for companies, without a per-item optimize step.
						for (int j = i + 1; j < _commodities.Length; j++)
						{
							if (_commodities[i].CommodityName.ToLower() == _commodities[j].CommodityName.ToLower()
								&& _commodities[i].CommodityType == _commodities[j].CommodityType)
							{
								commodityList.Remove(_commodities[j]);
							}
						}
					}
				}
			}
			_commodities = (commodityList.ToArray(typeof(CommodityItem)) as CommodityItem[]);
		}

		/// <summary>
		/// FindCompanyByName ignores deletion flags, so a deleted company with this name and type
		/// is revived rather than duplicated.
		/// </summary>
		public CompanyItem AddCompany(string name, EnumCompanyTypes type)
		{
			CompanyItem _companyItem = FindCompanyByName(name, (int)type);
			if (_companyItem == null)
			{
				_companyItem = new CompanyItem();
				_companyItem.CompanyName = name;
				_companyItem.CompanyType = (int)type;
				SmallItem smallCompany = new SmallItem();
				// Draws ids while the current one clashes with a company under the SmallItem's
				// IsRegistered. The first check uses a fresh SmallItem, and each drawn id is zero
				// or negative. Example: hash 12345 becomes -12345.
				while (FindCompanyById(smallCompany) != null)
				{
					int rndNumber = Guid.NewGuid().GetHashCode();
					if (rndNumber >= 0)
					{
						rndNumber = -rndNumber;
					}
					smallCompany.Id = rndNumber.ToString();
					smallCompany.Name = _companyItem.CompanyName;
					smallCompany.Type = _companyItem.CompanyType;
				}
				// int.Parse throws if the Id text is not numeric.
				_companyItem.CompanyId = int.Parse(smallCompany.Id);
				MergeCompanies(new CompanyItem[] { _companyItem });
			}
			else
			{
				// Reviving clears both deletion flags but marks every location locally deleted, so
				// the company comes back with no live locations.
				if (_companyItem.LocalyDeleted || _companyItem.GlobalyDeleted)
				{
					_companyItem.LocalyDeleted = false;
					_companyItem.GlobalyDeleted = false;
					foreach (LocationItem item in _companyItem.Locations)
					{
						item.LocalyDeleted = true;
					}
					// FindCompany finds the item itself, so it is updated with its own values and
					// the array length stays the same.
					MergeCompanies(new CompanyItem[] { _companyItem });
				}
			}
			return _companyItem;
		}

		public CommodityItem AddCommodity(string name)
		{
			// Deleted commodities are searched too, so a matching name revives the old entry and
			// keeps its id.
			CommodityItem _commodityItem = FindCommodityByName(name, true);
			if (_commodityItem == null)
			{
				_commodityItem = new CommodityItem();
				_commodityItem.CommodityName = name;
				SmallCommodityItem smallCommodity = new SmallCommodityItem();
				// Same id drawing as AddCompany, but with an int Id checked together with Type.
				while (FindCommodityById(smallCommodity) != null)
				{
					smallCommodity.Id = Guid.NewGuid().GetHashCode();
					smallCommodity.Name = name;
					if (smallCommodity.Id >= 0)
					{
						smallCommodity.Id = -smallCommodity.Id;
					}
				}
				_commodityItem.CommodityId = smallCommodity.Id;
				MergeCommodities(new CommodityItem[] { _commodityItem });
			}
			else
			{
				if (_commodityItem.LocalyDeleted || _commodityItem.GlobalyDeleted)
				{
					_commodityItem.LocalyDeleted = false;
					_commodityItem.GlobalyDeleted = false;
					MergeCommodities(new CommodityItem[] { _commodityItem });
				}
			}
			return _commodityItem;
		}

		/// <summary>
		/// Same rules as MergeCompanies: matching runs against the array as it was before the call.
		/// Matches get CommodityId, name and GlobalyDeleted copied in place, and the rest are
		/// appended.
		/// </summary>
		public void MergeCommodities(CommodityItem[] source)
		{
			ArrayList commodities = new ArrayList();
			commodities.AddRange(_commodities);
			foreach (CommodityItem commodityItem in source)
			{
				CommodityItem existingCommodity = FindCommodity(commodityItem);
				if (existingCommodity == null)
				{
					commodities.Add(commodityItem);
				}
				else
				{
					existingCommodity.CommodityId = commodityItem.CommodityId;
					existingCommodity.CommodityName = commodityItem.CommodityName;
					existingCommodity.GlobalyDeleted = commodityItem.GlobalyDeleted;
				}
			}
			_commodities = (commodities.ToArray(typeof(CommodityItem)) as CommodityItem[]);
		}

		/// <summary>
		/// Companies are merged before commodities, each with its own matching rules.
		/// </summary>
		public void Merge(Dictionary source)
		{
			MergeCompanies(source.Companies);
			MergeCommodities(source.Commodities);
		}

		/// <summary>
		/// Errors from compressing or writing reach the caller.
		/// </summary>
		public void SaveToFile(string filename)
		{
			try
			{
				ZipCompressor compressor = new ZipCompressor();

				compressor.CompressDictionary(this, Path.GetFullPath(filename));
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Empty arrays, not null, so lookups and merges work on a fresh instance.
		/// </summary>
		private CompanyItem[] _companies = new CompanyItem[0];
		private CommodityItem[] _commodities = new CommodityItem[0];
		private string _serverUrl = "";
	}
}
