/*
 * Moves user files from folders beside the program into the locations given by ApplicationFiles,
 * and can move the data folder out of the program files directory. Import copies the network
 * settings, then imports the settings, commodity, account and archive files and last the Data
 * folder, in that order. ImportFile and ImportFolder share the success and continue flags with
 * Import through ref parameters, and Import stops once the user declines to continue. Each step
 * asserts file permission for both paths and reverts it in a finally block. A move that fails
 * falls back to an overwriting copy.
 */
namespace NewCustomerApplication.Tools
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Security.Policy;
	using System.Security.Permissions;
	using NewCustomerApplication.Tools.Settings;
	using NewCustomerApplication.Tools.Registry;
	
	using Microsoft.Win32;
	
	public class Migrator
	{
		/// <summary>
		/// Any value other than exactly "Y" counts as a first run, including a missing value.
		/// </summary>
		public static bool CheckFirstTime ()
		{
			string key = "isFirstTime";

			string current = Registry.Registry.GetValue(key);

			return current != "Y";
		}
		/// <summary>
		/// On failure success becomes false, and scontinue becomes false only when the user answers
		/// No, which is the default button.
		/// </summary>
		private static void ImportFile (string oldfile, string file, string errorText, ref bool success, ref bool scontinue)
		{
			FileIOPermission oldFileIOPermission = new FileIOPermission(FileIOPermissionAccess.AllAccess, new string[] {oldfile, file});

			try 
			{
				oldFileIOPermission.Assert ();
				// File.Move throws if the target exists, so an older target is removed first.
				if (File.Exists (file)) 
				{
					File.Delete (file);
				}

				File.Move (oldfile, file);
			}
			catch (Exception) 
			{
				try 
				{
					// The copy leaves the source in place; the true flag overwrites a target left
					// by the failed move.
					File.Copy (oldfile, file, true);
				}
				catch (Exception) 
				{
					if (MessageBox.Show(errorText, "Error", 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Error,
						MessageBoxDefaultButton.Button2) == DialogResult.No) 
					{
						scontinue = false ;
					}
					success = false;
				}
			}
			finally 
			{
				FileIOPermission.RevertAssert ();
			}

		}
		/// <summary>
		/// Only files directly in oldfolder are moved; subfolders are not read.
		/// </summary>
		private static void ImportFolder (string oldfolder, string folder,  string errorText, ref bool success, ref bool scontinue)
		{
			FileIOPermission oldFolderIOPermission = new FileIOPermission(FileIOPermissionAccess.AllAccess, new string[] {oldfolder, folder});

			try 
			{
				oldFolderIOPermission.Assert ();
				if (!Directory.Exists (folder)) 
				{
					CreateDataFolder (folder);
				}

				string[] files = Directory.GetFiles (oldfolder);

				foreach (string file in files) 
				{
					try 
					{
						File.Move (file, Path.Combine (folder, Path.GetFileName (file)));
					}
					catch (Exception) 
					{
						// If this copy also throws, the outer catch runs and the remaining files
						// are skipped.
						File.Copy (file, Path.Combine (folder, Path.GetFileName (file)), true);
					}
				}
			}
			catch (Exception) 
			{
				if (MessageBox.Show(errorText, "Error", 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button2) == DialogResult.No) {
					scontinue = false;
				}
				success = false;
			}
			finally 
			{
				FileIOPermission.RevertAssert ();
			}
		}
		
		/// <summary>
		/// Returns false only when a step failed and the user chose not to continue; declined
		/// errors are not otherwise reported.
		/// </summary>
		public static bool Import () 
		{
			NetworkSettings networkSettings = new NetworkSettings(Microsoft.Win32.Registry.LocalMachine);
			networkSettings.GetNetworkSettingsFromRegistry();
			networkSettings.SaveProxySettingsToRegistry();

			string file = ApplicationFiles.GetSettingsFileName();
			// The old location is the named subfolder under the startup path with the target's
			// file name, so the file keeps its name when moved.
			string oldfile = Path.Combine (Application.StartupPath, "settings\\" + Path.GetFileName (file));
			bool success = true;
			bool scontinue = true;
			if (File.Exists (oldfile)) 
			{
				ImportFile (oldfile, file, "Could not import settings file. Do you want to continue?", ref success, ref scontinue);
			}
			// Once success is false it stays false, so from then on each check reduces to whether
			// the user chose to continue.
			if (!success && !scontinue) return false;

			file = ApplicationFiles.GetCommodityFileName ();
			oldfile = Path.Combine (Application.StartupPath, "commodity\\" + Path.GetFileName (file));
			if (File.Exists (oldfile)) 
			{
				ImportFile (oldfile, file, "Could not import commodities file. Do you want to continue?", ref success, ref scontinue);
			}
			if (!success && !scontinue) return false;

			file = ApplicationFiles.GetAccountFileName ();
			oldfile = Path.Combine (Application.StartupPath, "accounts\\" + Path.GetFileName (file));
			if (File.Exists (oldfile)) 
			{
				ImportFile (oldfile, file, "Could not import account file. Do you want to continue?", ref success, ref scontinue);
			}
			if (!success && !scontinue) return false;

			file = ApplicationFiles.GetArchiveFileName ();
			oldfile = Path.Combine (Application.StartupPath, "archive\\" + Path.GetFileName (file));
			if (File.Exists (oldfile)) 
			{
				ImportFile (oldfile, file, "Could not import archive file. Do you want to continue?", ref success, ref scontinue);
			}
			if (!success && !scontinue) return false;

			file = ApplicationFiles.FolderFullPath ("Data");
			oldfile = Path.Combine (Application.StartupPath, "Data");

			if (Directory.Exists (oldfile)) 
			{
				ImportFolder (oldfile, file, "Could not import all files with data. Do you want to continue?", ref success, ref scontinue);
				if (!success && !scontinue) return false;

				// Also reached when the user chose to continue after a failed import, so the
				// setting then points at a partly filled folder.
				Settings.Settings.DataFolder = file;
			}


			return true;
		}
		/// <summary>
		/// Returns false when the data folder lies under the program files directory, using a
		/// case-sensitive prefix match on the PROGRAMFILES value.
		/// </summary>
		public static bool CheckDataFolder () 
		{
			string programFiles = System.Environment.GetEnvironmentVariable("PROGRAMFILES");

			if (Settings.Settings.DataFolder.StartsWith(programFiles)) 
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// The folder is created under the application data permission alone; a denied creation is
		/// ignored.
		/// </summary>
		public static void MoveToDefault () 
		{
			FileIOPermission appDataPermission = new FileIOPermission(FileIOPermissionAccess.AllAccess, 
				SettingsBase.AppData);

			string newpath = ApplicationFiles.FolderFullPath ("Data");
			if (!Directory.Exists (newpath)) 
			{
				try 
				{
					appDataPermission.Assert ();
					Directory.CreateDirectory (newpath);
					CreateDataFolder (newpath);
				}
				catch (UnauthorizedAccessException) 
				{
				}
				finally 
				{
					FileIOPermission.RevertAssert ();
				}
			}

			if (Directory.Exists (Settings.Settings.DataFolder)) 
			{
				FileIOPermission oldAndNewFileIOPermissions = new FileIOPermission(FileIOPermissionAccess.AllAccess,
					new string[] {Settings.Settings.DataFolder, newpath});
				try 
				{
					oldAndNewFileIOPermissions.Assert ();
					string[] files = Directory.GetFiles (Settings.Settings.DataFolder);
					foreach (string file in files) 
					{
						try 
						{
							// The target is built with a literal backslash rather than
							// Path.Combine.
							File.Move (file, newpath + "\\" + Path.GetFileName (file));
						}
						catch (Exception) 
						{
							File.Copy (file, newpath + "\\" + Path.GetFileName (file), true);
						}
					}
				}
				// A file that could be neither moved nor copied keeps the old folder; the next start
				// moves the rest.
				catch (UnauthorizedAccessException) { return; }
				catch { return; }
				finally 
				{
					FileIOPermission.RevertAssert ();
				}
			}
			// Set even when creating the folder failed, since that error is swallowed above.
			Settings.Settings.DataFolder = newpath;
		}
	
		/// <summary>
		/// Creates missing parents first by recursing upward, asserting permission on each parent
		/// only while its child is created.
		/// </summary>
		public static void CreateDataFolder (string path) 
		{
			// Trimming matters: for a path ending in a backslash, GetDirectoryName would give the
			// same folder instead of its parent, so "C:\a\b\" becomes "C:\a\b" and the parent is
			// "C:\a".
			path = path.TrimEnd ('\\');

			if (!Directory.Exists (path)) 
			{
				CreateDataFolder (Path.GetDirectoryName (path));
				FileIOPermission filePermission = new FileIOPermission (FileIOPermissionAccess.AllAccess, Path.GetDirectoryName (path));
				try 
				{
					filePermission.Assert ();
					Directory.CreateDirectory (path);
				}
				finally 
				{
					FileIOPermission.RevertAssert ();
				}
			}
		}
	}
}
