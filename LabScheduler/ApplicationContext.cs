/*
 * Holds the logged-in user in one static slot that any code can read or replace.
 */
using LabScheduler.BusinessLogicLayer;

namespace LabScheduler
{
	public class ApplicationContext
	{
		private ApplicationContext()
		{}

		private static User _currentUser;
		
		public static User CurrentUser
		{
			get { return _currentUser; }
			set { _currentUser = value; }
		}
	}
}
