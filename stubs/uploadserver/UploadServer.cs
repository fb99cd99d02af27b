// Stand-in for the recorder upload web service (<host>/webservices/RecorderUploader.asmx) that the
// application's client class RecorderUploader calls, on the contract written at the top of
// 003_NewCustomerApplication/src/RecorderUploaderService/RecorderUploader.cs (SOAP 1.1,
// document/literal, namespace http://tempuri.org/; payloads are CustomerClasses zips).
// Accounts, their dictionaries, pre-registered recorders and earlier trips come from the data file
// (server.xml). What is uploaded is kept in DATADIR: trips/<tracking code>.zip (the trip as sent,
// also what the permalink returns), trips.xml (the trips held) and <login>.dic (an account's
// dictionaries). A GET returns a file of DATADIR, else one beside the data file (the download page
// data_download.htm that the update check reads).
// Usage: mono UploadServer.exe PORT DATADIR DATAFILE   (listens on 127.0.0.1:PORT)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Dictionaries;
using CustomerClasses.ZipCompress;
using SiteDictionary = CustomerClasses.Domain.Dictionaries.Dictionary;

namespace UploadServer
{
	/// <summary>A trip the service holds; Login is null for an anonymous upload.</summary>
	public class Trip
	{
		public string TrackingCode, Login, PO, Destination;
		public long SerialNumber;
		public DateTime StartDate;
		public bool IsIMATTrip;
	}

	/// <summary>A refused call: answered as a SOAP fault of the client.</summary>
	class Fault : Exception
	{
		public Fault(string message) : base(message) { }
	}

	static class Program
	{
		static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		static readonly XNamespace Ns = "http://tempuri.org/";
		static readonly ZipCompressor Zip = new ZipCompressor();
		static readonly Dictionary<string, string> Passwords = new Dictionary<string, string>();
		static readonly Dictionary<string, SiteDictionary> Dictionaries = new Dictionary<string, SiteDictionary>();
		static readonly List<KeyValuePair<string, XElement>> PreRegistered = new List<KeyValuePair<string, XElement>>();
		static readonly Dictionary<Guid, string> States = new Dictionary<Guid, string>();
		static List<Trip> _trips = new List<Trip>();
		static string _dataDir, _dataFileDir;

		static void Main(string[] args)
		{
			_dataDir = Path.GetFullPath(args[1]);
			_dataFileDir = Path.GetDirectoryName(Path.GetFullPath(args[2]));
			Directory.CreateDirectory(Path.Combine(_dataDir, "trips"));
			Load(XDocument.Load(args[2]).Root);
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
			listener.Start();
			Console.WriteLine("upload service stand-in on 127.0.0.1:" + args[0]);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try { Handle(context); }
				catch (Exception e) { Console.WriteLine(e); }
				finally { context.Response.Close(); }
			}
		}

		static T Read<T>(XElement element)
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(element.CreateReader());
		}

		static void Load(XElement data)
		{
			foreach (XElement account in data.Elements("Account"))
			{
				string login = (string)account.Attribute("Login");
				Passwords[login] = (string)account.Attribute("Password");
				string file = Path.Combine(_dataDir, login + ".dic");
				Dictionaries[login] = File.Exists(file) ? SiteDictionary.LoadFromFile(file) : Read<SiteDictionary>(account.Element("Dictionary"));
				foreach (XElement recorder in account.Elements("PreRegisteredRecorder"))
					PreRegistered.Add(new KeyValuePair<string, XElement>(login, recorder));
				foreach (XElement trip in account.Elements("Trip"))
				{
					Trip held = Read<Trip>(trip);
					held.Login = login;
					_trips.Add(held);
				}
			}
			string index = Path.Combine(_dataDir, "trips.xml");
			if (File.Exists(index))
				_trips = Read<List<Trip>>(XElement.Load(index));
		}

		static void Handle(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			if (context.Request.HttpMethod == "GET")
			{
				string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
				string file = File.Exists(Path.Combine(_dataDir, name)) ? Path.Combine(_dataDir, name) : Path.Combine(_dataFileDir, name);
				Console.WriteLine("GET " + name);
				if (!File.Exists(file))
				{
					response.StatusCode = 404;
					return;
				}
				byte[] content = File.ReadAllBytes(file);
				response.ContentType = file.EndsWith(".htm") ? "text/html" : "application/octet-stream";
				response.OutputStream.Write(content, 0, content.Length);
				return;
			}
			XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
			string method = call.Name.LocalName;
			Dictionary<string, string> p = call.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
			Console.WriteLine(method + (p.ContainsKey("login") ? " " + p["login"] : ""));
			XElement answer;
			try
			{
				object result = Call(method, p, context.Request.Url.Authority);
				answer = new XElement(Ns + (method + "Response"), result == null ? null : new XElement(Ns + (method + "Result"), Content(result)));
			}
			catch (Exception e)
			{
				Console.WriteLine("fault: " + e.Message);
				response.StatusCode = 500;
				answer = new XElement(Soap + "Fault", new XElement("faultcode", e is Fault ? "soap:Client" : "soap:Server"), new XElement("faultstring", e.Message));
			}
			response.ContentType = "text/xml; charset=utf-8";
			using (var writer = XmlWriter.Create(response.OutputStream))
				new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", answer)).Save(writer);
		}

		/// <summary>byte[] as base64; a structured result given as name, value pairs (nulls left out).</summary>
		static object Content(object result)
		{
			var bytes = result as byte[];
			if (bytes != null)
				return Convert.ToBase64String(bytes);
			var pairs = (object[])result;
			return Enumerable.Range(0, pairs.Length / 2).Where(i => pairs[2 * i + 1] != null)
				.Select(i => new XElement(Ns + (string)pairs[2 * i], pairs[2 * i + 1]));
		}

		static object Call(string method, Dictionary<string, string> p, string host)
		{
			Guid stateId = p.ContainsKey("stateId") ? new Guid(p["stateId"]) : Guid.Empty;
			long serial = p.ContainsKey("serialNumber") ? long.Parse(p["serialNumber"]) : 0;
			switch (method)
			{
				case "AddState":
					States[stateId] = "Connected";
					return null;
				case "DeleteState":
					States.Remove(stateId);
					return null;
				case "GetState":
					string log;
					States.TryGetValue(stateId, out log);
					return new object[] { "TotalSteps", 1, "CurrentStep", log == null ? 0 : 1, "Log", log };
				case "UploadRecorder":
					return UploadRecorder(Convert.FromBase64String(p["recorder"]), XmlConvert.ToBoolean(p["overwrite"]));
				case "UploadRecorderData":
					return UploadRecorderData(p, host, stateId);
			}
			string login = Login(p);
			SiteDictionary dictionary = Dictionaries[login];
			XElement preRegistered = PreRegistered.Where(r => r.Key == login && (long)r.Value.Attribute("SerialNumber") == serial)
				.Select(r => r.Value).FirstOrDefault();
			States[stateId] = method + " done";
			switch (method)
			{
				case "DownloadDictionaries":
					return Zip.CompressDictionary(dictionary);
				case "DownloadDictionaryItemsForRecorder":
					var items = new SiteDictionary();
					if (preRegistered != null)
					{
						var recorder = Read<PreRegisteredRecorder>(preRegistered);
						var ids = new[] { recorder.Customer, recorder.Shipper, recorder.Carrier }.Where(c => c != null).Select(c => c.Id).ToArray();
						items.Companies = dictionary.Companies.Where(c => ids.Contains(c.CompanyId.ToString())).ToArray();
						items.Commodities = dictionary.Commodities.Where(c => (recorder.Commodities ?? new SmallCommodityItem[0])
							.Any(s => s.Id == c.CommodityId && s.Type == c.CommodityType)).ToArray();
					}
					return Zip.CompressDictionary(items);
				case "GetPreRegisteredRecorderData":
					return preRegistered == null ? new byte[0] : Zip.CompressPreRegisteredRecorder(Read<PreRegisteredRecorder>(preRegistered));
				case "UploadDictionaries":
					dictionary.Merge(Zip.DecompressDictionaries(Convert.FromBase64String(p["dictionary"])));
					dictionary.SaveToFile(Path.Combine(_dataDir, login + ".dic"));
					return Zip.CompressDictionary(dictionary);
				case "GetAvailableTrips":
					return Zip.CompressExistingRecorders(_trips.Where(t => t.Login == login && t.SerialNumber == serial)
						.Select(t => new ExistingRecorderDataItem { TrackingCode = t.TrackingCode, PO = t.PO, Destination = t.Destination, IsIMATTrip = t.IsIMATTrip, SerialNumber = t.SerialNumber })
						.ToArray());
			}
			throw new Fault("Unknown method " + method);
		}

		static string Login(Dictionary<string, string> p)
		{
			string password;
			if (!Passwords.TryGetValue(p["login"], out password) || password != p["password"])
				throw new Fault("Login failed: wrong login or password.");
			return p["login"];
		}

		/// <summary>Anonymous upload: one trip per recorder and start date; a second one needs overwrite.</summary>
		static object[] UploadRecorder(byte[] recorder, bool overwrite)
		{
			try
			{
				TripInfo info = Zip.DecompressRecorder(recorder);
				Trip trip = _trips.FirstOrDefault(t => t.Login == null && t.SerialNumber == long.Parse(info.serialNumber) && t.StartDate == info.dateRange.startDate);
				if (trip != null && !overwrite)
					return new object[] { "result", "recorederAlreadyUploaded" };
				Store(trip ?? NewTrip(info, null), info, recorder);
				return new object[] { "result", "uploaded" };
			}
			catch (Exception e)
			{
				return new object[] { "result", "uploadError", "error", "The recorder data cannot be stored: " + e.Message };
			}
		}

		/// <summary>Upload with a login into the account's trip of that tracking code, else into a new trip.</summary>
		static object[] UploadRecorderData(Dictionary<string, string> p, string host, Guid stateId)
		{
			try
			{
				string login = Login(p);
				byte[] recorder = Convert.FromBase64String(p["recorder"]);
				TripInfo info = Zip.DecompressRecorder(recorder);
				Trip trip = _trips.FirstOrDefault(t => t.Login == login && t.TrackingCode == (p.ContainsKey("trackingCode") ? p["trackingCode"] : null)) ?? NewTrip(info, login);
				Store(trip, info, recorder);
				States[stateId] = "Recorder data stored";
				return new object[] { "Success", true, "TrackingCode", trip.TrackingCode, "Permalink", "http://" + host + "/trips/" + trip.TrackingCode + ".zip" };
			}
			catch (Exception e)
			{
				return new object[] { "Success", false, "ErrorMessage", e.Message };
			}
		}

		static Trip NewTrip(TripInfo info, string login)
		{
			int n = _trips.Count + 1;
			while (_trips.Any(t => t.TrackingCode == "T" + n.ToString("D5")))
				n++;
			var trip = new Trip { TrackingCode = "T" + n.ToString("D5"), Login = login, SerialNumber = long.Parse(info.serialNumber) };
			_trips.Add(trip);
			return trip;
		}

		static void Store(Trip trip, TripInfo info, byte[] recorder)
		{
			trip.StartDate = info.dateRange.startDate;
			trip.PO = info.referenceNumber;
			trip.Destination = info.DestinationDC == null ? null : info.DestinationDC.Name;
			File.WriteAllBytes(Path.Combine(_dataDir, "trips", trip.TrackingCode + ".zip"), recorder);
			using (var writer = File.Create(Path.Combine(_dataDir, "trips.xml")))
				new XmlSerializer(typeof(List<Trip>)).Serialize(writer, _trips);
			Console.WriteLine("stored trip " + trip.TrackingCode + " of recorder " + trip.SerialNumber);
		}
	}
}
