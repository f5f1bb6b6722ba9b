using System.Collections.Generic;
using NHibernate.Criterion;

namespace GalsaDex.EasyMVC.Persistence
{
    public class PageSettings
    {
        private List<SimpleExpression> _filterExpressions = new List<SimpleExpression>();
        private Dictionary<string, SortDirection> _columnSorting = new Dictionary<string, SortDirection>();
        private bool _calculateTotal;
        private int _totalItemCount;
        private int _currentPage;
        private int _pageSize;

        public PageSettings()
        { }

        public List<SimpleExpression> FilterExpressions
        {
            get { return _filterExpressions; }
        }

        /// <summary>
        /// Column name to sort direction, applied in the order the columns were added
        /// </summary>
        public Dictionary<string, SortDirection> ColumnSorting
        {
            get { return _columnSorting; }
        }

        /// <summary>
        /// When true, ListPaged sets TotalItemCount to the number of items matching the filters
        /// </summary>
        public bool CalculateTotal
        {
            get { return _calculateTotal; }
            set { _calculateTotal = value; }
        }

        public int TotalItemCount
        {
            get { return _totalItemCount; }
            set { _totalItemCount = value; }
        }

        /// <summary>
        /// Zero-based page number
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            set { _currentPage = value; }
        }

        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }
    }
}
