using System.Data;
using LabScheduler.DataAccessLayer;

namespace LabScheduler.BusinessLogicLayer {
	/// <summary>
	/// Business methods related to resource categories
	/// </summary>
	public class CategoryBL : BaseBL {
		#region private const
		private const string CATEGORY_NAME_EMPTY = "CategoryName can't be empty!";
		private const string CATEGORY_USED = "You have attempted to delete a category that is in use";
		private const string CATEGORY_ALREADY_EXIST = "There is already a category with this name. Please use another category name";
		#endregion

		/// <summary>
        /// Returns the data for the category, resources and properties tables
		/// </summary>
        /// <returns>A DataSet with category, resource and property tables</returns>
		public DataSet GetCategoriesResourcesProperties() {
			// Each table is renamed before copying so the DataSet holds Category, Resource and
			// Property by those names.
			DataTable categories = this.GetCategories();
			categories.TableName = "Category";
			DataTable resources = new ResourceBL().GetResources();
			resources.TableName = "Resource";
			DataTable properties = new ResourceBL().GetResourcesProperties();
			properties.TableName = "Property";
			DataSet tempDs = new DataSet();
			tempDs.Tables.Add(categories.Copy());
			tempDs.Tables.Add(resources.Copy());
			tempDs.Tables.Add(properties.Copy());
			// Adding a relation makes the child column reference the parent; a resource whose
			// CategoryId has no category row makes Relations.Add throw.
			DataRelation categoryResourceRelation = new DataRelation("CategoryResourceRelation",
				tempDs.Tables[0].Columns["CategoryId"], tempDs.Tables[1].Columns["CategoryId"]);
			tempDs.Relations.Add(categoryResourceRelation);
			// Properties are tied to resources by ResourceId, so a property row whose resource is
			// missing fails the same way.
			DataRelation resourcePropertyRelation = new DataRelation("ResourcePropertyRelation",
				tempDs.Tables[1].Columns["ResourceId"], tempDs.Tables[2].Columns["ResourceId"]);
			tempDs.Relations.Add(resourcePropertyRelation);
			return tempDs;
		}
		/// <summary>
        /// Returns the data for the category and resources tables
		/// </summary>
        /// <returns>A DataSet containing categories and resources</returns>
		public DataSet GetCategoriesResources() {
			// Same tables and relation as GetCategoriesResourcesProperties, without the property
			// table.
			DataTable categories = this.GetCategories();
			categories.TableName = "Category";
			DataTable resources = new ResourceBL().GetResources();
			resources.TableName = "Resource";
			DataSet tempDs = new DataSet();
			tempDs.Tables.Add(categories.Copy());
			tempDs.Tables.Add(resources.Copy());
			DataRelation categoryResourceRelation = new DataRelation("CategoryResourceRelation",
				tempDs.Tables[0].Columns["CategoryId"], tempDs.Tables[1].Columns["CategoryId"]);
			tempDs.Relations.Add(categoryResourceRelation);
			return tempDs;
		}

        /// <summary>
        /// Returns the category data from the database
        /// </summary>
        /// <returns>A DataTable with categories</returns>
        public DataTable GetCategories() {
            string sqlGetCategories = "SELECT categoryId, categoryName FROM category";
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetCategories);
            return ds.Tables[0];
        }

        /// <summary>
        /// Gets the data from the database for a specified category
        /// </summary>
        /// <param name="categoryId">Id of the category</param>
        /// <returns>A DataRow with category data</returns>
        public DataRow GetCategory(int categoryId) {
			string sqlGetCategory = string.Format(
				"SELECT categoryId, categoryName FROM category WHERE categoryId = {0}",
				categoryId);
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlGetCategory);
			// Throws if no category has this id, since Rows[0] does not exist.
			return ds.Tables[0].Rows[0];
		}

        /// <summary>
        /// Adds a new category to the database
        /// </summary>
        /// <param name="categoryName">Category Name to be added to the database</param>
        /// <returns></returns>
        public int InsertCategory(string categoryName) {
			string sqlInsertCategory = string.Format(
				"INSERT INTO category(categoryName) VALUES ('{0}')",
				EscapeSql(categoryName));
			return DatabaseProxy.ExecuteCommand(sqlInsertCategory);
		}

        /// <summary>
        /// Updates a specific category
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <param name="categoryName">New Category name</param>
        /// <returns></returns>
        public int UpdateCategory(int categoryId, string categoryName) {
			string sqlUpdateCategory = string.Format(
				"UPDATE category SET categoryName = '{1}' WHERE categoryId = {0}",
				categoryId, EscapeSql(categoryName));
			return DatabaseProxy.ExecuteCommand(sqlUpdateCategory);
		}

        /// <summary>
        /// Deletes a category from the database
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <returns></returns>
        public int DeleteCategory(int categoryId) {
			string sqlDeleteCategory = string.Format(
				"DELETE FROM category WHERE categoryId = {0} ",
				categoryId);
			return DatabaseProxy.ExecuteCommand(sqlDeleteCategory);
		}
        /// <summary>
        /// Validates the category before saving it
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <param name="categoryName">Category Name to be validated</param>
        /// <returns>True if the category is valid, false otherwise</returns>
        public bool IsValid(int categoryId, string categoryName) {
			// A null name passes this check; only the empty string is refused.
			if (categoryName == string.Empty) {
				this.AddError(new ErrorBL(CATEGORY_NAME_EMPTY));
			}
			// Runs even when the name is empty, so both errors can be reported together.
			if (IsCategoryAlreadyExist(categoryId, categoryName)) {
				this.AddError(new ErrorBL(CATEGORY_ALREADY_EXIST));
			}
			// Errors already pending from an earlier call on this instance also make the result
			// false.
			return (this.NumberOfErrors == 0);
		}

        /// <summary>
        /// Checks if the category is not being used, so it can be deleted
        /// </summary>
        /// <param name="categoryId">Category Id</param>
        /// <returns>True if the category can be deleted, false otherwise</returns>
        public bool CanDeleteCategory(int categoryId) {
            string sqlCheckDelete = string.Format("SELECT count(resourceId) FROM resource WHERE categoryId = {0}", categoryId);
            DataSet ds = DatabaseProxy.ExecuteDataSet(sqlCheckDelete);
            // The direct cast to int throws if the provider returns the count as another numeric
            // type.
            int count = (int)ds.Tables[0].Rows[0][0];
            if (count > 0) {
                this.AddError(new ErrorBL(CATEGORY_USED));
            }
            return (this.NumberOfErrors == 0);
		}

        private bool IsCategoryAlreadyExist(int categoryId, string categoryName) {
            string sqlIsCategoryAlreadyExists = string.Format(
                "SELECT COUNT(*) FROM category WHERE categoryId <> {0} AND categoryName = '{1}'",
                categoryId, EscapeSql(categoryName));
			DataSet ds = DatabaseProxy.ExecuteDataSet(sqlIsCategoryAlreadyExists);
			// Parsing the text form accepts whatever numeric type the provider returns for COUNT.
			int count = int.Parse(ds.Tables[0].Rows[0][0].ToString());
			return (count > 0);
		}
	}
}
