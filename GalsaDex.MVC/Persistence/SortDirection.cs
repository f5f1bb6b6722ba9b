/*
 * Names a sort order; None is its first and default value.
 */
namespace GalsaDex.MVC.Persistence
{
    public enum SortDirection
    {
        None,
        Ascending,
        Descending
    }
}
