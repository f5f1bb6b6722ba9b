/*
 * Defines a configuration section that reads the mapping file name, the controller and view path
 * patterns, the default controller type name, and the entity-assembly and auto-transaction
 * collections from attributes. The view patterns carry [ControllerName] and [ActionName]
 * placeholders, as their defaults show. Two internal properties hold a loaded XmlDocument and a
 * resolved mapping file path, which live outside the section's attribute store.
 */
using System.Configuration;
using System.Xml;
using System.Web;

namespace GalsaDex.EasyMVC.Configuration
{
    public class EasyMVCConfigurationHandler : ConfigurationSection
    {
        private string _mappingFilePath;
        #region Member Variables
        private XmlDocument _configXml;
        #endregion
		
        #region Constructors
		
        public EasyMVCConfigurationHandler() { }

        /// <summary>
        /// Values go through the same indexer that the configuration parser fills, so a section
        /// built in code reads back exactly like one loaded from a file.
        /// </summary>
        public EasyMVCConfigurationHandler(string mappingFile, string controllerPattern, string viewWithActionPattern, string viewWithNoActionPattern, string defaultController)
        {
            MappingFile = mappingFile;
            ControllerPattern = controllerPattern;
            ViewWithActionPattern = viewWithActionPattern;
            ViewWithNoActionPattern = viewWithNoActionPattern;
            DefaultController = defaultController;
        }

		#endregion

		#region Properties
		
        [ConfigurationProperty("mappingFile", DefaultValue = "mvc.config", IsRequired = true)]
        public string MappingFile
        {
            get { return this["mappingFile"].ToString(); }
            set { this["mappingFile"] = value; }
        }

        [ConfigurationProperty("controllerPattern", DefaultValue = "", IsRequired = true)]
        public string ControllerPattern
        {
            get { return this["controllerPattern"].ToString(); }
            set { this["controllerPattern"] = value; }
        }

        /// <summary>
        /// With controller "Home" and action "List", this default pattern's placeholders would give
        /// UI/views/Home/List.aspx; the no-action pattern drops the action segment.
        /// </summary>
        [ConfigurationProperty("viewWithActionPattern", DefaultValue = "UI/views/[ControllerName]/[ActionName].aspx", IsRequired = true)]
        public string ViewWithActionPattern
        {
            get { return this["viewWithActionPattern"].ToString(); }
            set { this["viewWithActionPattern"] = value; }
        }

        [ConfigurationProperty("viewWithNoActionPattern", DefaultValue = "UI/views/[ControllerName].aspx", IsRequired = true)]
        public string ViewWithNoActionPattern
        {
            get { return this["viewWithNoActionPattern"].ToString(); }
            set { this["viewWithNoActionPattern"] = value; }
        }

        [ConfigurationProperty("defaultController", DefaultValue = "GalsaDex.EasyMVC.Controllers.BaseController", IsRequired = true)]
        public string DefaultController
        {
            get { return this["defaultController"].ToString(); }
            set { this["defaultController"] = value; }
        }

        /// <summary>
        /// Collections are read with "as", so the getter yields null rather than throwing if the
        /// stored value is not that collection type.
        /// </summary>
        [ConfigurationProperty("entityAssemblies", IsDefaultCollection = false)]
        public EntityAssemblyCollection EntityAssemblies
        {
            get { return this["entityAssemblies"] as EntityAssemblyCollection; }
        }

        [ConfigurationProperty("autoTransactions", IsDefaultCollection = false)]
        public AutoTransactionCollection AutoTransactions
        {
            get { return this["autoTransactions"] as AutoTransactionCollection; }
        }
        
        #endregion

		#region Internal Properties
		
        /// <summary>
        /// These backing fields are not ConfigurationProperty attributes, so nothing here reads
        /// them from or writes them to the configuration file; code in this assembly must assign
        /// them.
        /// </summary>
        internal XmlDocument ConfigXml
        {
            get { return _configXml; }
            set { _configXml = value; }
        }

        internal string MappingFilePath
        {
            get { return _mappingFilePath; }
            set { _mappingFilePath = value; }
        }
        #endregion
    }
}
