/*
 * Starts and rolls back NHibernate transactions on the active session of one SessionManager, and
 * records each transaction it starts. The handler creates one per request and calls
 * AutoStartTransaction before the action runs. Actions whose names match a configured pattern
 * therefore run inside a transaction.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using GalsaDex.EasyMVC.Configuration;
using System.Text.RegularExpressions;
using log4net;

namespace GalsaDex.EasyMVC.Persistence
{
    public class TransactionManager
    {
        private SessionManager _sessionManager;
        /// <summary>
        /// Holds every transaction started through StartTransaction, in start order. Nothing here
        /// removes entries, not even rolled-back ones.
        /// </summary>
        private List<ITransaction> _transactions = new List<ITransaction>();
        private static readonly ILog _logger = LogManager.GetLogger(typeof(TransactionManager));

        public TransactionManager(SessionManager sessionManager)
        {
            this._sessionManager = sessionManager;
        }

        /// <summary>
        /// Starts the nHibernate transaction
        /// </summary>
        public ITransaction StartTransaction()
        {
            ITransaction transaction = _sessionManager.ActiveSession.BeginTransaction();
            _transactions.Add(transaction);
            return transaction;
        }

        /// <summary>
        /// Rolls back the transaction
        /// </summary>
        /// <param name="transaction">The transaction to roll back</param>
        public void Rollback(ITransaction transaction)
        {
            transaction.Rollback();
            // Drop the changes the session still holds, so closing the session does not flush them
            _sessionManager.ActiveSession.Clear();
        }

        public List<ITransaction> Transactions
        {
            get { return _transactions; }
        }

        /// <summary>
        /// Returns null when there is no action name or when no rule applies. Otherwise the first
        /// rule in configuration order whose regex matches the action name and whose type is
        /// NewTransaction starts one transaction. A matching rule of another type does not stop the
        /// search. For example, "SaveInvoice" tested against "^Save" starts a transaction and ends
        /// the loop.
        /// </summary>
        internal ITransaction AutoStartTransaction(EasyMVCConfigurationHandler settings, Command command)
        {
            ITransaction transaction = null;

            if (command.ActionName != null)
            {
                foreach (AutoTransaction autoTransaction in settings.AutoTransactions)
                {
                    Regex rx = new Regex(autoTransaction.Regex);
                    if (rx.IsMatch(command.ActionName) && autoTransaction.Type == TransactionType.NewTransaction)
                    {
                        _logger.DebugFormat("Auto starting transaction for command: Action Name = '{0}', Regex = '{1}'...", command.ActionName, autoTransaction.Regex);
                        transaction = this.StartTransaction();
                        break;
                    }
                }
            }

            return transaction;
        }
    }
}
