using System;

namespace LabScheduler.BusinessLogicLayer {
    /// <summary>
    /// Base for the business classes; validation methods add errors here and report success only
    /// while none are pending.
    /// </summary>
    public class BaseBL {
        #region private vars
		private ErrorBLCollection _errors;
        #endregion

        /// <summary>
        /// BaseBL Constructor, creates a new ErrorBLCollection used to store the
        /// errors found in the Business Rules
        /// </summary>
		public BaseBL() {
			_errors = new ErrorBLCollection();
		}

        /// <summary>
        /// Returns the errors found in the Business Logic as a ErrorBLCollection.
        /// After the returning, the internal errors buffer is cleared
        /// </summary>
		public ErrorBLCollection Errors {
			get {
				// A copy is handed out before clearing, so reading Errors twice returns the errors
				// once and then an empty collection.
				ErrorBLCollection temp = _errors.Clone();
				_errors.Clear();
				return temp;
			}
		}

        /// <summary>
        /// Returns the number of errors stored in the internal ErrorBLCollection
        /// </summary>
        protected int NumberOfErrors {
            get {
                return _errors.Count;
            }
        }

        /// <summary>
        /// Adds a error to the internal ErrorBLCollection
        /// </summary>
        /// <param name="error">error to be added</param>
        /// <returns>Returns the position the error was added in the colletion</returns>
		protected int AddError(ErrorBL error) {
			return _errors.Add(error);
		}

        /// <summary>
        /// Doubles the single quotes of a value so it can be placed inside a SQL string literal
        /// </summary>
        /// <param name="value">value to be escaped</param>
        /// <returns>The escaped value</returns>
        protected static string EscapeSql(string value) {
            if (value == null) {
                return null;
            }
            // Example: O'Brien becomes O''Brien, which the database reads back as one quote inside
            // the literal.
            return value.Replace("'", "''");
        }
	}
}
