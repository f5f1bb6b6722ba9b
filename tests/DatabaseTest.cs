using System;
using System.Collections.Generic;
using System.Configuration;
using GalsaDex.EasyMVC.Configuration;
using GalsaDex.EasyMVC.Persistence;
using GalsaDex.EasyMVCSample.Domain;
using NHibernate.Criterion;
using Xunit;

// The tests share the sample database: counts and totals need them run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalsaDex.EasyMVC.Tests
{
    /// <summary>
    /// The persistence classes as the handler joins them, outside a request, against the
    /// sample app's database
    /// </summary>
    public abstract class DatabaseTest
    {
        protected static SessionManager _sessionManager;
        protected PersistenceManager _persistenceManager;
        protected TransactionManager _transactionManager;

        protected DatabaseTest()
        {
            if (_sessionManager == null)
                _sessionManager = new SessionManager((EasyMVCConfigurationHandler)ConfigurationManager.GetSection("easyMVC"));
            _persistenceManager = new PersistenceManager(_sessionManager);
            _transactionManager = new TransactionManager(_sessionManager);
        }

        /// <summary>
        /// Ends the unit of work as the handler ends a request, so the next one reads the database
        /// </summary>
        protected void EndRequest()
        {
            _sessionManager.CloseActiveSession(_transactionManager);
            _transactionManager = new TransactionManager(_sessionManager);
        }

        protected List<User> UsersTagged(string tag, PageSettings pageSettings)
        {
            pageSettings.FilterExpressions.Add(Restrictions.Eq("UserId", tag));
            return _persistenceManager.CreateDao<User>().ListPaged(pageSettings);
        }

        protected List<User> UsersTagged(string tag)
        {
            PageSettings pageSettings = new PageSettings();
            pageSettings.PageSize = 100;
            List<User> users = UsersTagged(tag, pageSettings);
            EndRequest();
            return users;
        }

        protected int UserCount()
        {
            int count = _persistenceManager.CreateDao<User>().ListAll().Count;
            EndRequest();
            return count;
        }

        protected string StoreUsers(params string[] names)
        {
            string tag = Guid.NewGuid().ToString();
            GenericDao<User> dao = _persistenceManager.CreateDao<User>();
            foreach (string name in names)
            {
                User user = dao.Create();
                user.Name = name;
                user.UserId = tag;
                dao.Store(user);
            }
            EndRequest();
            return tag;
        }

        protected static List<string> Names(List<User> users)
        {
            return users.ConvertAll(delegate(User user) { return user.Name; });
        }
    }
}
