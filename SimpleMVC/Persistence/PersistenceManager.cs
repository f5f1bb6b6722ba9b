/*
 * Builds GenericDao instances for any type, all sharing the one SessionManager passed to the
 * constructor.
 */
namespace SimpleMVC.Persistence
{
	public class PersistenceManager
	{
		private SessionManager _sessionManager = null;

		public PersistenceManager(SessionManager sessionManager)
		{
			_sessionManager = sessionManager;
		}

		public GenericDao<T> CreateDao<T>()
		{
			return new GenericDao<T>(_sessionManager);
		}
	}
}
