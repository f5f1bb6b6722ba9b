/*
 * Sort order for a column, with None as the first and default value.
 */
namespace SimpleMVC.Persistence
{
	public enum SortDirection
	{
		None,
		Ascending,
		Descending
	}
}
