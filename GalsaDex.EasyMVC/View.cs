using System;

namespace GalsaDex.EasyMVC
{
    public class View
    {
        private string _viewPath;
        private string _viewUrl;
        private ViewType _viewType = ViewType.Render;

        public View()
        { }

        public View(string viewPath, string viewUrl, ViewType viewType)
        {
            this._viewPath = viewPath;
            this._viewUrl = viewUrl;
            this._viewType = viewType;
        }

        /// <summary>
        /// The page executed when the view is rendered
        /// </summary>
        public string ViewPath
        {
            get { return _viewPath; }
            set { _viewPath = value; }
        }

        /// <summary>
        /// The url the response is sent to when the view is a redirect
        /// </summary>
        public string ViewUrl
        {
            get { return _viewUrl; }
            set { _viewUrl = value; }
        }

        public ViewType ViewType
        {
            get { return _viewType; }
            set { _viewType = value; }
        }
    }
}
