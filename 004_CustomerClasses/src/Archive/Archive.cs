/*
 * Rolls files from a source directory into one zip archive that grows across runs. Compress drives
 * the cycle through a scratch directory. It empties that directory, unpacks the current archive
 * into it and deletes the archive. It then brings in up to a set number of the oldest source
 * files, zips the scratch directory back to the archive path and empties it again. Files named in
 * the copy list are copied, not moved, so they stay in the source directory while their latest
 * copy replaces the archived one.
 */
using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using CustomerClasses.ZipCompress;
using log4net;

namespace CustomerClasses.Archive
{
	public class Archive
	{
		private static readonly ILog _logger = LogManager.GetLogger(typeof(Archive));

		private string _temporyDirectory = "";
		private string _directoryToArchive = "";
		private string _archiveFile = "";
		private int _countToArchive = 50;
		private string[] _filesToCopy;		// names of files that are copied instead of moved

		/// <summary>
		/// Returns the path unchanged when nothing exists there. Otherwise it appends an underscore
		/// and the current tick count before the extension, so D:\t\log.txt becomes
		/// D:\t\log_&lt;ticks&gt;.txt and a moved file does not overwrite one already unpacked from
		/// the archive.
		/// </summary>
		private string GetUniqueFileName(string newFileName)
		{
			string filePath;
			string extension;
			string fileNameWithoutExtension;
			if(File.Exists(newFileName))
			{
				filePath = Path.GetDirectoryName(newFileName);
				extension = Path.GetExtension(newFileName);
				fileNameWithoutExtension = Path.GetFileNameWithoutExtension(newFileName);
				return filePath+@"\"+fileNameWithoutExtension+"_"+DateTime.Now.Ticks + extension;
			}
			return newFileName;
		}

		/// <summary>
		/// Compares only the file-name part, trimmed and lower-cased on both sides, so
		/// C:\in\Config.XML matches a list entry " config.xml". Requires _filesToCopy to be
		/// non-null.
		/// </summary>
		private bool IsFileForCopy(string fileName)
		{
			string sourceFileName = Path.GetFileName(fileName).Trim().ToLower();
			foreach(string src in _filesToCopy)
			{
				if(Path.GetFileName(src).Trim().ToLower() == sourceFileName)
					return true;
			}
			return false;
		}

		public Archive(string temporyDirectory, string directoryToArchive, string archiveFilePath, int countToCopy, string[] filesToCopy)
		{
			this._archiveFile = archiveFilePath;
			this._temporyDirectory = temporyDirectory;
			this._directoryToArchive = directoryToArchive;
			this._countToArchive = countToCopy;
			this._filesToCopy = filesToCopy;
		}

	    /// <summary>
	    /// Deletes only files directly in the folder; subdirectories and their contents stay.
	    /// </summary>
	    private void DeleteFilesInFolder(string folder)
	    {
	        var filenames = Directory.GetFiles(folder);
	        foreach(var filename in filenames)
	        {
	            File.Delete(filename);
	        }
	    }

	    /// <summary>
	    /// Sorts by creation time, oldest first, and handles at most countToArchive files. With 120
	    /// files and a count of 50, the 50 oldest go and 70 wait for a later run. Copy-list files
	    /// count toward the limit too.
	    /// </summary>
	    private void MoveFiles(string srcFolder, string dstFolder, int countToArchive)
		{
			string[] allFiles = Directory.GetFiles(srcFolder);
			ArrayList filesList = new ArrayList(allFiles);
			filesList.Sort(new FilesDateComparer());

            Console.WriteLine(string.Format("Count of files:{0}", filesList.Count));
			int i=0;
			foreach(string sourceFile in filesList)
			{
				if (i >= countToArchive)
					break;
				string destinationFile = "";
				if (IsFileForCopy(sourceFile) )
				{
					// A copied file first replaces any same-named file in the destination, such as
					// one just unpacked from the old archive, because File.Copy without overwrite
					// would throw.
					if(File.Exists(dstFolder + "\\" + Path.GetFileName(sourceFile)))
					{
						File.Delete(dstFolder + "\\" + Path.GetFileName(sourceFile));
					}
					File.Copy(sourceFile, dstFolder + "\\" + Path.GetFileName(sourceFile));
				}
				else
				{
					destinationFile = dstFolder + "\\" + Path.GetFileName(sourceFile);
					destinationFile = GetUniqueFileName(destinationFile);
					File.Move(sourceFile, destinationFile);
				}
				i++;
			}
		}

		/// <summary>
		/// The order matters. The scratch directory is emptied first so only archive contents and
		/// newly taken files get zipped. Unpacking happens before the source files arrive, so a
		/// copy-list file overwrites its archived version while a moved file with a clashing name
		/// gets a tick suffix.
		/// </summary>
		public void Compress()
		{
            DeleteFilesInFolder(_temporyDirectory);

            try
            {
                // The old archive is deleted only after it has been unpacked. If unpacking fails,
                // the error is logged; a missing archive is then started anew, while an archive
                // that exists but cannot be read is passed on and left as it is.
                DecompressFileToFolder(_archiveFile, _temporyDirectory);
                File.Delete(_archiveFile);
            }
            catch (Exception e)
            {
                if (_logger.IsErrorEnabled)
                {
                    _logger.Error("Error compressing file", e);                
                }
                if (File.Exists(_archiveFile))
                    throw;
            }

			
			MoveFiles(_directoryToArchive, _temporyDirectory, this._countToArchive);
            CompressFolderToFile(_temporyDirectory, _archiveFile);
            DeleteFilesInFolder(_temporyDirectory);
		}

        /// <summary>
        /// Writes each file directly in srcFolder as a flat entry named by its file name, replacing
        /// dstFileName. Each file is read whole into memory so its size and CRC-32 are on the entry
        /// before PutNextEntry writes the header. Entry times are set to now, not to the files' own
        /// times.
        /// </summary>
        private void CompressFolderToFile(string srcFolder, string dstFileName)
        {
            var fileNames = Directory.GetFiles(srcFolder);
            var crc = new Crc32();
            ZipOutputStream outputStream = new ZipOutputStream(File.Create(dstFileName));

            outputStream.SetLevel(CurrentZipCompressLevel.CompressLevel); // 0 - store only to 9 - means best compression

            foreach (string file in fileNames)
            {
                using (FileStream fs = File.OpenRead(file))
                {
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, ((int)fs.Length)); 
                    ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                    entry.DateTime = DateTime.Now;

                    // set Size and the crc, because the information
                    // about the size and crc should be stored in the header
                    // if it is not set it is automatically written in the footer.
                    // (in this case size == crc == -1 in the header)
                    // Some ZIP programs have problems with zip files that don't store
                    // the size and crc in the header.
                    entry.Size = fs.Length;
                    fs.Close();

                    // The single Crc32 is reused, so it is reset for each file; otherwise
                    // checksums would run on across entries.
                    crc.Reset();
                    crc.Update(buffer);

                    entry.Crc = crc.Value;

                    outputStream.PutNextEntry(entry);

                    outputStream.Write(buffer, 0, buffer.Length);
                }

            }

            // Finish the ZipOutputStream writes the footer, ...
            outputStream.Finish();
			outputStream.Close();

        }

		/// <summary>
		/// Extracts every entry under dstFolder and recreates its directory part. baseFolder is the
		/// full destination path with exactly one trailing separator, so a sibling such as C:\tmp2
		/// fails the prefix test for C:\tmp.
		/// </summary>
		private void DecompressFileToFolder(string srcFileName, string dstFolder)
		{
            using (var stm = File.OpenRead(srcFileName))
            {
                var zipStm = new ZipInputStream(stm);

                try
                {
                    string baseFolder = Path.GetFullPath(dstFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    ZipEntry entry;
                    while ((entry = zipStm.GetNextEntry()) != null)
                    {
						string directoryName = Path.GetDirectoryName(entry.Name);
						string fileName = Path.GetFileName(entry.Name);
						string targetPath = Path.GetFullPath(dstFolder + @"\" + entry.Name);

						// Entries whose resolved path leaves dstFolder are skipped. With C:\tmp,
						// a\b.txt resolves to C:\tmp\a\b.txt and is kept, while ..\x.txt resolves
						// to C:\x.txt and is dropped.
						if (!targetPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
						{
							continue;
						}
						
						// create directory
						if ( directoryName.Trim().Length > 0 )
						{
							Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
						}

						// A directory entry ends in a separator, so its file name is empty and
						// only the directory is created.
						if ( fileName != String.Empty )
						{
							using (FileStream streamWriter = File.Create(targetPath))
							{
								int size = 2048;
								byte[] data = new byte[2048];
								while (true)
								{
									// Read returns 0 at the end of the current entry, which ends
									// the loop; data is written in chunks of at most 2048 bytes.
									size = zipStm.Read(data, 0, data.Length);
									if (size > 0)
									{
										streamWriter.Write(data, 0, size);
									}
									else break;
								}
							}
						}
					}
                }
                catch (Exception e)
                {
                    // Failures are logged and rethrown to Compress, which logs again and decides
                    // whether to go on.
                    if (_logger.IsErrorEnabled)
                    {
                        _logger.Error("Error decompressing file", e);
                    }
                    throw;
                }
                finally
                {
                    zipStm.Close();
                }
            }
        }

		/// <summary>
		/// Orders paths by creation time, earliest first. ArrayList.Sort is not stable, so files
		/// with equal times end up in no fixed order.
		/// </summary>
		private class FilesDateComparer : IComparer

		{

			#region IComparer Members

			public int Compare(object x, object y)
			{
				string path1 = x as string;
				string path2 = y as string;
				return DateTime.Compare(File.GetCreationTime(path1), File.GetCreationTime(path2));

			}

			#endregion

		}
	}
}
