using System;
using System.Data;
using LabScheduler.DataAccessLayer;
using LabScheduler.Utils;

namespace LabScheduler.BusinessLogicLayer {
	/// <summary>
	/// Business methods related to resources
	/// </summary>
	public class ResourceBL : BaseBL {
		#region private consts
		private const string RESOURCE_NAME_EMPTY = "Resource Name can't be empty";
		private const string RESOURCE_USED = "You have attempted to delete a resource that has been scheduled for use";
		private const string RESOURCE_ALREADY_EXISTS = "There is another resource with this name. Please use another name for this resource";
		#endregion


		/// <summary>
		/// Returns the count of resources
		/// </summary>
		/// <returns>Number of resources</returns>
		public int GetResourceCount() {
			// Loads every resource row just to count them.
			DataTable dt = this.GetResources();
			return dt.Rows.Count;
		}

		/// <summary>
        /// Gets all the resources from the database
		/// </summary>
        /// <returns>A DataTable with resources</returns>
		public DataTable GetResources() {
			string sqlGetResources = "SELECT resourceId, categoryId, resourceName FROM resource";
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetResources);
			return ds.Tables[0];
		}

        /// <summary>
        /// Gets the data for a specific resource in the database
        /// </summary>
        /// <param name="resourceId">Resource Id</param>
        /// <returns>A DataRow with the resource data</returns>
        public DataRow GetResource(int resourceId) {
			string sqlGetResource = string.Format(
			"SELECT R.resourceId, R.resourceName, C.categoryId, C.categoryName FROM resource R INNER JOIN category C on C.categoryId = R.categoryId WHERE resourceId = {0}",
			resourceId);
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetResource);
			// The inner join means a resource whose category is missing returns no row and Rows[0]
			// throws.
			return ds.Tables[0].Rows[0];
		}

        /// <summary>
        /// Gets all properties for a specific category
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <returns>A PropertyCollection with the properties</returns>
        public PropertyCollection GetProperties(int categoryId) {
			string sqlGetProperties = string.Format(
				"SELECT propertyId, propertyName FROM property WHERE categoryId = {0}",
				categoryId);
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetProperties);
			PropertyCollection properties = new PropertyCollection();
			Property aProperty;
			foreach(DataRow row in ds.Tables[0].Rows) {
				// Values start empty; these are the category's property definitions, not a
				// resource's values.
				aProperty = new Property(Convert.ToInt32(row["PropertyId"].ToString()), row["PropertyName"].ToString(),
					string.Empty);
				properties.Add(aProperty);
			}
			return properties;
		}

        /// <summary>
        /// Gets the Properties for a specific resource
        /// </summary>
        /// <param name="resourceId">Resource Id</param>
        /// <returns>A PropertyCollection with the properties</returns>
        public PropertyCollection GetResourceProperties(int resourceId) {
			string sqlGetResourceProperties = string.Empty;
            // Each supported database type gets its own query text; any other value leaves the SQL
            // empty.
            DatabaseType dbType = DatabaseSettingsReader.DatabaseType;
            switch (dbType) {
                case DatabaseType.SqlServer:
                    // The first part returns properties that have a stored value for the resource;
                    // the UNION adds the resource's category properties with no value row, giving
                    // them NULL.
                    sqlGetResourceProperties = string.Format("SELECT Property.PropertyId, Property.PropertyName, ResourceProperty.PropertyValue FROM (Category INNER JOIN Property ON Category.CategoryId = Property.CategoryId) left JOIN ResourceProperty ON Property.PropertyId = ResourceProperty.PropertyId WHERE (((ResourceProperty.ResourceId)= {0})) UNION SELECT propertyId, propertyName, NULL FROM property WHERE categoryId = (SELECT categoryId FROM resource WHERE resourceId = {0}) AND propertyId NOT IN (SELECT propertyId FROM resourceproperty WHERE resourceId = {0})",
                        resourceId);
                    break;
                case DatabaseType.MicrosoftAccess:
                    // Same result as the SQL Server query, written with a RIGHT JOIN for Access.
                    sqlGetResourceProperties = string.Format(
                        "SELECT P.propertyId, P.propertyName, RP.propertyValue FROM category C " +
                            "INNER JOIN property P ON P.categoryId = C.CategoryId " +
                            "RIGHT JOIN resourceProperty RP ON RP.propertyId = P.propertyId " +
                            "WHERE RP.resourceID = {0} " +
                            "UNION SELECT propertyId, propertyName, NULL FROM property WHERE categoryId = (SELECT categoryId FROM resource WHERE resourceId = {0}) AND propertyId NOT IN (SELECT propertyId FROM resourceproperty WHERE resourceId = {0})",
                        resourceId);
                    break;
            }
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetResourceProperties);
			PropertyCollection properties = new PropertyCollection();
			Property aProperty;
			foreach(DataRow row in ds.Tables[0].Rows) {
				aProperty = new Property(Convert.ToInt32(row["PropertyId"].ToString()), row["PropertyName"].ToString(),
					row["PropertyValue"].ToString());
				properties.Add(aProperty);
			}
			return properties;
		}
		
        /// <summary>
        /// Retrievies the resources properties from the database
        /// </summary>
        /// <returns>A DataTable with resources properties</returns>
        public DataTable GetResourcesProperties() {
			string sqlGetResourcesProperties = "SELECT P.propertyId, P.propertyName, RP.ResourceId, RP.PropertyValue "
				+ "FROM property\t"
				+ "P INNER JOIN ResourceProperty RP on RP.propertyId = P.PropertyId ";
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetResourcesProperties);
			return ds.Tables[0];
		}

        /// <summary>
        /// Adds a new resource to the database.
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <param name="resourceName">Resource Name</param>
        /// <param name="properties">Properties for this resource</param>
        public void InsertResource(int categoryId, string resourceName, PropertyCollection properties) {
			string sqlInsertResource = 
			string.Format("INSERT INTO resource(categoryId, resourceName) VALUES ({0}, '{1}')"
				, categoryId, EscapeSql(resourceName));

			DatabaseProxy.ExecuteCommand(sqlInsertResource);

			// The new id is taken as the largest resourceId, which holds only if no other insert
			// runs between these two statements.
			string sqlGetResourceId = "SELECT max(resourceId) FROM resource";
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetResourceId);
			int resourceId = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());

			// Property values are written only after the resource row exists and its id is known.
			UpdateResourceProperties(resourceId, properties);
		}

        /// <summary>
        /// Updates a specific resource
        /// </summary>
        /// <param name="resourceId">Resource Id</param>
        /// <param name="categoryId">Category Id</param>
        /// <param name="resourceName">Resource Name</param>
        /// <param name="properties">Properties for this resource</param>
        public void UpdateResource(int resourceId, int categoryId, string resourceName, PropertyCollection properties) {
			string sqlUpdateResource =
			string.Format("UPDATE resource SET categoryId = {1}, resourceName = '{2}' WHERE resourceId = {0}"
				, resourceId, categoryId, EscapeSql(resourceName));

			DatabaseProxy.ExecuteCommand(sqlUpdateResource);

			// Every stored property value is replaced by the given collection, not merged with it.
			UpdateResourceProperties(resourceId, properties);
		}

        /// <summary>
        /// Deletes a specific resource from the database
        /// </summary>
        /// <param name="resourceId">Resource Id</param>
        public void DeleteResource(int resourceId) {
			// Property values go first so no resourceProperty rows are left pointing at a deleted
			// resource.
			string sqlDeleteResourceProperties = 
			string.Format("DELETE from resourceProperty WHERE resourceId = {0}",
				resourceId);
			DatabaseProxy.ExecuteCommand(sqlDeleteResourceProperties);

			string sqlDeleteResource = 
			string.Format("DELETE FROM resource WHERE resourceId = {0}",
				resourceId);
			DatabaseProxy.ExecuteCommand(sqlDeleteResource);
		}

        /// <summary>
        /// Checks if the resource is valid before saving it
        /// </summary>
        /// <param name="resourceId">Resource Id</param>
        /// <param name="resourceName">Resource Name</param>
        /// <returns>True if the resource is valid, false otherwise</returns>
        public bool IsValid(int resourceId, string resourceName) {
			// A null name is not refused here.
			if (resourceName == string.Empty) {
				this.AddError(new ErrorBL(RESOURCE_NAME_EMPTY));
			}
			// The duplicate check runs even when the name is empty.
			if (IsResourceAlreadyExists(resourceId, resourceName)) {
				this.AddError(new ErrorBL(RESOURCE_ALREADY_EXISTS));
			}
			return (this.NumberOfErrors == 0);
		}

        /// <summary>
        /// Checks if a specific resource can be deleted, if it is used in some scheduling, 
        /// it can not be deleted
        /// </summary>
        /// <param name="resourceId">Resource Id</param>
        /// <returns>True if the resource can be deleted, false otherwise</returns>
        public bool CanDeleteResource(int resourceId) {
			// Any schedule for this resource blocks deletion; DeleteResource itself does not
			// check.
			string sqlCheckDelete = 
			string.Format("SELECT COUNT(scheduleId) FROM schedule WHERE resourceId = {0}",
				resourceId);
			DataSet ds = DatabaseProxy.ExecuteDataSet(sqlCheckDelete);
			// The cast to int throws if COUNT is returned as another numeric type.
			int count = (int)ds.Tables[0].Rows[0][0];
			if (count > 0) {
				this.AddError(new ErrorBL(RESOURCE_USED));
			}
			return (this.NumberOfErrors == 0);
		}

        /// <summary>
        /// Deletes all values for the resource and then inserts one row per property; an empty
        /// collection leaves the resource with no values.
        /// </summary>
        private void UpdateResourceProperties(int resourceId, PropertyCollection properties) {
			string sqlDelete = 
			string.Format("DELETE FROM resourceProperty WHERE resourceId = {0}"
				, resourceId);
			DatabaseProxy.ExecuteCommand(sqlDelete);

			foreach (Property property in properties) {
				string sqlInsert = string.Format(
					"INSERT INTO resourceProperty(resourceId, propertyId, propertyValue) VALUES({0}, {1}, '{2}')",
					resourceId, property.Id, EscapeSql(property.Value));
				DatabaseProxy.ExecuteCommand(sqlInsert);
			}
		}
		private bool IsResourceAlreadyExists(int resourceId, string resourceName) {
			string sqlIsResourceAlreadyExists = 
			string.Format("SELECT COUNT(resourceId) FROM resource WHERE resourceId <> {0} AND resourceName = '{1}'",
				resourceId, EscapeSql(resourceName));
			DataSet ds = DatabaseProxy.ExecuteDataSet(sqlIsResourceAlreadyExists);
			int count = int.Parse(ds.Tables[0].Rows[0][0].ToString());
			return (count > 0);
		}
	}
}
