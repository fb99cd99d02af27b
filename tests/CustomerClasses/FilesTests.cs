/*
 * Checks the file formats and archiving in CustomerClasses by writing files into a fresh temporary
 * folder and reading them back. Trip files are written and read with and without a password.
 * Dictionaries are saved, reloaded and looked up, and a damaged dictionary is left untouched.
 * Zipped recorder payloads are compressed and unpacked. The archive moves old files into a zip.
 * Each test gets its own folder from MakeDir, and DropDir deletes the folder with everything in
 * it.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using ICSharpCode.SharpZipLib.Zip;
using CustomerClasses.Archive;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Dictionaries;
using CustomerClasses.Domain.Ranges;
using CustomerClasses.Domain.Temperatures;
using CustomerClasses.PELVAVIOFile;
using CustomerClasses.ZipCompress;

namespace Tests
{
	[TestFixture]
	public class FilesTests
	{
		/// <summary>
		/// Per-test folder, created anew before every test so no run sees another's files.
		/// </summary>
		string dir;

		[SetUp]
		public void MakeDir() { dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cc-" + Guid.NewGuid())).FullName; }

		[TearDown]
		public void DropDir() { Directory.Delete(dir, true); }

		[Test]
		public void TripFileRoundTripsWithAndWithoutPassword()
		{
			// Temperature.state is static and is used by every test in the run, so it is pinned to
			// Fahrenheit before values are compared in Fahrenheit.
			Temperature.state = TemperatureState.Fahrenheit;
			var start = new DateTime(2024, 3, 1, 8, 0, 0);
			var ti = new TripInfo { serialNumber = "42", referenceNumber = "A/B:1", RecorderType = ElneRix.RecorderType.RecorderType.QualityBlue,
				interval = TimeSpan.FromMinutes(15), isEndDateAvailable = true, dateRange = new DateTimeRange(start, start.AddMinutes(15)) };
			ti.samples.AddRange(new[] { new Temperature(25), new Temperature(-1.5m), new Temperature(30) });
			string name = Path.Combine(dir, PELVAVIOFile.GetFileName(ti, "cdo"));
			// The name is built from the recorder type, the serial and the reference number, with
			// "/" and ":" both turned into "-", so "A/B:1" gives "A-B-1".
			Assert.That(Path.GetFileName(name), Is.EqualTo("QB_42_A-B-1.cdo"));
			// Each pass overwrites the same file, and the first pass uses an empty password, so
			// both the plain and the encrypted forms are read back in full.
			foreach (string password in new[] { "", "secret" })
			{
				new PELVAVIOFile(name, ti, password).WriteObjectToFile();
				var back = (TripInfo)new PELVAVIOFile(name, new TripInfo(), password).ReadObjectFromFile();
				Assert.That(back.samples.Cast<Temperature>().Select(t => t.Fahrenheit), Is.EqualTo(new[] { 25m, -1.5m, 30m }));
				// Three stored samples come back as two counted samples plus one special sample,
				// so the split between the counts survives the file.
				Assert.That(new[] { back.countOfSamples, back.countOfSpecialSamples }, Is.EqualTo(new[] { 2, 1 }));
				Assert.That(back.interval, Is.EqualTo(ti.interval));
				Assert.That(back.RecorderType, Is.EqualTo(ti.RecorderType));
			}
			// CommonActions.OpenDataFromFile asks for the password on ZipException and reports any
			// error of the second read (ZipCrypto's 1-byte check lets ~1/256 wrong passwords reach Inflate).
			Assert.Throws<ZipException>(() => new PELVAVIOFile(name, new TripInfo()).ReadObjectFromFile());
			Assert.Catch(() => new PELVAVIOFile(name, new TripInfo(), "wrong").ReadObjectFromFile());
		}

		[Test]
		public void DictionaryFileKeepsLookupsAndMissingFileGivesEmpty()
		{
			var dict = new Dictionary();
			CompanyItem acme = dict.AddCompany("Acme", EnumCompanyTypes.Shipper);
			acme.AddLocation("Dock 1");
			dict.AddCommodity("Apples");
			string file = Path.Combine(dir, "dictionary.dic");
			dict.SaveToFile(file);

			Dictionary back = Dictionary.LoadFromFile(file);
			// All lookups below run on the reloaded and optimized copy, so ids and names must
			// survive the save.
			back.OptimizeDictionary();
			CompanyItem found = back.FindCompanyById(new SmallItem { Id = acme.CompanyId.ToString() });
			Assert.That(found.CompanyName, Is.EqualTo("Acme"));
			// A name with a leading space and a different case still finds the location, and the
			// id is the one issued before the save.
			Assert.That(found.FindLocationByName(" dock 1").LocationId, Is.EqualTo(acme.Locations[0].LocationId));
			Assert.That(back.FindCommodityByName("APPLES"), Is.Not.Null);
			// A missing file gives an empty dictionary rather than an exception.
			Assert.That(Dictionary.LoadFromFile(Path.Combine(dir, "none.dic")).Companies, Is.Empty);
		}

		[Test]
		public void DeletedLocationIsRevivedAndUnreadableDictionaryIsNotConverted()
		{
			var dict = new Dictionary();
			CompanyItem acme = dict.AddCompany("Acme", EnumCompanyTypes.Shipper);
			LocationItem dock = acme.AddLocation("Dock 1");
			dock.LocalyDeleted = true;
			// Adding a name that matches a locally deleted location, ignoring case, returns that
			// same object instead of a second entry.
			Assert.That(acme.AddLocation("dock 1"), Is.SameAs(dock));
			// The location is still counted once, and an empty filter lists it, so it is no longer
			// treated as deleted.
			Assert.That(new[] { acme.Locations.Length, acme.FilterLocations("").Length }, Is.EqualTo(new[] { 1, 1 }));

			// A dictionary file cut short is left as it is.
			string file = Path.Combine(dir, "dictionary.dic");
			dict.SaveToFile(file);
			// The file is cut to half its length, using integer division, which leaves a stream
			// that ends partway through.
			byte[] cut = File.ReadAllBytes(file).Take(File.ReadAllBytes(file).Length / 2).ToArray();
			File.WriteAllBytes(file, cut);
			Assert.Catch(() => Dictionary.ConvertOldDictionary(file));
			// A failed conversion must not rewrite the file, so its bytes still equal the cut
			// copy.
			Assert.That(File.ReadAllBytes(file), Is.EqualTo(cut));
		}

		[Test]
		public void PayloadIsReadOnlyFromItsOwnEntry()
		{
			var zip = new ZipCompressor();
			byte[] trips = zip.CompressExistingRecorders(new[] { new ExistingRecorderDataItem { TrackingCode = "T1", SerialNumber = 7 } });
			ExistingRecorderDataItem[] back = zip.DecompressRecorderDataItems(trips);
			Assert.That(back.Select(i => i.TrackingCode + i.SerialNumber), Is.EqualTo(new[] { "T17" }));
			// The same bytes hold no dictionary entry, so asking for dictionaries gives null
			// instead of reading the recorder payload.
			Assert.That(zip.DecompressDictionaries(trips), Is.Null);
		}

		[Test]
		public void ArchiveMovesOldestAndCopiesListedFiles()
		{
			// Folder where files are staged before zipping; it must be empty after every run.
			string tmp = Directory.CreateDirectory(Path.Combine(dir, "TempArchive")).FullName;
			string src = Directory.CreateDirectory(Path.Combine(dir, "data")).FullName;
			string zipFile = Path.Combine(dir, "archive.zip");
			Action<string, int> put = (n, age) => {
				string p = Path.Combine(src, n);
				File.WriteAllText(p, n);
				// Both the creation and the last-write stamps are set back, so the age holds
				// whichever stamp is read.
				File.SetCreationTime(p, DateTime.Now.AddHours(-age));
				File.SetLastWriteTime(p, DateTime.Now.AddHours(-age));
			};
			put("a.cdo", 9);
			// First run: only a.cdo exists, aged 9 hours, and it goes into a new archive.
			new Archive(tmp, src, zipFile, 5, new string[0]).Compress();
			put("list.lst", 4); put("a.cdo", 3); put("b.cdo", 2); put("c.cdo", 1);
			// Second run: list.lst is named in the list, and the other files are aged 3, 2 and 1
			// hours.
			new Archive(tmp, src, zipFile, 3, new[] { "list.lst" }).Compress();

			using (var z = new ZipFile(zipFile))
			{
				var names = z.Cast<ZipEntry>().Select(e => e.Name).ToList();
				// Four entries: the first a.cdo, list.lst, b.cdo, and a second a.cdo stored under
				// a different name.
				Assert.That(names, Has.Count.EqualTo(4).And.Contains("a.cdo").And.Contains("list.lst").And.Contains("b.cdo"));
				// The name a.cdo is already taken, so the newer a.cdo is stored as a_ followed by
				// digits.
				Assert.That(names, Has.One.Matches("^a_[0-9]+\\.cdo$"));
			}
			// The listed file is copied and stays in place, a.cdo and b.cdo are moved out, and
			// c.cdo, the newest, stays behind.
			Assert.That(Directory.GetFiles(src).Select(Path.GetFileName), Is.EquivalentTo(new[] { "list.lst", "c.cdo" }));
			Assert.That(Directory.GetFiles(tmp), Is.Empty);

			// An archive that breaks off in its last entry is neither replaced nor added to.
			long last;
			using (var z = new ZipFile(zipFile))
				last = z.Cast<ZipEntry>().Max(e => e.Offset);
			// A zip local header is 30 bytes, so keeping 20 bytes past the last entry's offset
			// cuts that entry inside its header and drops the central directory.
			byte[] cut = File.ReadAllBytes(zipFile).Take((int)last + 20).ToArray();
			File.WriteAllBytes(zipFile, cut);
			Assert.Catch(() => new Archive(tmp, src, zipFile, 5, new string[0]).Compress());
			// The failed run leaves the archive byte for byte as it was, and leaves the data
			// folder untouched as well.
			Assert.That(File.ReadAllBytes(zipFile), Is.EqualTo(cut));
			Assert.That(Directory.GetFiles(src).Select(Path.GetFileName), Is.EquivalentTo(new[] { "list.lst", "c.cdo" }));
		}
	}
}
