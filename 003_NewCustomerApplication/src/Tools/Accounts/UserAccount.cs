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
            Password = Pw;
            accountType = aT;
        }

        public string GetFirstName(){return FirstName;}
        public string GetLastName(){return LastName;}
        public string GetLogin() { return Login; }
        public string GetPassword() { return Password; }
        public Type GetAccountType() { return accountType; }
    }
}
