using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using CustomerClasses.PELVAVIOFile;
using log4net;

namespace NewCustomerApplication.PELVAVIOFiles
{
	/// <summary>
	/// The list.lst index of the saved trip files, stored as zipped XML like accounts.lst.
	/// </summary>
	public class PELVAVIOFileList
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(PELVAVIOFileList));

		[XmlArray]
		[XmlArrayItem(typeof(PELVAVIOFileDescription))]
		public ArrayList fileListArr = new ArrayList();

		/// <summary>
		/// A missing (first run) or unreadable index gives an empty list.
		/// </summary>
		public static PELVAVIOFileList LoadFilesDescription(string path)
		{
			if (!File.Exists(path))
				return new PELVAVIOFileList();
			try
			{
				PELVAVIOFileList list = new PELVAVIOFile(path, new PELVAVIOFileList()).ReadObjectFromFile() as PELVAVIOFileList;
				if (list != null)
					return list;
			}
			catch (Exception ex)
			{
				_logger.Error("Cannot read file list " + path, ex);
			}
			return new PELVAVIOFileList();
		}

		public void AddFile(PELVAVIOFileDescription fileDescription)
		{
			fileListArr.Add(fileDescription);
		}

		/// <summary>
		/// Removes every entry whose trimmed file name equals the given name.
		/// </summary>
		public void RemoveFile(string fileName)
		{
			PELVAVIOFileDescription probe = new PELVAVIOFileDescription();
			probe.fileName = fileName;
			for (int i = fileListArr.Count - 1; i >= 0; i--)
			{
				if ((fileListArr[i] as PELVAVIOFileDescription).CompareTo(probe) == 0)
					fileListArr.RemoveAt(i);
			}
		}

		public void SaveFilesDescription(string path)
		{
			new PELVAVIOFile(path, this).WriteObjectToFile();
		}
	}
}
