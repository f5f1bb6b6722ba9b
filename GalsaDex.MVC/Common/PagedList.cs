/*
 * Pairs one page of items with the PageSettings describing it; both are plain settable properties
 * with no checks, and List stays null until assigned.
 */
using System.Collections.Generic;
using GalsaDex.MVC.Persistence;

namespace GalsaDex.MVC.Common
{
    public class PagedList<T>
    {
        #region Member Variables
        private PageSettings _pageSetting;
        List<T> _list;
        #endregion

        #region Constructor
        public PagedList()
        {
        }
        #endregion
        
        #region Properties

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
        #endregion
    }
}
