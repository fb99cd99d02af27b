/*
 * Wraps XmlSerializer for one object: the constructor stores it, Serialize writes it as an XML
 * string, and Deserialize reads a string into a new object of its runtime type.
 */
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using CustomerClasses.Domain;

namespace CustomerClasses.XML
{
	public class XMLSerializer
	{
		private object objectToSerialize;

		public object Deserialize(string xmlString)
		{
			XmlDocument _XmlDocument = new XmlDocument();
			// Loading into an XmlDocument first with no resolver makes malformed XML throw before
			// deserializing, without resolving external resources.
			_XmlDocument.XmlResolver = null;
			_XmlDocument.LoadXml(xmlString);
			object obj;
			StringReader stringReader = new StringReader(xmlString);

			// Only the stored object's runtime type is used here, not its values.
			XmlSerializer s = new XmlSerializer(objectToSerialize.GetType());

			obj = s.Deserialize(stringReader);
			stringReader.Close();

			// A TripInfo result also has Synchronize called on it before being returned.
			if (objectToSerialize is TripInfo)
			{
				(obj as TripInfo).Synchronize();
			}

			return obj;
		}

		public string Serialize()
		{
			XmlSerializer s = new XmlSerializer(objectToSerialize.GetType());
			StringWriter _stringWriter = new StringWriter();
			s.Serialize(_stringWriter, objectToSerialize);
			_stringWriter.Close();

			return _stringWriter.GetStringBuilder().ToString();
		}

		public XMLSerializer(object objectToSerialize)
		{
			this.objectToSerialize = objectToSerialize;
		}
	}
}
