/*
 * Describes what a controller exposes: the ASP.NET request objects, a logger, the session,
 * transaction and persistence helpers, a view name and a model, plus three action methods, of
 * which only DefaultAction returns a value.
 */
using System.Web;
using System.Web.SessionState;
using log4net;
using SimpleMVC.Persistence;

namespace SimpleMVC.Interfaces
{
	public interface IController
	{
		HttpContext Context
		{
			get; set;
		}

		HttpRequest Request
		{
			get; set;
		}

		HttpServerUtility Server
		{
			get; set;
		}

		HttpResponse Response
		{
			get; set;
		}

		HttpSessionState Session
		{
			get; set;
		}

		string ViewName
		{
			get; set;
		}

		object Model
		{
			get; set;
		}

		ILog Logger
		{
			get; set;
		}

		SessionManager SessionManager
		{
			get; set;
		}

		TransactionManager TransactionManager
		{
			get; set;
		}

		PersistenceManager PersistenceManager
		{
			get; set;
		}

		void BeforeAction();

		object DefaultAction();

		void AfterAction();
	}
}
