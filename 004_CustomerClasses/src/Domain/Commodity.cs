/*
 * Describes a commodity with per-language names and types, a source, and either one temperature or
 * a temperature range, as chosen by state. Each non-default constructor fills names with eleven
 * copies of the given name, and the typed constructors fill types the same way. Every language
 * slot therefore starts with the base value, which SetName, SetType or EditCommodity can later
 * replace. Lookups fall back to slot 0 when a slot is missing or empty. Public fields and the
 * parameterless constructor let XmlSerializer read and write the object.
 */
using CustomerClasses.Domain.Ranges;
using CustomerClasses.Domain.Temperatures;
using System;
using System.Xml.Serialization;
using System.Collections;

namespace CustomerClasses.Domain
{
    public class Commodity:IComparable
	{
		public string name="";
		public string type="";
		/// <summary>
		/// Tells XmlSerializer to write the untyped ArrayList as an array of string items.
		/// </summary>
		[XmlArray()]
		[XmlArrayItem(typeof(String))]
		public ArrayList names = new ArrayList();
		[XmlArrayItem(typeof(String))]
		[XmlArray()]
		public ArrayList types = new ArrayList();
		public CommodityStates state;
		public string source="";
		public Temperature temperature = new Temperature(0);
		public TemperaturesRange range = new TemperaturesRange(new Temperature(0), new Temperature(0));
		/// <summary>
		/// Builds a single-temperature commodity with no type, so types stays empty.
		/// </summary>
		public Commodity(string name, Temperature temperature, string source)
		{
			this.name = name;
			this.temperature = temperature;
			this.state = CommodityStates.Single;
			this.source = source;
			names.Add(name);//ENG
			names.Add(name);//SPA
			names.Add(name);//ITA
			names.Add(name);//BAL
			names.Add(name);//CBD
			names.Add(name);//CCD
			names.Add(name);//CRO
			names.Add(name);//CZE
			names.Add(name);//HUN
			names.Add(name);//YUG
			names.Add(name);//POL
		}
		public Commodity(string name, Temperature temperature, string source, string type)
		{
			this.name = name;
			this.temperature = temperature;
			this.state = CommodityStates.Single;
			this.source = source;
			this.type = type;

			// One type slot for each of the 11 languages, as for the names.
			types.Add(type);//ENG
			types.Add(type);//SPA
			types.Add(type);//ITA
			types.Add(type);//BAL
			types.Add(type);//CBD
			types.Add(type);//CCD
			types.Add(type);//CRO
			types.Add(type);//CZE
			types.Add(type);//HUN
			types.Add(type);//YUG
			types.Add(type);//POL
			
			names.Add(name);//ENG
			names.Add(name);//SPA
			names.Add(name);//ITA
			names.Add(name);//BAL
			names.Add(name);//CBD
			names.Add(name);//CCD
			names.Add(name);//CRO
			names.Add(name);//CZE
			names.Add(name);//HUN
			names.Add(name);//YUG
			names.Add(name);//POL
		}
		public Commodity(string name, TemperaturesRange range, string source)
		{
			this.name = name;
			this.range = range;
			this.state = CommodityStates.Range;
			this.source = source;
			names.Add(name);//ENG
			names.Add(name);//SPA
			names.Add(name);//ITA
			names.Add(name);//BAL
			names.Add(name);//CBD
			names.Add(name);//CCD
			names.Add(name);//CRO
			names.Add(name);//CZE
			names.Add(name);//HUN
			names.Add(name);//YUG
			names.Add(name);//POL
		}
		/// <summary>
		/// Chains to the range constructor, which sets state to Range and fills names, then fills
		/// the eleven type slots.
		/// </summary>
		public Commodity(string name, TemperaturesRange range, string source, string type): this(name, range, source)
		{
			this.type = type;
			types.Add(type);//ENG
			types.Add(type);//SPA
			types.Add(type);//ITA
			types.Add(type);//BAL
			types.Add(type);//CBD
			types.Add(type);//CCD
			types.Add(type);//CRO
			types.Add(type);//CZE
			types.Add(type);//HUN
			types.Add(type);//YUG
			types.Add(type);//POL
		}
		/// <summary>
		/// Slot 0 is the fallback. An index past the end, such as language 12 on an eleven-slot
		/// list, or an empty string returns names[0]. The list must hold at least one entry.
		/// </summary>
		public string GetName(int language)
		{
			if(names.Count<=language)
				return (string)names[0];
			if(((string)names[language]) != "")
				return (string)names[language];
			else
				return (string)names[0];
		}
		public string GetType(int language)
		{
			if(types.Count<=language)
				return (string)types[0];
			if(((string)types[language]) != "")
				return (string)types[language];
			else
				return (string)types[0];
		}

		/// <summary>
		/// An index outside the list is ignored and does not grow it, so only slots made by a
		/// constructor or by deserialization can change.
		/// </summary>
		public void SetName(int language, string name)
		{
			if(names.Count<=language)
				return;
			names[language] = name;
		}
		public void SetType(int language, string type)
		{
			if(types.Count<=language)
				return;
			types[language] = type;
		}
		
		/// <summary>
		/// Only the chosen language's name and type change. State, source and temperature are
		/// shared by all languages, and the old range stays stored but is no longer shown once
		/// state is Single.
		/// </summary>
		public void EditCommodity(int language, string name, Temperature temperature, string source, string type)
		{
			SetName(language, name);
			SetType(language, type);
			this.state = CommodityStates.Single;
			this.source = source;
			this.temperature = temperature;
		}
		public void EditCommodity(int language, string name, TemperaturesRange range, string source, string type)
		{
			SetName(language, name);
			SetType(language, type);
			this.state = CommodityStates.Range;
			this.source = source;
			this.range = range;
		}
		public string GetTemperatureAsString()
		{
			if(state == CommodityStates.Single)
				return temperature.ToString();
			else
				return range.lowTemperature+" - "+range.highTemperature;
		}

		public Commodity()
		{
		}

		#region IComparable Members

		/// <summary>
		/// Returns 0 only when Equals holds, which for this class is reference equality, and 1
		/// otherwise. It signals sameness only, not order.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (!this.Equals(obj))
				return 1;
			return 0;
		}
		#endregion
	}
}
