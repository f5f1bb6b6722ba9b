/*
 * Contract for controllers. The handler sets the request, response, session, logger and
 * persistence properties, then calls BeforeAction, then the action or DefaultAction, then
 * AfterAction. Afterward it reads Model and ViewName to choose the view.
 */
using System.Web;
using System.Web.SessionState;
using NHibernate;
using GalsaDex.EasyMVC.Persistence;
using log4net;

namespace GalsaDex.EasyMVC.Interfaces
{
    /// <summary>
    /// IController interface which all controllers must implement
    /// to use EasyMVC
    /// </summary>
    public interface IController
    {
        HttpContext Context { get; set; }
        HttpRequest Request { get; set; }
        HttpServerUtility Server { get; set; }
        HttpResponse Response { get; set; }
        HttpSessionState Session { get; set; }
        string ViewName { get; set; }
        object Model { get; set; }
        string AjaxViewPart { get; set; }
        ILog Logger { get; set; }

        // Persistence Settings
        SessionManager SessionManager { get; set; }
        TransactionManager TransactionManager { get; set; }
        PersistenceManager PersistenceManager { get; set; }

        void BeforeAction();
        object DefaultAction();
        void AfterAction();
    }
}
