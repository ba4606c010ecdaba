/*
 * Selects whether an edit form inserts a new record or updates one.
 */
namespace LabScheduler
{
	public enum EditFormType
	{
		Insert = 0,
		Update = 1
	}
}
