/*
 * Keeps user accounts in an XML-serializable list that is read from and written to a file through
 * PELVAVIOFile. Load reads the list, and if reading fails while no file exists, it writes a new
 * file holding a single admin account and returns that. IndexOfUserName matches logins without
 * regard to case, and PasswordChecking uses it to find the account before asking that account to
 * check the password.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using NewCustomerApplication.Tools.Accounts;

namespace NewCustomerApplication.Tools.Accounts
{
	/// <summary>
	/// Summary description for UserAccountList.
	/// </summary>
	public class UserAccountList
	{
		/// <summary>
		/// These attributes make the XmlSerializer write each entry as a UserAccount element,
		/// because an ArrayList holds untyped objects.
		/// </summary>
		[XmlArray]
		[XmlArrayItem(typeof(UserAccount))]
		public ArrayList accounts = new ArrayList();

		

		public static UserAccountList Load(string fileName)
		{
            CustomerClasses.PELVAVIOFile.PELVAVIOFile fileInfo = new CustomerClasses.PELVAVIOFile.PELVAVIOFile(fileName, new UserAccountList());
			UserAccountList returnValue = null;
			try
			{
				// The "as" cast yields null if the file holds some other type, so Load can return
				// null.
				returnValue = fileInfo.ReadObjectFromFile() as UserAccountList;
			}
			catch
			{
				// A file that exists but cannot be read keeps its accounts: the error goes to the caller.
				if (System.IO.File.Exists(fileName))
					throw;
				//no account file yet: create a new account file for this user inwhich means user is admin
                UserAccount newUser = new UserAccount("", "", "Admin", "", UserAccount.Type.Admin);
				UserAccountList newUserAccountList = new UserAccountList();
				newUserAccountList.accounts.Add(newUser);
				newUserAccountList.Save(fileName);
				return newUserAccountList;
			}

			return returnValue;
		}


		public void AddAccount(UserAccount account)
		{
			accounts.Add(account);
		}

		public void Save(string fileName)
		{
            CustomerClasses.PELVAVIOFile.PELVAVIOFile fileInfo = new CustomerClasses.PELVAVIOFile.PELVAVIOFile(fileName, this);
			fileInfo.WriteObjectToFile();
		}


		public int IndexOfUserName(string UN)
		{
			for (int i = 0; i < accounts.Count; i++)
			{
				if ((accounts[i] as UserAccount).Login.ToLower() == UN.ToLower())
				{
					return i;
				}
			}
			// A result of -1 means no login matched; RemoveAt ignores it, as it ignores any index
			// out of range.
			return -1;
		}

		public void RemoveAt(int index)
		{
			if (index >= accounts.Count || index < 0)
			{
				return;
			}
			accounts.RemoveAt(index);
		}



		public bool PasswordChecking(string UN, string PW)
		{
			int indexOfLogin = IndexOfUserName(UN);
			if (indexOfLogin < 0)
			{
				return false;
			}

			return (accounts[indexOfLogin] as UserAccount).IsPassword(PW);
		}
	}
}
