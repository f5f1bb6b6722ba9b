/*
 * Creates data access objects: every CreateDao call returns a new GenericDao<T> built on the
 * SessionManager given to the constructor, so all of them share it.
 */
using NHibernate;
using NHibernate.Expression;

namespace GalsaDex.MVC.Persistence
{
    public class PersistenceManager
    {
		#region Member Variables
		
        private SessionManager _sessionManager = null;
		
		#endregion
		
        #region Constructor
		
        public PersistenceManager(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        #endregion
		
		#region Public Methods

        public GenericDao<T> CreateDao<T>() where T : new()
        {
            return new GenericDao<T>(_sessionManager);
        }
		#endregion
    }
}
