/*
 * Holds the request objects, the view name, model, Ajax view part, logger and the three
 * persistence managers as plain settable properties. It also defines the BeforeAction,
 * DefaultAction and AfterAction hooks, which do nothing here. Nothing in this class fills the
 * properties, so an action sees only what its caller assigned beforehand. Subclasses such as
 * UserController override DefaultAction and add their own actions, which report back through Model
 * and ViewName.
 */
using System.Web;
using System.Web.SessionState;
using log4net;
using GalsaDex.EasyMVC.Interfaces;
using GalsaDex.EasyMVC.Persistence;

namespace GalsaDex.EasyMVC.Controllers
{
    /// <summary>
    /// The default controller, used when no controller class exists for a request.
    /// Its actions do nothing, so the default view for the request is rendered.
    /// </summary>
    public class BaseController : IController
    {
        private HttpContext _context;
        private HttpRequest _request;
        private HttpServerUtility _server;
        private HttpResponse _response;
        private HttpSessionState _session;
        /// <summary>
        /// Null unless an action sets it; UserController sets "page" or "list".
        /// </summary>
        private string _viewName;
        /// <summary>
        /// Stays null here, because DefaultAction neither sets nor returns a model.
        /// </summary>
        private object _model;
        private string _ajaxViewPart;
        private ILog _logger;
        /// <summary>
        /// The other two managers are built over this same SessionManager in DatabaseTest, so one
        /// session and its transaction serve every DAO of a unit of work.
        /// </summary>
        private SessionManager _sessionManager;
        private TransactionManager _transactionManager;
        private PersistenceManager _persistenceManager;

        public BaseController()
        { }

        public HttpContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public HttpRequest Request
        {
            get { return _request; }
            set { _request = value; }
        }

        public HttpServerUtility Server
        {
            get { return _server; }
            set { _server = value; }
        }

        public HttpResponse Response
        {
            get { return _response; }
            set { _response = value; }
        }

        public HttpSessionState Session
        {
            get { return _session; }
            set { _session = value; }
        }

        public string ViewName
        {
            get { return _viewName; }
            set { _viewName = value; }
        }

        public object Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string AjaxViewPart
        {
            get { return _ajaxViewPart; }
            set { _ajaxViewPart = value; }
        }

        public ILog Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        public SessionManager SessionManager
        {
            get { return _sessionManager; }
            set { _sessionManager = value; }
        }

        public TransactionManager TransactionManager
        {
            get { return _transactionManager; }
            set { _transactionManager = value; }
        }

        public PersistenceManager PersistenceManager
        {
            get { return _persistenceManager; }
            set { _persistenceManager = value; }
        }

        /// <summary>
        /// Empty hook for subclasses.
        /// </summary>
        public virtual void BeforeAction()
        { }

        /// <summary>
        /// Returns null and leaves Model unset; an override can return its model, as
        /// UserController.DefaultAction does.
        /// </summary>
        public virtual object DefaultAction()
        {
            return null;
        }

        public virtual void AfterAction()
        { }
    }
}
