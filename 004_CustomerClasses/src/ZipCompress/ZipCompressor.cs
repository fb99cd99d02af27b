/*
 * Moves data in and out of zip archives with SharpZipLib, optionally with a password. Whole files
 * hold one text entry, written as ASCII under the file's own name and read back from the first
 * entry. Byte arrays and dictionary files hold a single XML-serialized object in an entry whose
 * name identifies the content. DecompressData scans for that exact name, so a compress method's
 * entry name has to match the one its decompress counterpart looks for. All writing is done by the
 * private CompressData, which writes one entry and closes the target stream.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Xml.Serialization;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Dictionaries;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using log4net;

namespace CustomerClasses.ZipCompress
{
    public class ZipCompressor
    {
        /// <summary>
        /// Public and settable; an empty string means no password is set on the zip streams.
        /// </summary>
        public string _password = "";

        public bool _isPasswordProtected
        {
            get { return _password.Length > 0; }
        }

        /// <summary>
        /// An empty password behaves like the parameterless constructor.
        /// </summary>
        public ZipCompressor(string password)
        {
            _password = password;
        }

        public ZipCompressor()
        {
        }

        #region File Compression

        public string Decompress(string zipFileName)
        {
            string decompressString = "";
            using (var fileStreamIn = File.OpenRead(Path.GetFullPath(zipFileName)))
            {
                using (var zipInStream = new ZipInputStream(fileStreamIn))
                {
                    if (_isPasswordProtected)
                    {
                        zipInStream.Password = _password;
                    }
                    int count = 0;
                    bool gotSettings = false;
                    // Returns the text of the first entry only, because gotSettings is true after
                    // one pass and the body never runs twice. The reader uses its default encoding
                    // detection, and disposing it also disposes the zip stream.
                    do
                    {
                        zipInStream.GetNextEntry();
                        using (var sr = new StreamReader(zipInStream))
                        {
                            decompressString = sr.ReadToEnd();
                            sr.Close();
                            gotSettings = true;
                        }
                        count++;
                    } while (zipInStream.Available > count && !gotSettings);
                }
                fileStreamIn.Close();
            }
            return decompressString;
        }

        public void Compress(string stringToCompress, string zipFileName)
        {
            // ASCIIEncoding turns every character above 127 into '?', so non-ASCII text does not
            // come back unchanged from a round trip through this method.
            var enc = new ASCIIEncoding();
            byte[] data = enc.GetBytes(stringToCompress);

            try
            {
                using (var destinationStream = File.Create(Path.GetFullPath(zipFileName)))
                {
                    // The entry is named after the file alone, such as "trip.xml" for a full path
                    // ending in that name; Decompress does not check entry names.
                    CompressData(data, destinationStream, Path.GetFileName(zipFileName));
                    destinationStream.Close();
                }
            }
            catch (IOException e)
            {
                // Only IOException is caught: it is logged and the method returns normally, while
                // other exceptions still propagate.
                _logger.Error("cannot save settings", e);
            }
        }

        #endregion

        #region Decompress Data

        public TripInfo DecompressRecorder(byte[] data)
        {
            TripInfo recorder = null;
            using (var stream = new MemoryStream(data))
            {
                // Null when no entry in the archive is named RecorderData.
                recorder = DecompressData(stream, typeof (TripInfo), "RecorderData") as TripInfo;
                stream.Close();
            }
            return recorder;
        }

        public byte[] CompressRecorder(TripInfo recorder)
        {
            byte[] result = null;

            using (var stream = new MemoryStream())
            {
                // DecompressRecorder can read this result back, because it looks for the same
                // entry name.
                CompressData(recorder, stream, typeof (TripInfo), "RecorderData");
                result = stream.ToArray();
                stream.Close();
            }

            return result;
        }

        public PreRegisteredRecorder DecompressPreRegisteredRecorder(byte[] data)
        {
            PreRegisteredRecorder recorder = null;
            using (var stream = new MemoryStream(data))
            {
                recorder = DecompressData(stream, typeof (PreRegisteredRecorder), "PreRegistered") as
                    PreRegisteredRecorder;
                stream.Close();
            }
            return recorder;
        }

        /// <summary>
        /// Both overloads read the same layout, a single entry named Dictionary, one from memory
        /// and one from a file.
        /// </summary>
        public Dictionary DecompressDictionaries(byte[] data)
        {
            Dictionary dictionary = null;
            using (var stream = new MemoryStream(data))
            {
                dictionary = DecompressData(stream, typeof (Dictionary), "Dictionary") as Dictionary;
                stream.Close();
            }
            return dictionary;
        }

        public Dictionary DecompressDictionaries(string filename)
        {
            Dictionary dictionary = null;
            using (var stream = File.OpenRead(Path.GetFullPath(filename)))
            {
                dictionary = DecompressData(stream, typeof (Dictionary), "Dictionary") as Dictionary;
                stream.Close();
            }
            return dictionary;
        }

        public ExistingRecorderDataItem[] DecompressRecorderDataItems(byte[] data)
        {
            ExistingRecorderDataItem[] result = null;
            using (var stream = new MemoryStream(data))
            {
                result = DecompressData(stream, typeof (ExistingRecorderDataItem[]), "ExistingTrips") as
                         ExistingRecorderDataItem[];
                stream.Close();
            }
            return result;
        }

        /// <summary>
        /// Walks the entries in order and deserializes the first whose name equals name exactly
        /// (case-sensitive), reading straight from the zip stream; later entries are not read.
        /// Returns null when no entry matches.
        /// </summary>
        private object DecompressData(Stream stream, Type type, string name)
        {
            object result = null;
            using (var zipInStream = new ZipInputStream(stream))
            {
                var done = false;
                ZipEntry theEntry;
                while (!done && (theEntry = zipInStream.GetNextEntry()) != null)
                {
                    if (theEntry.Name == name)
                    {
                        var xmlSerializer = new XmlSerializer(type);
                        result = xmlSerializer.Deserialize(zipInStream);
                        done = true;
                    }
                    zipInStream.CloseEntry();
                }
                zipInStream.Close();
            }
            return result;
        }

        #endregion

        #region Compress Data

        /// <summary>
        /// Counterpart of DecompressPreRegisteredRecorder; both use the entry name PreRegistered.
        /// </summary>
        public byte[] CompressPreRegisteredRecorder(PreRegisteredRecorder recorder)
        {
            byte[] result = null;
            using (var stream = new MemoryStream())
            {
                CompressData(recorder, stream, typeof (PreRegisteredRecorder), "PreRegistered");
                result = stream.ToArray();
                stream.Close();
            }
            return result;
        }

        public byte[] CompressRecorderData(TripInfo recorderData)
        {
            byte[] result = null;

            using (var stream = new MemoryStream())
            {
                CompressData(recorderData, stream, typeof (TripInfo), "TripInfo");
                result = stream.ToArray();
                stream.Close();
            }

            return result;
        }

        public byte[] CompressDictionary(Dictionary dictionary)
        {
            byte[] result = null;

            using (var stream = new MemoryStream())
            {
                CompressData(dictionary, stream, typeof (Dictionary), "Dictionary");
                result = stream.ToArray();
                stream.Close();
            }

            return result;
        }

        public void CompressDictionary(Dictionary dictionary, string filename)
        {
            string fullPath = Path.GetFullPath(filename);
            // The permission covers the absolute path, so a relative filename is resolved against
            // the current directory first.
            var p = new FileIOPermission(FileIOPermissionAccess.AllAccess, fullPath);
            try
            {
                // Every caller on the stack must itself hold full access to this path. Nothing is
                // asserted for it, so RevertAssert in the finally block has no assert to drop.
                p.Demand();
                // File.Create truncates an existing file before anything is written.
                using (var stream = File.Create(fullPath))
                {
                    CompressData(dictionary, stream, typeof (Dictionary), "Dictionary");
                    stream.Close();
                }
            }
            finally
            {
                CodeAccessPermission.RevertAssert();
            }
        }

        /// <summary>
        /// Counterpart of DecompressRecorderDataItems; the whole array is serialized into one entry
        /// named ExistingTrips.
        /// </summary>
        public byte[] CompressExistingRecorders(ExistingRecorderDataItem[] data)
        {
            byte[] result = null;

            using (var stream = new MemoryStream())
            {
                CompressData(data, stream, typeof (ExistingRecorderDataItem[]), "ExistingTrips");
                result = stream.ToArray();
                stream.Close();
            }

            return result;
        }

        /// <summary>
        /// Serializes into memory first, so an exception from XmlSerializer leaves
        /// destinationStream untouched. If serialization yields no bytes, nothing is written, and a
        /// file the caller has just created stays empty.
        /// </summary>
        public void CompressData(object data, Stream destinationStream, Type type, string name)
        {
            byte[] serializedData = null;
            using (var stream = new MemoryStream())
            {
                var xmlSerializer = new XmlSerializer(type);
                xmlSerializer.Serialize(stream, data);
                serializedData = stream.ToArray();
                stream.Close();
            }

            if (serializedData == null || serializedData.Length < 1)
            {
                return;
            }

            CompressData(serializedData, destinationStream, name);
        }

        #endregion

        /// <summary>
        /// Writes data as one entry called name, encrypted when a password is set and compressed at
        /// the level held by CurrentZipCompressLevel.
        /// </summary>
        private void CompressData(byte[] data, Stream destinationStream, string name)
        {
            var crc = new Crc32();
            using (var zipOutputStream = new ZipOutputStream(destinationStream))
            {
                if (_isPasswordProtected)
                {
                    zipOutputStream.Password = _password;
                }
                zipOutputStream.SetLevel(CurrentZipCompressLevel.CompressLevel);

                // The timestamp is the local time of writing.
                var newEntry = new ZipEntry(name);
                newEntry.DateTime = DateTime.Now;

                // Size and CRC-32 are computed over the whole buffer before PutNextEntry, so both
                // are known when the entry header is written.
                newEntry.Size = data.LongLength;

                crc.Reset();
                crc.Update(data);
                newEntry.Crc = crc.Value;

                zipOutputStream.PutNextEntry(newEntry);
                zipOutputStream.Write(data, 0, data.Length);
                zipOutputStream.Finish();
                // Closing the zip stream also closes destinationStream, since SharpZipLib streams
                // own their base stream by default. Callers call ToArray afterwards, which a
                // closed MemoryStream still allows.
                zipOutputStream.Close();
            }
        }

        /// <summary>
        /// Shared log4net logger; only Compress writes to it.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof (ZipCompressor));
    }
}
