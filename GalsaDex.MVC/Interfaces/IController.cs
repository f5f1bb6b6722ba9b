/*
 * Describes what a controller exposes: settable HTTP objects, the Command, view name, model, Ajax
 * view part, logger and the session, transaction and persistence managers, plus three hooks named
 * for before, default and after an action.
 */
using System.Web;
using System.Web.SessionState;
using log4net;
using GalsaDex.MVC;
using GalsaDex.MVC.Persistence;

namespace GalsaDex.MVC.Interfaces
{
    public interface IController
    {
        #region Properties
        HttpContext Context { get; set; }
        HttpRequest Request { get; set; }
        HttpServerUtility Server { get; set; }
        HttpResponse Response { get; set; }
        HttpSessionState Session { get; set; }
        Command Command { get; set; }
        string ViewName { get; set; }
        object Model { get; set; }
        string AjaxViewPart { get; set; }
        ILog Logger { get; set; }
        SessionManager SessionManager { get; set; }
        TransactionManager TransactionManager { get; set; }
        PersistenceManager PersistenceManager { get; set; }
		#endregion
		
		#region Methods
        void BeforeAction();
        void DefaultAction();
        void AfterAction();
        #endregion
    }
}
