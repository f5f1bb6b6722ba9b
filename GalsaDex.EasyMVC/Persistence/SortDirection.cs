/*
 * Sort order choices, where None means no ordering requested.
 */
using System.Xml.Serialization;


namespace GalsaDex.EasyMVC.Persistence
{
    public enum SortDirection
    {
        None,
        Ascending,
        Descending
    }
}
