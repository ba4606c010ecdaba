using System.Data;
using LabScheduler.DataAccessLayer;

namespace LabScheduler.BusinessLogicLayer {
	/// <summary>
	/// Business methods related to resource's properties
	/// </summary>
	public class PropertyBL : BaseBL {
		#region private const
		/// <summary>
		/// Nothing here checks property names for duplicates, unlike categories, reasons and
		/// resources.
		/// </summary>
		private const string PROPERTY_NAME_EMPTY = "Property name can't be empty";
		private const string PROPERTY_USED = "You have attempted to delete a property that is in use";
		#endregion

		/// <summary>
        /// Gets all the properties from the database
		/// </summary>
        /// <returns>A DataTable with properties</returns>
		public DataTable GetProperties() {
            string sqlGetProperties = "SELECT propertyId, categoryId, propertyName FROM property";
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetProperties);
			return ds.Tables[0];
		}

        /// <summary>
        /// Gets the data for a specific property
        /// </summary>
        /// <param name="propertyId">Property Id</param>
        /// <returns>A DataRow with the property data</returns>
        public DataRow GetProperty(int propertyId) {
			string sqlGetProperty = string.Format(
				"SELECT propertyId, categoryId, propertyName FROM property WHERE propertyId = {0}",
				propertyId);
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetProperty);
			// Throws when no property has this id.
			return ds.Tables[0].Rows[0];
		}

        /// <summary>
        /// Deletes a property from the database
        /// </summary>
        /// <param name="propertyId">Property Id</param>
        /// <returns></returns>
        public int DeleteProperty(int propertyId) {
			string sqlDeleteProperty = string.Format(
				"DELETE FROM property WHERE propertyId = {0}",
				propertyId);
			// Call CanDeleteProperty first; this delete does not check whether resources still use
			// the property.
			return DatabaseProxy.ExecuteCommand(sqlDeleteProperty);
		}

        /// <summary>
        /// Adds a new property to the database
        /// </summary>
        /// <param name="categoryId">Category Id in which property belongs to</param>
        /// <param name="propertyName">Name of the property</param>
        /// <returns></returns>
        public int InsertProperty(int categoryId, string propertyName) {
			string sqlInsertProperty = string.Format(
				"INSERT INTO property (categoryId, propertyName) VALUES ({0}, '{1}')",
				categoryId, EscapeSql(propertyName));
			return DatabaseProxy.ExecuteCommand(sqlInsertProperty);
		}

        /// <summary>
        /// Updates a property data
        /// </summary>
        /// <param name="propertyId">Property Id</param>
        /// <param name="categoryId">Category Id</param>
        /// <param name="propertyName">Property Name</param>
        /// <returns></returns>
        public int UpdateProperty(int propertyId, int categoryId, string propertyName) {
			string sqlUpdateProperty = string.Format(
				"UPDATE property SET categoryId = {1}, propertyName = '{2}' WHERE propertyId = {0}",
				propertyId, categoryId, EscapeSql(propertyName));
			return DatabaseProxy.ExecuteCommand(sqlUpdateProperty);
		}

        /// <summary>
        /// Checks if a property can be deleted, it can only be deleted if it is not used
        /// by any resource
        /// </summary>
        /// <param name="propertyId">Property Id</param>
        /// <returns>True if can be deleted, false otherwise</returns>
        public bool CanDeleteProperty(int propertyId) {
			string sqlCheckProperty = string.Format(
				"SELECT count(propertyId) FROM resourceProperty WHERE propertyId = {0}",
				propertyId);
			DataSet ds = DatabaseProxy.ExecuteDataSet(sqlCheckProperty);
			// The count is cast straight to int, so a provider returning another numeric type
			// throws.
			int count = (int)ds.Tables[0].Rows[0][0];
			if (count > 0) {
				this.AddError(new ErrorBL(PROPERTY_USED));
			}
			// Errors from earlier calls on this instance also make this false.
			return (this.NumberOfErrors == 0);
		}

        /// <summary>
        /// Checks if a new property is valid before save it to the database
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        /// <returns>True if the property is valid, false otherwise</returns>
        public bool IsValid(string propertyName) {
			// A null name passes this check.
			if (propertyName == string.Empty) {
				this.AddError(new ErrorBL(PROPERTY_NAME_EMPTY));
			}
			return (this.NumberOfErrors == 0);
		}
	}
}
