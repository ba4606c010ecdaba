/*
 * Copies one user's columns out of a DataRow when constructed; after that, each property returns
 * the stored value, so later edits to the row are not seen.
 */
using System.Data;

namespace LabScheduler.BusinessLogicLayer {
    public class User {
        private int _userId;
        private string _userName;
        private string _pass;
        private string _title;
        private string _phone;
        private string _mail;
        private bool _isAdmin;

        /// <summary>
        /// Every column is read through ToString, so a DBNull column becomes an empty string;
        /// userId must parse as an integer and isAdmin as True or False, otherwise int.Parse or
        /// bool.Parse throws.
        /// </summary>
        public User(DataRow row) {
            _userId = int.Parse(row["userId"].ToString());
            _userName = row["UserName"].ToString();
            _pass = row["Pass"].ToString();
            _title = row["Title"].ToString();
            _phone = row["Phone"].ToString();
            _mail = row["Mail"].ToString();
            _isAdmin = bool.Parse(row["isAdmin"].ToString());
        }

        public int UserId {
            get {
                return _userId;
            }
        }


        public string UserName {
            get {
                // "None" is returned only when the stored name is null; an empty UserName column
                // yields an empty string instead.
                string ret = string.Empty;
                if (_userName == null) {
                    ret = "None";
                } else {
                    ret = _userName;
                }
                return ret;
            }
        }


        public string Pass {
            get {
                return _pass;
            }
        }


        public string Title {
            get {
                return _title;
            }
        }


        public string Phone {
            get {
                return _phone;
            }
        }


        public string Mail {
            get {
                return _mail;
            }
        }

        public bool IsAdmin {
            get {
                return _isAdmin;
            }
        }
    }
}
