/*
 * Thrown by an action to choose the view named by ViewName, which the handler then looks up
 * instead of failing.
 */
using System;

namespace GalsaDex.EasyMVC.Exceptions
{
    public class ActionException : Exception
    {
        private string _viewName = null;

        public ActionException(string message, string viewName) : base(message) 
        {
            _viewName = viewName;
        }

        public string ViewName
        {
            get { return _viewName; }
        }
    }
}
