/*
 * Creates GenericDao instances for any type with a parameterless constructor, each bound to the
 * SessionManager given at construction.
 */
using NHibernate;
using GalsaDex.EasyMVC.Configuration;
using GalsaDex.EasyMVC.Persistence;

namespace GalsaDex.EasyMVC.Persistence
{
    public class PersistenceManager
    {
        private SessionManager _sessionManager = null;

        public PersistenceManager(SessionManager sessionManager)
        {
            this._sessionManager = sessionManager;
        }

        public GenericDao<T> CreateDao<T>() where T : new()
        {
            return new GenericDao<T>(_sessionManager);
        }
    }
}
