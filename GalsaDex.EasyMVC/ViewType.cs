/*
 * How a view is shown: rendered in place through server execution, or by redirecting to a URL.
 */
using System.Web;
using GalsaDex.EasyMVC.Configuration;


namespace GalsaDex.EasyMVC
{
    public enum ViewType
    {
        Render,
        Redirect
    }
}
