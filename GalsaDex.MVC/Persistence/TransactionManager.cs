/*
 * Starts NHibernate transactions on the SessionManager's active session and records each one in a
 * list exposed through Transactions. AutoStartTransaction matches a command's action name against
 * the configured regex patterns and starts a transaction for the first matching entry of type
 * NewTransaction.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Expression;
using log4net;
using NHibernate.Cfg;
using System.Web;
using GalsaDex.MVC.Configuration;
using System.Text.RegularExpressions;

namespace GalsaDex.MVC.Persistence
{
    public class TransactionManager
    {
        #region Member Variables

        private static readonly ILog _logger = LogManager.GetLogger(typeof(TransactionManager));
        private SessionManager _sessionManager;
        /// <summary>
        /// Grows with every StartTransaction; nothing in this class removes entries, so finished
        /// and rolled-back transactions stay listed.
        /// </summary>
        private List<ITransaction> _transactions = new List<ITransaction>();

        #endregion

        #region Constructors

        public TransactionManager(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }
        #endregion

        #region Public Methods

        public ITransaction StartTransaction()
        {
            // The transaction belongs to the shared active session, so it opens that session first
            // if none exists yet.
            ITransaction transaction = _sessionManager.ActiveSession.BeginTransaction();
            _transactions.Add(transaction);
            return transaction;
        }

        public void Rollback(ITransaction transaction)
        {
            transaction.Rollback();
        }
        #endregion

        #region Properties

        public List<ITransaction> Transactions
        {
            get
            {
                return _transactions;
            }
        }
        #endregion

        #region Internal Methods

        internal ITransaction AutoStartTransaction(MVCConfigurationHandler settings, Command command)
        {
            ITransaction autoTransaction = null;

            // With no action name, no pattern is tried and the method returns null.
            if (command.ActionName != null)
            {
                foreach (AutoTransaction transaction in settings.AutoTransactions)
                {
                    // IsMatch succeeds anywhere in the string unless the pattern is anchored:
                    // "Save" matches both "SaveOrder" and "AutoSave", while "^Save" matches only
                    // the first.
                    Regex regEx = new Regex(transaction.Regex);
                    if (regEx.IsMatch(command.ActionName))
                    {
                        if (transaction.Type == TransactionType.NewTransaction)
                        {
                            _logger.DebugFormat("Auto starting transaction for command: Action Name = '{0}', Regex = '{1}'...", command.ActionName, transaction.Regex);
                            autoTransaction = StartTransaction();
                            // Stopping at the first match means at most one transaction is started
                            // per call, even when several patterns match.
                            break;
                        }
                    }
                }
            }

            return autoTransaction;
        }

        #endregion
    }
}
