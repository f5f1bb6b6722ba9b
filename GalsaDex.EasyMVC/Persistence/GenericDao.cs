/*
 * Wraps NHibernate access for one entity type T, using the session held by a SessionManager. Every
 * data method reconnects a disconnected session, runs its load, save, delete or query, and in
 * finally disconnects only if it did the reconnecting. ListPaged turns a PageSettings object into
 * filters, sort order and a page window on a criteria query.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace GalsaDex.EasyMVC.Persistence
{
	public class GenericDao<T> where T : new()
	{
		private SessionManager _sessionManager = null;

		public GenericDao(SessionManager sessionManager)
		{
			_sessionManager = sessionManager;
		}

		public ISession ActiveSession
		{
			get	{ return _sessionManager.ActiveSession; }
		}

		public T Create()
		{
			return new T();
		}

		public T Load(Guid itemUid)
		{
			ISession session = ActiveSession;
			T retVal = default(T);

			// Records whether this call opened the connection, so that finally disconnects only in
			// that case and leaves an already connected session open for the caller.
			bool weReconnected = false;
			try
			{
				if (!session.IsConnected)
				{
					session.Reconnect();
					weReconnected = true;
				}
				retVal = (T)session.Load(typeof(T), itemUid);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (session.IsConnected && weReconnected)
					session.Disconnect();
			}
			return retVal;
		}

		public T Store(T item)
		{
			ISession session = ActiveSession;

			bool weReconnected = false;
			try
			{
				if (!session.IsConnected)
				{
					session.Reconnect();
					weReconnected = true;
				}
				session.SaveOrUpdate(item);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (session.IsConnected && weReconnected)
					session.Disconnect();
			}

			return item;
		}

		public void Delete(Guid itemUid)
		{
			ISession session = ActiveSession;
			
			bool weReconnected = false;
			T item;
			try
			{
				if (!session.IsConnected)
				{
					session.Reconnect();
					weReconnected = true;
				}
				// Delete needs the entity instance, so it is loaded by its Guid first and then
				// deleted within the same connection window.
				item = (T)session.Load(typeof(T), itemUid);
				session.Delete(item);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (session.IsConnected && weReconnected)
					session.Disconnect();
			}
		}

		public List<T> ListAll()
		{
			List<T> retVal = null;
			ISession session = ActiveSession;
			
			bool weReconnected = false;
			try
			{
				if (!session.IsConnected)
				{
					session.Reconnect();
					weReconnected = true;
				}
				ICriteria crit = session.CreateCriteria(typeof(T));
				retVal = (List<T>)crit.List<T>();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (session.IsConnected && weReconnected)
					session.Disconnect();
			}
			return retVal;
		}

		public List<T> ListPaged(PageSettings pageSettings)
		{
			List<T> retVal = null;
			ISession session = ActiveSession;

			bool weReconnected = false;
			ICriteria crit;
			try
			{
				if (!session.IsConnected)
				{
					session.Reconnect();
					weReconnected = true;
				}
				crit = session.CreateCriteria(typeof(T));

				foreach (SimpleExpression se in pageSettings.FilterExpressions)
				{
					if (se != null)
						crit.Add(se);
				}

				// The count comes from running the filtered query in full before ordering and
				// paging are added, so TotalItemCount is the number of matching rows across all
				// pages.
				if (pageSettings.CalculateTotal)
				{
					retVal = (List<T>) crit.List<T>();
					pageSettings.TotalItemCount = retVal.Count;
				}

				// Orders are added in the dictionary's key order; any value other than Ascending,
				// None included, sorts descending.
				foreach (string sortColumn in pageSettings.ColumnSorting.Keys)
				{
					SortDirection sd = pageSettings.ColumnSorting[sortColumn];
					if (sd == SortDirection.Ascending)
						crit.AddOrder(Order.Asc(sortColumn));
					else
						crit.AddOrder(Order.Desc(sortColumn));
				}

				// CurrentPage is zero-based: with CurrentPage 2 and PageSize 10 the query skips 20
				// rows and returns at most rows 21 to 30.
				retVal = (List<T>)crit.SetFirstResult(pageSettings.CurrentPage * pageSettings.PageSize).SetMaxResults(pageSettings.PageSize).List<T>();
				return retVal;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (session.IsConnected && weReconnected)
					session.Disconnect();
			}
		}

		public List<T> ListUsingQuery(string hql)
		{
			List<T> retVal = null;
			ISession session = ActiveSession;
			
			bool weReconnected = false;
			IQuery query;
			try
			{
				if (!session.IsConnected)
				{
					session.Reconnect();
					weReconnected = true;
				}
				query = session.CreateQuery(hql);
				retVal = (List<T>)query.List<T>();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (session.IsConnected && weReconnected)
					session.Disconnect();
			}
			return retVal;
		}

		/// <summary>
		/// Detaches item from the session cache so later flushes ignore it; no reconnect is done
		/// because no database call is made here.
		/// </summary>
		public void Evict(T item)
		{
			ActiveSession.Evict(item);
		}
	}
}
