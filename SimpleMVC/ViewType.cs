/*
 * Says whether a view is rendered or the response redirects; Render is the default value.
 */
namespace SimpleMVC
{
	public enum ViewType
	{
		Render,
		Redirect
	}
}
