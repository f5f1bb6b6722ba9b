/*
 * Pairs one page of items with the page settings that describe it. Both start null until the
 * caller sets them.
 */
using System.Collections.Generic;
using GalsaDex.EasyMVC.Persistence;

namespace GalsaDex.EasyMVC.Common
{
    public class PagedList<T>
    {
        private PageSettings _pageSetting;
        private List<T> _list;

        public PagedList()
        { }

        public PageSettings PageSetting
        {
            get { return _pageSetting; }
            set { _pageSetting = value; }
        }

        public List<T> List
        {
            get { return _list; }
            set { _list = value; }
        }
    }
}
