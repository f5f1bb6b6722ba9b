using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Web.UI;
using System.Xml;
using log4net;
using log4net.Config;
using NHibernate;
using GalsaDex.EasyMVC.Configuration;
using GalsaDex.EasyMVC.Exceptions;
using GalsaDex.EasyMVC.Interfaces;
using GalsaDex.EasyMVC.Persistence;
using System.Collections.Generic;
using System.Web;
using Convert=System.Convert;
using System.Web.Compilation;

namespace GalsaDex.EasyMVC
{
    public class EasyMVCHandler : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(EasyMVCHandler));
        private volatile EasyMVCConfigurationHandler _settings = null;
        private ConcurrentDictionary<string, Type> _controllerTypeCache = new ConcurrentDictionary<string,Type>();

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            _logger.Debug("**************** NEW REQUEST ****************");
            _logger.DebugFormat("Processing request '{0}'", context.Request.Path);

            if (_settings == null)
                LoadSettings(context);

            // Set up the nHibernate session manager
            SessionManager sessionManager = new SessionManager(_settings);
            _logger.Debug("nHibernate session manager created");

            // Set up transaction manager
            TransactionManager transactionManager = new TransactionManager(sessionManager);
            _logger.Debug("nHibernate transaction manager created");

            try 
	        {
                // Get the controller, action name and view name from the context
                Command command = GetCommandFromContext(context);

                // Auto start a transaction if defined in the configuration
                ITransaction transaction = transactionManager.AutoStartTransaction(_settings, command);

                // Get the controller class for the request and call the correct method
                IController controller = GetController(command);
                controller.Context = context;
                controller.Request = context.Request;
                controller.Server = context.Server;
                controller.Response = context.Response;
                controller.Session = context.Session;
                controller.Logger = LogManager.GetLogger(controller.GetType());
                controller.SessionManager = sessionManager;
                controller.TransactionManager = transactionManager;
                controller.PersistenceManager = new PersistenceManager(sessionManager);
                controller.AjaxViewPart = context.Request["ajaxViewPart"];

                // Invoke the action
                View view = null;
                try
                {
                    _logger.DebugFormat("Calling BeforeAction() in controller: {0}", controller.GetType().ToString());
                    controller.BeforeAction();
                    _logger.DebugFormat("Calling action in controller: {0}", controller.GetType().ToString());
                    this.CallAction(controller, command, context);
                    _logger.DebugFormat("Calling AfterAction() in controller: {0}", controller.GetType().ToString());
                    controller.AfterAction();

                    // Set the model to be accessible in the view
                    context.Items.Add("model", controller.Model);

                    // Get the correct view
                    _logger.Debug("Getting the correct view...");
                    string viewName = controller.ViewName;
                    if (string.IsNullOrEmpty(viewName))
                    {
                        _logger.Debug("No view specified by the controller, using the default...");
                        view = this.GetDefaultView(command);
                    }
                    else
                    {
                        _logger.DebugFormat("Getting the view '{0}' which was specified by the controller...", viewName);
                        view = this.GetView(command, viewName);    
                    }
                }
                catch (ActionException aex)
                {
                    _logger.DebugFormat("ActionException thrown, getting the view '{0}'", aex.ViewName);
                    view = this.GetView(command, aex.ViewName);
                }
                catch (Exception ex)
                {
                    if (transaction != null)
                    {
                        transactionManager.Rollback(transaction);
                        _logger.Debug("Rolled back transaction");
                    }

                    string exceptionMessage = GetFullExceptionText(ex) + "\r\n\r\n";
                    exceptionMessage += ex.GetBaseException().StackTrace;
                    _logger.Error(exceptionMessage);
                    throw ex;
                }

                // Render or redirect
                if (view.ViewType == ViewType.Render)
                {
                    _logger.DebugFormat("Rendering view: {0}", view.ViewPath);
                    context.Server.Execute(view.ViewPath);
                }
                else
                {
                    _logger.DebugFormat("Redirecting to url: {0}", view.ViewUrl);
                    context.Response.Redirect(view.ViewUrl);
                }
            }
            finally
            {
                // Close the nHibernate session
                _logger.Debug("Closing nHibernate active session");
                sessionManager.CloseActiveSession(transactionManager);
                _logger.Debug("Request complete");
            }
        }

        private string GetFullExceptionText(Exception ex)
        {
            string text = ex.Message;
            if (ex.InnerException != null)
                text = text + "\r\n" + this.GetFullExceptionText(ex.InnerException);

            return text;
        }

        private void LoadSettings(HttpContext context)
        {
            // Set up logging from the web.config log4net section
            XmlConfigurator.Configure();

            // Set the settings for the handler from the web.config easyMVC section
            _logger.Debug("Loading EasyMVC settings...");
            EasyMVCConfigurationHandler settings = (EasyMVCConfigurationHandler)ConfigurationManager.GetSection("easyMVC");
            if (settings != null)
            {
                // Load the EasyMVC settings xml file
                settings.MappingFilePath = Path.Combine(context.Request.PhysicalApplicationPath, settings.MappingFile);
                XmlDocument configXml = new XmlDocument();
                configXml.Load(settings.MappingFilePath);
                settings.ConfigXml = configXml;

                // Publish the settings only once they are complete, as other requests may be reading them
                _settings = settings;
                _logger.Debug("Loaded settings successfully");
            }
            else
                throw new Exception("Unable to find easyMVC element in web.config");
        }

        private Command GetCommandFromContext(HttpContext context)
        {
            string path = context.Request.Path; //Example is: /home/invoice-edit.mvc
            int commandStart = path.LastIndexOf('/') + 1;
            int commandEnd = path.LastIndexOf('.');
            string cmd = path.Substring(commandStart, commandEnd - commandStart); // Command will look like: invoice-edit
            
            // Split the command out into it's controller/action name
            string[] cmdParts = cmd.Split('-');
            string controllerName = cmdParts[0];
            string actionName = null;
            if (cmdParts.Length == 2)
                actionName = cmdParts[1];

            _logger.DebugFormat("Command for request '{0}' parsed. Command Text: '{1}', Controller Name: '{2}', Action Name: '{3}'",
                path, cmd, controllerName, actionName);
            return new Command(cmd, controllerName, actionName);
        }

        private IController GetController(Command command)
        {
            // Load the class out of the cache first
            Type controllerType = null;
            if (_controllerTypeCache.ContainsKey(command.CommandText))
            {
                _logger.DebugFormat("Getting controller from cache for command '{0}'", command.CommandText);
                controllerType = _controllerTypeCache[command.CommandText];
            }
            else
            {
                // Generate the controller class name
                _logger.DebugFormat("Trying to get controller from pattern '{0}'", _settings.ControllerPattern);
                string controllerClassName = _settings.ControllerPattern.Replace("[ControllerName]", command.ControllerName);

                // Use reflection to get the assembly type for the controller
                controllerType = BuildManager.GetType(controllerClassName, false, false);

                // If the controller could not be found, try and get it from the configuration
                if (controllerType == null)
                {
                    _logger.DebugFormat("Controller class '{0}' does not exist, trying to lookup in config", controllerClassName);
                    XmlElement controllerConfigNode = (XmlElement)_settings.ConfigXml.DocumentElement.SelectSingleNode(string.Format("controllers/controller[@name='{0}']", command.ControllerName.ToLower()));
                    if (controllerConfigNode != null)
                    {
                        controllerClassName = controllerConfigNode.GetAttribute("class");
                        controllerType = BuildManager.GetType(controllerClassName, true, false);
                    }
                }

                // If the controller still could not be found, use the default controller
                if (controllerType == null)
                {
                    _logger.DebugFormat("No controller available for '{0}', so using the default controller", command.CommandText);
                    controllerType = BuildManager.GetType(_settings.DefaultController, true, false);
                }

                // Add the controller class to the cache (a concurrent first request may have added it already)
                _controllerTypeCache[command.CommandText] = controllerType;
            }

            // Create a new controller from the assembly
            _logger.DebugFormat("Creating controller: {0}", controllerType.ToString());
            IController controller = (IController)Activator.CreateInstance(controllerType);

            return controller;
        }

        private View GetDefaultView(Command command)
        {
            // Generate the default view path for the view
            string viewPath;
            if (command.ActionName != null) // If they specified the view part then it will exist in the action dir
            {
                _logger.DebugFormat("Trying to get view path from pattern '{0}'", _settings.ViewWithActionPattern);
                viewPath = _settings.ViewWithActionPattern.Replace("[ControllerName]", command.ControllerName);
                viewPath = viewPath.Replace("[ActionName]", command.ActionName);
            }
            else  // If not they will be using the default index view for the controller
            {
                _logger.DebugFormat("Trying to get view path from pattern '{0}'", _settings.ViewWithNoActionPattern);
                viewPath = _settings.ViewWithNoActionPattern.Replace("[ControllerName]", command.ControllerName);
            }

            _logger.DebugFormat("Using view path '{0}' to render", viewPath);
            return new View(viewPath, "", ViewType.Render);
        }

        private View GetView(Command command, string viewName)
        {
            _logger.DebugFormat("Getting view from the config xml for command '{0}' and view name '{1}'...",command.CommandText, viewName);
            View view = null;
            string xpath = string.Format("controllers/controller[@name='{0}']/action[@name='{1}']/view[@name='{2}']", 
                command.OriginalControllerName, command.OriginalActionName, viewName);
            XmlElement viewNode = (XmlElement)_settings.ConfigXml.DocumentElement.SelectSingleNode(xpath);
            if (viewNode != null)
            {
                _logger.Debug("Found an explicit view for the controller/action/view, looking up path...");
                view = this.GetViewFromConfigNode(viewNode);
            }
            else
            {
                 _logger.Debug("No explicit view for the controller/action/view, looking in shared area...");
                // Try getting the view from the shared list
                viewNode = (XmlElement)_settings.ConfigXml.DocumentElement.SelectSingleNode(string.Format("shared/view[@name='{0}']", viewName));
                if (viewNode != null)
                {
                    _logger.Debug("Found an explicit view in the shared area, looking up path...");
                    view = this.GetViewFromConfigNode(viewNode);
                }
            }

            if (view == null)
            {
                _logger.Debug("Unable to find a view in the config so show the default");
                view = this.GetDefaultView(command);
            }

            return view;
        }

        private View GetViewFromConfigNode(XmlElement viewNode)
        {
            View view = new View();
            view.ViewType = (ViewType)Enum.Parse(typeof(ViewType), viewNode.GetAttribute("type"), true);
            view.ViewUrl = viewNode.GetAttribute("url");

            // Look up the mapped view path (i.e. <view type="Render" ref="aspViewName" />)
            string viewRef = viewNode.GetAttribute("ref");
            XmlElement viewMap = (XmlElement)_settings.ConfigXml.DocumentElement.SelectSingleNode(string.Format("views/view[@id='{0}']", viewRef));
            if (viewMap != null)
                view.ViewPath = viewMap.GetAttribute("path");

            _logger.DebugFormat("Found view in config ViewType: '{0}', ViewPath: '{1}', ViewUrl: '{2}'",
                view.ViewType.ToString(), view.ViewPath, view.ViewUrl);

            return view;
        }

        private static bool IsActionMethod(Type controllerType, MethodInfo methodInfo)
        {
            // Property accessors, object members and the IController lifecycle members are not actions
            if (methodInfo.IsSpecialName || methodInfo.DeclaringType == typeof(object))
                return false;

            InterfaceMapping map = controllerType.GetInterfaceMap(typeof(IController));
            foreach (MethodInfo target in map.TargetMethods)
            {
                if (target.MethodHandle == methodInfo.MethodHandle)
                    return false;
            }
            return true;
        }

        private void CallAction(IController controller, Command command, HttpContext context)
        {
            // Use reflection to determine what methods the controller has and call the correct one
            if (command.ActionName == null)
            {
                _logger.DebugFormat("No action name, so calling DefaultAction() in controller: {0}", controller.GetType().ToString());
                controller.DefaultAction();
            }
            else
            {
                Type controllerType = controller.GetType();
                MethodInfo methodInfo = controllerType.GetMethod(command.ActionName);
                if (methodInfo != null && !IsActionMethod(controllerType, methodInfo))
                    methodInfo = null;
                if (methodInfo != null) // If we found a method, call it
                {
                    _logger.DebugFormat("Found action method '{0}' in controller: {1}, converting parameters...", command.ActionName, controller.GetType().ToString());

                    // Get all the parameters to pass in based on the type
                    ParameterInfo[] methodParameters = methodInfo.GetParameters();
                    List<object> inputs = new List<object>();
                    foreach (ParameterInfo parameter in methodParameters)
                    {
                        object value = null;

                        // Request the value from POST or GET
                        if (parameter.ParameterType == typeof(HttpPostedFile))
                            // If they are passing a file
                            value = context.Request.Files[parameter.Name];
                        else if (parameter.ParameterType == typeof(Guid))
                        {
                            // If they are passing a GUID
                            string guidValue = context.Request[parameter.Name];
                            if (guidValue == null)
                                value = Guid.Empty;
                            else
                            {
                                // An empty or malformed value falls back to an empty GUID
                                try
                                {
                                    value = new Guid(guidValue);
                                }
                                catch (FormatException) { value = Guid.Empty; }
                            }
                        }
                        else
                        { 
                            // Otherwise it must be a POST or GET
                            string requestValue = context.Request[parameter.Name];
                            if (parameter.ParameterType.IsArray)
                            {
                                // We need to create a object array of the element type
                                if (!string.IsNullOrEmpty(requestValue))
                                {
                                    string[] values = requestValue.Split(',');
                                    value = ArrayConverter.ConvertStringArray(values, parameter.ParameterType);
                                }
                            }
                            else
                            {
                                // Convert the request parameter to the same type as the input parameter
                                try
                                {
                                    value = Convert.ChangeType(requestValue, parameter.ParameterType);
                                }
                                catch (Exception) { value = null; }
                            }
                        }

                        // Check for null value issues
                        if (value == null)
                        {
                            if (parameter.ParameterType.IsValueType)
                                value = Activator.CreateInstance(parameter.ParameterType);
                        }

                        inputs.Add(value);
                    }

                    _logger.DebugFormat("Calling action method '{0}' in controller: {1}", command.ActionName, controller.GetType().ToString());
                    try
                    {
                        methodInfo.Invoke(controller, inputs.ToArray());
                    }
                    catch (TargetInvocationException tex)
                    {
                        // Pass on what the action threw (such as an ActionException), not the reflection wrapper
                        ExceptionDispatchInfo.Capture(tex.InnerException).Throw();
                    }
                }
                else
                {
                    _logger.DebugFormat("No action method by the name '{0}', so calling DefaultAction() in controller: {1}", command.ActionName, controller.GetType().ToString());
                    // Otherwise invoke the default method
                    controller.DefaultAction();
                }
            }
        }
    }
}
