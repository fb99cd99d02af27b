/*
 * Saves an object as XML inside a zip file and loads it back, with an optional password. Writing
 * serializes through XMLSerializer and hands the text to ZipCompressor. Reading decompresses the
 * first entry, escapes bare ampersands so the XML can be parsed, and deserializes it. The file
 * name, object and password given to the constructor are used by both directions.
 */
using System;
using System.IO;
using System.Security.Permissions;
using CustomerClasses.XML;
using CustomerClasses.ZipCompress;
using log4net;
using System.Text.RegularExpressions;
using CustomerClasses.Domain;

namespace CustomerClasses.PELVAVIOFile
{
    public class PELVAVIOFile
    {
        private string _fileName = "";
        private string _password = "";
        private object _pelvavioObject;
        /// <summary>
        /// An empty password means the zip is written and read without encryption.
        /// </summary>
        private bool _isPasswordProtected
        {
            get { return _password.Length > 0; }
        }

        #region static

        /// <summary>
        /// Joins the short type name, serial number and reference number with underscores and turns
        /// characters Windows forbids in file names into '-'. Type T1, serial 42 and reference A/7
        /// with extension xml give "T1_42_A-7.xml".
        /// </summary>
        public static string GetFileName(TripInfo tripInfo, string extension)
        {
            string fileName = string.Format("{0}_{1}_{2}.{3}", tripInfo.recorderShortTypeName, tripInfo.serialNumber, tripInfo.referenceNumber, extension);
            fileName = fileName.Replace("\\", "-");
            fileName = fileName.Replace("/", "-");
            fileName = fileName.Replace("?", "-");
            fileName = fileName.Replace("<", "-");
            fileName = fileName.Replace(">", "-");
            fileName = fileName.Replace(":", "-");
            fileName = fileName.Replace("*", "-");
            fileName = fileName.Replace("\"", "-");
            fileName = fileName.Replace("|", "-");
            return fileName;
        }

        #endregion

        #region Create

        public PELVAVIOFile(string fileName, object pelvavioObject)
        {
            _fileName = fileName;
            _pelvavioObject = pelvavioObject;
        }

        public PELVAVIOFile(string fileName, object pelvavioObject, string password)
            :
                this(fileName, pelvavioObject)
        {
            _password = password;
        }

        #endregion

        private ZipCompressor CreateCompressor()
        {
            if (_isPasswordProtected)
            {
                return new ZipCompressor(_password);
            }
            return new ZipCompressor();
        }

        public object ReadObjectFromFile()
        {
            ZipCompressor compressor = CreateCompressor();
            string xmlString = compressor.Decompress(_fileName);

            // Matches an '&' that does not begin an entity or a character reference ending in ';',
            // so "A & B" or "R&D " is caught while "&amp;" and "&#xD;" are not.
            Regex amper = new Regex(@"&(?!#\w+;)([^;\W]*([^;\w]|$))");

            // A match consumes the character after the '&', so in "A && B" the first pass fixes
            // only the first '&' and gives "A &amp;& B". The second pass then fixes the other one.
            string adjustedXmlString = amper.Replace(xmlString, @"&amp;$1");
            adjustedXmlString = amper.Replace(adjustedXmlString, @"&amp;$1");

            XMLSerializer xmlSerializer = new XMLSerializer(_pelvavioObject);
            return xmlSerializer.Deserialize(adjustedXmlString);
        }

        public void WriteObjectToFile()
        {
            XMLSerializer xmlSerializer = new XMLSerializer(_pelvavioObject);
            string xmlString = xmlSerializer.Serialize();
            ZipCompressor compressor = CreateCompressor();
            compressor.Compress(xmlString, Path.GetFullPath(_fileName));
        }
    }
}
