/*
 * Picks between rendering a view and redirecting elsewhere.
 */
namespace GalsaDex.MVC
{
    public enum ViewType
    {
        Render,
        Redirect
    }
}
