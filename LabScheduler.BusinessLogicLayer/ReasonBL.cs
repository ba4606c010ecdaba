using System.Data;
using LabScheduler.DataAccessLayer;

namespace LabScheduler.BusinessLogicLayer {
	/// <summary>
    /// Business methods related to schedulings reasons
	/// </summary>
	public class ReasonBL : BaseBL {
		#region public consts
        /// <summary>
        /// Format string for the UI; {0} takes the reason name.
        /// </summary>
        public const string CONFIRM_DELETE_REASON = "Are you sure you want to delete '{0}' reason?";
		#endregion

		#region private consts
		private const string REASON_NAME_EMPTY = "Reason name can't be empty";
		private const string REASON_NAME_UNIQUE = "There is another reason with this name. Please choose another.";
		/// <summary>
		/// Shown when a reason is still referenced by schedules.
		/// </summary>
		private const string REASON_USED =	"Can't delete this resource as it is used in some schedulings";
		#endregion

        /// <summary>
        /// Gets all reasons from the database
        /// </summary>
        /// <returns>A DataTable with reasons</returns>
        public DataTable GetReasons() {
            string sqlGetReasons = "SELECT reasonId, reasonName FROM reason ";
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetReasons);
            return ds.Tables[0];
        }

        /// <summary>
        /// Gets the data for a specific reason
        /// </summary>
        /// <param name="reasonId">Reason Id</param>
        /// <returns>A DataRow with reason's data</returns>
        public DataRow GetReason(int reasonId) {
			string sqlGetReason = string.Format(
				"SELECT reasonId, reasonName FROM reason WHERE reasonId = {0}",
				reasonId);
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetReason);
			// Throws when no reason has this id.
			return ds.Tables[0].Rows[0];
		}

        /// <summary>
        /// Adds a new reason to the database
        /// </summary>
        /// <param name="reasonName">Reason Name</param>
        /// <returns></returns>
        public int InsertReason(string reasonName) {
			string sqlInsertReason = string.Format(
				"INSERT INTO reason(reasonName) VALUES ('{0}') ",
				EscapeSql(reasonName));
			return DatabaseProxy.ExecuteCommand(sqlInsertReason);
		}

        /// <summary>
        /// Updates a reason data
        /// </summary>
        /// <param name="reasonId">Reason Id</param>
        /// <param name="reasonName">New Reason Name</param>
        /// <returns>Returns the number of rows affected by the statment</returns>
        public int UpdateReason(int reasonId, string reasonName) {
			string sqlUpdateReason = string.Format(
				"UPDATE reason SET reasonName = '{1}' WHERE reasonId = {0}",
				reasonId, EscapeSql(reasonName));
			return DatabaseProxy.ExecuteCommand(sqlUpdateReason);
		}

        /// <summary>
        /// Deletes a reason from the database
        /// </summary>
        /// <param name="reasonId">Reason Id</param>
        /// <returns></returns>
        public int DeleteReason(int reasonId) {
			string sqlDeleteReason = string.Format(
				"DELETE FROM reason WHERE reasonId = {0}", 
				reasonId);
			// Call CheckDelete first; this delete does not check for schedules still using the
			// reason.
			return DatabaseProxy.ExecuteCommand(sqlDeleteReason);
		}

        /// <summary>
        /// Checks if the reason can be deleted before doing it
        /// </summary>
        /// <param name="reasonId">Reason Id</param>
        /// <returns>True if can be deleted, false otherwise</returns>
        public bool CheckDelete(int reasonId) {
			if (IsReasonUsed(reasonId)) {
				this.AddError(new ErrorBL(REASON_USED));
			}
			return (this.NumberOfErrors == 0);
		}

        /// <summary>
        /// Checks if the reason is valid before saving it to the database
        /// </summary>
        /// <param name="reasonId">Reason Id</param>
        /// <param name="reasonName">Reason Name</param>
        /// <returns>True if the reason is valid, false otherwise</returns>
        public bool IsValid(int reasonId, string reasonName) {
			// A null name is not refused here.
			if (reasonName == string.Empty) {
				this.AddError(new ErrorBL(REASON_NAME_EMPTY));
			}
			// Runs even for an empty name, so both messages can appear.
			if (ExistsReason(reasonId, reasonName)) {
				this.AddError(new ErrorBL(REASON_NAME_UNIQUE));
			}
			return (this.NumberOfErrors == 0);
		}

        private bool ExistsReason(int reasonId, string reasonName) {
			string sqlExistsReason = string.Format(
				"SELECT COUNT(reasonId) FROM reason WHERE reasonId <> {0} AND reasonName = '{1}' ",
				reasonId, EscapeSql(reasonName));
			DataSet ds = DatabaseProxy.ExecuteDataSet(sqlExistsReason);
			// The cast to int throws if COUNT comes back as another numeric type.
			return ((int)ds.Tables[0].Rows[0][0] > 0);
		}

        private bool IsReasonUsed(int reasonId) {
			string sqlIsReasonUsed = string.Format(
				"SELECT COUNT(reasonId) FROM schedule WHERE reasonId = {0}  ",
				reasonId);
			DataSet ds = DatabaseProxy.ExecuteDataSet(sqlIsReasonUsed);
			int count = (int)ds.Tables[0].Rows[0][0];
			return (count > 0);
		}
	}
}
