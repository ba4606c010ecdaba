/*
 * Reads, writes and validates rows of the [user] table through DatabaseProxy, passing text fields
 * through EscapeSql before putting them into SQL. Login returns null when no row matches, while
 * GetUser throws for an unknown id. IsValid and CanBeDeleted add ErrorBL entries through the
 * inherited AddError and succeed when NumberOfErrors is zero. The insert, update and delete
 * methods do no checks and return ExecuteCommand's result.
 */
using System;
using System.Data;
using LabScheduler.DataAccessLayer;

namespace LabScheduler.BusinessLogicLayer
{
    public class UserBL: BaseBL
    {
        public const string CONFIRM_DELETE_USER = "Are you sure you want to delete user '{0}'?";
        private const string USER_NAME_EMPTY = "User name can't be empty";
        private const string USER_ALREADY_EXISTS = "There is a user with this name. Please choose another user name";
        private const string USER_USED = "You are not allowed to delete this user as it is already used in the application";
	
        public UserBL()
        {
        }

        public DataTable GetUsers()
        {
            string sql = "SELECT userId, userName, pass, title, phone, mail, isAdmin FROM [user]";
            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);
            return ds.Tables[0];
        }
	
        public User GetUser(int userId)
        {
            string sql = string.Format("SELECT userId, userName, pass, title, phone, mail, isAdmin FROM [user] WHERE userId = {0}", userId);
            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);
            return new User(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Compares name and pass as stored, and builds the user from the first matching row.
        /// </summary>
        public User Login(string userName, string pass)
        {
            User user = null;
            
            string sql = string.Format("SELECT userId, userName, pass, title, phone, mail, isAdmin FROM [user] WHERE userName = '{0}' AND pass = '{1}'", EscapeSql(userName), EscapeSql(pass));
            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);
            
            if (ds.Tables[0].Rows.Count > 0)
            {
                user = new User(ds.Tables[0].Rows[0]);
            }
            
            return user;
        }

        public int InsertUser(string userName, string pass, string title, string phone, string mail, bool isAdmin)
        {
            string sql = "INSERT INTO [user](userName, pass, title, phone, mail, isAdmin) VALUES('{0}', '{1}', '{2}', '{3}', '{4}', {5} )";
            // isAdmin is written as 1 or 0 rather than a boolean literal.
            sql = string.Format(sql, EscapeSql(userName), EscapeSql(pass), EscapeSql(title), EscapeSql(phone), EscapeSql(mail), isAdmin ? 1 : 0);
            return DatabaseProxy.ExecuteCommand(sql); 
        }

        public int UpdateUser(int userId, string userName, string pass, string title, string phone, string mail, bool isAdmin)
        {
            // {0} is the userId in WHERE; the SET values start at {1}, in the same order as the
            // arguments.
            string sql = "UPDATE [user] SET userName = '{1}', pass = '{2}', title = '{3}', phone = '{4}', mail = '{5}', isAdmin = {6} WHERE userId = {0} ";
            sql = string.Format(sql, userId, EscapeSql(userName), EscapeSql(pass), EscapeSql(title), EscapeSql(phone), EscapeSql(mail), isAdmin ? 1 : 0);
            return DatabaseProxy.ExecuteCommand(sql);
        }

        public int DeleteUser(int userId)
        {
            string sql = string.Format("DELETE FROM [user] WHERE userId = {0} ", userId); 
            return DatabaseProxy.ExecuteCommand(sql);
        }

        /// <summary>
        /// Only an exactly empty userName and a name clash are rejected; the other arguments are
        /// not examined.
        /// </summary>
        public bool IsValid(int userId, string userName, string pass, string title, string phone, string mail, bool isAdmin)
        {
            if (userName == string.Empty)
            {
                this.AddError(new ErrorBL(USER_NAME_EMPTY)); 
            }

            // Runs even when the name is empty, so both errors can be reported together.
            if (IsDuplicate(userId, userName))
            {
                this.AddError(new ErrorBL(USER_ALREADY_EXISTS));
            }

            return NumberOfErrors == 0;
        }

        /// <summary>
        /// A user who owns any schedule cannot be deleted. The count is read through ToString and
        /// int.Parse, so it works whatever numeric type the provider returns for COUNT.
        /// </summary>
        public bool CanBeDeleted(int userId)
        {
            string sql = string.Format("SELECT COUNT(scheduleId) FROM schedule WHERE userId = {0} ", userId); 
            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);
            int numberOfSchedules = int.Parse(ds.Tables[0].Rows[0][0].ToString());

            if (numberOfSchedules > 0)
            {
                this.AddError(new ErrorBL(USER_USED));
            }

            return NumberOfErrors == 0;
        }
	
        public bool IsDuplicate(int userId, string userName)
        {
            // Excluding userId lets an update keep the user's current name without counting itself
            // as a duplicate.
            string sql = string.Format("SELECT COUNT(userId) FROM [user] WHERE userId <> {0} AND userName = '{1}'", userId, EscapeSql(userName));
            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);
            int numberOfUsers = int.Parse(ds.Tables[0].Rows[0][0].ToString());
            return (numberOfUsers > 0);
        }
    }
}
