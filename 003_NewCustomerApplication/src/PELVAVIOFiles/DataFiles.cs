/*
 * Keeps trip data files in the application's data folder, along with a "list.lst" index of their
 * descriptions. Each index operation loads the whole list from disk, changes it in memory and
 * saves it back. ChangeInListFile removes an entry and then adds one built from a TripInfo. The
 * save methods write a PELVAVIOFile either to the data folder or to the temporary send folder.
 */
using System;
using System.IO;
using CustomerClasses;
using CustomerClasses.Domain;
using CustomerClasses.PELVAVIOFile;
using NewCustomerApplication.Common;
using NewCustomerApplication.Tools;
using NewCustomerApplication.PELVAVIOFiles;
namespace NewCustomerApplication.PELVAVIOFiles
{
	/// <summary>
	/// Summary description for DataFiles.
	/// </summary>
	public class DataFiles
	{
		public DataFiles() {}


		public static void DeleteDataFile(string smallFileName)
		{
			string fileName = Path.Combine(ApplicationFiles.GetDataFolder(), smallFileName);

			File.Delete(Path.GetFullPath(fileName));
		}

		static public void AddToListFile(string fileName, TripInfo tripInfo)
		{
			string FSPFILELIST = Path.Combine(ApplicationFiles.GetDataFolder(), "list.lst");
			PELVAVIOFileList fileList;

			fileList = PELVAVIOFileList.LoadFilesDescription(FSPFILELIST);
			// Only the bare file name is stored, so the entry does not depend on the folder part
			// of the name the caller passed in.
			PELVAVIOFileDescription fdesc = new PELVAVIOFileDescription(Path.GetFileName(fileName),  
				tripInfo.referenceNumber, tripInfo.serialNumber, tripInfo.singleWorkNumber, 
				tripInfo.dateRange.startDate, tripInfo.RecorderType, 
				tripInfo.IsReusable, tripInfo.IsWedge);
			fdesc.Commodities = tripInfo.Commodities;
			fdesc.Customer = tripInfo.Customer;
			fdesc.DestinationDC = tripInfo.DestinationDC;
			fdesc.Shipper = tripInfo.Shipper;
			fdesc.ShippingLocation = tripInfo.ShippingLocation;
			fdesc.Carrier = tripInfo.Carrier;
			fdesc.DownloadedDate = tripInfo.DownloadedDate;
			fdesc.PreRegisteredDate = tripInfo.PreRegisteredDate;
			fdesc.BatchDownloaded = tripInfo.BatchDownloaded;
			fileList.AddFile(fdesc);
			fileList.SaveFilesDescription(FSPFILELIST);

		}

		static public void ChangeInListFile(string fileName, TripInfo tripInfo)
		{

			try 
			{
				ApplicationFiles.GetDataFolder(true);
				// The entry is removed and then added again, so its description is rebuilt
				// entirely from the current tripInfo.
				RemoveFromListFile(fileName);


				AddToListFile(fileName, tripInfo);
			}
			catch (InvalidDefDataPathException ex) 
			{
				Errors.InvalidAppDefDataPath("Cannot save data", ex);
			}
		}

		static public void RemoveFromListFile(string fileName)
		{
			string FSPFILELIST = Path.Combine(ApplicationFiles.GetDataFolder(), "list.lst");
			PELVAVIOFileList fileList;

			fileList = PELVAVIOFileList.LoadFilesDescription(FSPFILELIST);
			// Entries are removed under both the full data-folder path and the bare name, so a
			// matching entry recorded in either form is dropped.
			fileList.RemoveFile(Path.Combine(ApplicationFiles.GetDataFolder(), Path.GetFileName(fileName)));
			fileList.RemoveFile(Path.GetFileName(fileName));
			fileList.SaveFilesDescription(FSPFILELIST);

		}

		static public string SaveTripInfoToFile(string fileName, TripInfo tripInfo)
		{
			return SaveTripInfoToFile(fileName, tripInfo, "");
		}
		static public string SaveTripInfoToFile(string fileName, TripInfo tripInfo, string password)
		{


			// An empty name writes nothing and returns an empty string. Otherwise the caller gets
			// back the name it passed, not the combined path.
			if (fileName == "")
				return "";

			string file = Path.Combine(ApplicationFiles.GetDataFolder(true), fileName);

			CustomerClasses.PELVAVIOFile.PELVAVIOFile tf = new CustomerClasses.PELVAVIOFile.PELVAVIOFile(file, tripInfo, password);
			tf.WriteObjectToFile();

			return fileName;
		}

		public static void SaveTripInfoToPathFile(string fullFileName, TripInfo tripInfo)
		{
			CustomerClasses.PELVAVIOFile.PELVAVIOFile tf = new CustomerClasses.PELVAVIOFile.PELVAVIOFile(fullFileName, tripInfo, "");
			tf.WriteObjectToFile();
		}

		/// <summary>
		/// Writes into the temporary send folder instead of the data folder and leaves the list
		/// file untouched.
		/// </summary>
		static public string SaveTripInfoToFileForSend(string fileName, TripInfo tripInfo, string password)
		{


			if (fileName == "")
				return "";

			string file = Path.Combine(ApplicationFiles.GetTemporySendFileFolder(), fileName);

			CustomerClasses.PELVAVIOFile.PELVAVIOFile tf = new CustomerClasses.PELVAVIOFile.PELVAVIOFile(file, tripInfo, password);
			tf.WriteObjectToFile();

			return fileName;
		}



		public static void SetPrinted(string filename)
		{
			string FSPFILELIST = Path.Combine(ApplicationFiles.GetDataFolder(), "list.lst");
			PELVAVIOFileList fileList;

			fileList = PELVAVIOFileList.LoadFilesDescription(FSPFILELIST);
			foreach (PELVAVIOFileDescription tfd in fileList.fileListArr) 
			{
				// The match ignores case and any folder part on either side, and every matching
				// entry is flagged. The list is saved even when nothing matched.
				if (Path.GetFileName(tfd.fileName.ToLower()) == Path.GetFileName(filename).ToLower()) 
				{
					tfd.ChartPrinted = true;
				}
			}
			fileList.SaveFilesDescription(FSPFILELIST);

		}
	}
}
