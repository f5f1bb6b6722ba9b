/*
 * Builds one NHibernate session factory from the configured entity assemblies and hands out an
 * "active" session. Inside an HTTP request that session lives in HttpContext.Items under
 * "ActiveSession", one per request; without a request it is a single session held by this
 * instance. ActiveSession opens the session lazily, and CloseActiveSession ends it by committing
 * every pending transaction a TransactionManager recorded, flushing, closing and clearing the
 * slot.
 */
using NHibernate;
using log4net;
using NHibernate.Cfg;
using System.Web;
using GalsaDex.EasyMVC.Configuration;

namespace GalsaDex.EasyMVC.Persistence
{
    public class SessionManager
    {
        #region Member Variables

        /// <summary>
        /// One logger is shared by all instances, since it is static.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(SessionManager));
        private ISessionFactory _sessionFactory = null;
        private ISession _session = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Each configured assembly name goes to AddAssembly, which loads that assembly's
        /// NHibernate mappings; the factory is built once, after every assembly is added.
        /// </summary>
        public SessionManager(EasyMVCConfigurationHandler settings)
        {
            NHibernate.Cfg.Configuration configuration = new NHibernate.Cfg.Configuration();

            foreach (EntityAssembly assembly in settings.EntityAssemblies)
            {
                configuration.AddAssembly(assembly.Name);
            }
            
            _sessionFactory = configuration.BuildSessionFactory();
        }

        #endregion

        #region Properties

        public ISessionFactory SessionFactory
        {
            get { return _sessionFactory; }

            set { _sessionFactory = value; }
        }

        /// <summary>
        /// Items is per request, so concurrent requests each get their own session, whereas the
        /// non-web path shares _session for every caller of this instance.
        /// </summary>
        public ISession ActiveSession
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    if (HttpContext.Current.Items["ActiveSession"] == null)
                    {
                        OpenActiveSession();
                    }

                    return (ISession)HttpContext.Current.Items["ActiveSession"];
                }
                else
                {
                    if (_session == null)
                    {
                        OpenActiveSession();
                    }

                    return _session;
                }
            }
        }

        /// <summary>
        /// Each read opens a brand new session that the active-session slot never tracks, so
        /// CloseActiveSession will not close it and the caller must.
        /// </summary>
        public ISession TemporarySession
        {
            get
            {
                return SessionFactory.OpenSession();
            }
        }
        #endregion

        #region Public Methods

        public ISession OpenSession()
        {
            return _sessionFactory.OpenSession();
        }

        /// <summary>
        /// A null interceptor falls back to the plain overload instead of being passed to the
        /// factory.
        /// </summary>
        public ISession OpenSession(NHibernate.IInterceptor interceptor)
        {
            if (interceptor != null)
            {
                return _sessionFactory.OpenSession(interceptor);
            }
            else
            {
                return _sessionFactory.OpenSession();
            }
        }

        /// <summary>
        /// In a request this assigns a freshly opened session to the slot; outside a request a
        /// session is opened only if none is held.
        /// </summary>
        public void OpenActiveSession()
        {
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Items["ActiveSession"] = OpenSession();
            }
            else
            {
                if (_session == null)
                {
                    _session = OpenSession();
                }
            }
        }

        /// <summary>
        /// Commits run before the flush, and the finally block closes the session and clears the
        /// slot even when a commit or flush throws.
        /// </summary>
        public void CloseActiveSession(TransactionManager transactionManager)
        {
            if (HttpContext.Current != null)
            {
                if (HttpContext.Current.Items["ActiveSession"] != null)
                {
                    ISession session = (ISession)HttpContext.Current.Items["ActiveSession"];
                    if (session != null && session.IsOpen)
                    {
                        try
                        {
                            foreach (ITransaction tran in transactionManager.Transactions)
                            {
                                // Transactions already committed or rolled back are skipped; the
                                // rest commit in the order they were started.
                                if (tran != null && tran.WasCommitted == false && tran.WasRolledBack == false)
                                {
                                    _logger.Debug("Committing transaction");
                                    tran.Commit();
                                }
                            }

                            session.Flush();
                        }
                        finally
                        {
                            session.Close();
                            HttpContext.Current.Items["ActiveSession"] = null;
                        }
                    }
                    
                    HttpContext.Current.Items["ActiveSession"] = null;
                }
            }
            else
            {
                if (_session != null)
                {
                    if (_session != null && _session.IsOpen)
                    {
                        try
                        {
                            foreach (ITransaction tran in transactionManager.Transactions)
                            {
                                if (tran != null && tran.WasCommitted == false && tran.WasRolledBack == false)
                                {
                                    _logger.Debug("Committing transaction");
                                    tran.Commit();
                                }
                            }

                            _session.Flush();
                        }
                        finally
                        {
                            _session.Close();
                            _session = null;
                        }
                    }

                    _session = null;
                }
            }
        }

        #endregion
    }
}
