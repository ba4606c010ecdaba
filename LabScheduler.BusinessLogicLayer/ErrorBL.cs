using System.Collections.Generic;

namespace LabScheduler.BusinessLogicLayer {
    /// <summary>
    /// ErrorBL represents an error message found when validating the data
    /// </summary>
	public class ErrorBL {
		private string _message;

		public ErrorBL(string message) {
			_message = message;
		}
		public string Message {
			get {
				return _message;
			}
		}
	}

    /// <summary>
    /// Collection of ErrorBL
    /// </summary>
	public class ErrorBLCollection : System.Collections.CollectionBase  {
        /// <summary>
        /// Adds a error to the collection
        /// </summary>
        /// <param name="error">error to be added</param>
        /// <returns>Returns the position the error was added in the colletion</returns>
		public int Add(ErrorBL error) {
			// Returns the zero-based index, so the first error added returns 0.
			return base.List.Add(error);
		}

        /// <summary>
        /// Returns a copy of the ErrorBLCollection
        /// </summary>
        /// <returns>A new ErrorBLCollection holding the same errors</returns>
		public ErrorBLCollection Clone() {
			ErrorBLCollection result = new ErrorBLCollection();
			// The copy is shallow: both collections hold the same ErrorBL objects.
			foreach (ErrorBL errorBL in base.List) {
				result.Add(errorBL);
			}
			return result;
		}
	}
}
