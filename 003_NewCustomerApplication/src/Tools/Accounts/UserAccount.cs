namespace NewCustomerApplication.Tools.Accounts  
{  
    public class UserAccount
    {
        /// <summary>
        /// Explicit values keep Operator as 0 and Admin as 1, so a default-constructed account is
        /// Operator.
        /// </summary>
        public enum Type { Operator = 0, Admin=1}
        public string FirstName;
        public string LastName;
        public string Login;
        /// <summary>
        /// A salted hash of the password ("salt:hash", Base64), never the password itself; a value
        /// without the salt is a password kept by an earlier version, compared as it is.
        /// </summary>
        public string Password;
        /// <summary>
        /// Plain public fields; the getters below return the same values and add no checks.
        /// </summary>
        public Type accountType;
        public UserAccount()
        {}

        /// <summary>
        /// Parameters map in order to first name, last name, login, password and account type.
        /// </summary>
        public UserAccount(string FN, string LN, string L, string Pw, Type aT){
            FirstName = FN;
            LastName = LN;
            Login = L;
            Password = HashPassword(Pw, NewSalt());
            accountType = aT;
        }

        /// <summary>True when the password matches the stored one.</summary>
        public bool IsPassword(string password)
        {
            // The Base64 of a 16-byte salt has 24 characters.
            return Password.IndexOf(':') != 24 ? Password == password : Password == HashPassword(password, Password.Substring(0, 24));
        }

        static string NewSalt()
        {
            byte[] salt = new byte[16];
            using (var random = System.Security.Cryptography.RandomNumberGenerator.Create())
                random.GetBytes(salt);
            return System.Convert.ToBase64String(salt);
        }

        static string HashPassword(string password, string salt)
        {
            using (var hash = new System.Security.Cryptography.Rfc2898DeriveBytes(password ?? "", System.Convert.FromBase64String(salt), 10000))
                return salt + ":" + System.Convert.ToBase64String(hash.GetBytes(32));
        }

        public string GetFirstName(){return FirstName;}
        public string GetLastName(){return LastName;}
        public string GetLogin() { return Login; }
        public string GetPassword() { return Password; }
        public Type GetAccountType() { return accountType; }
    }
}
