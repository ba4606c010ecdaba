/*
 * Signature for events that report a chosen resource by its id and name.
 */
namespace LabScheduler.UI
{
	public delegate void ResourceSelectedEventHandler(int resourceId, string resourceName);
}
