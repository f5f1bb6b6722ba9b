/*
 * Maps five string attributes of a custom configuration section onto properties through
 * ConfigurationSection's keyed indexer, each with a declared default and a ToString getter. The
 * parameterless constructor suits the configuration system's reading of a section; the
 * five-argument one builds a section in code by sending each value through its setter.
 */
using System.Configuration;

namespace SimpleMVC
{
    public class SimpleMVCConfigurationHandler : ConfigurationSection
    {
        public SimpleMVCConfigurationHandler() { }

        public SimpleMVCConfigurationHandler(string mappingFile, string controllerPattern, string viewWithActionPattern, string viewWithNoActionPattern, string defaultController)
        {
            MappingFile = mappingFile;
            ControllerPattern = controllerPattern;
            ViewWithActionPattern = viewWithActionPattern;
            ViewWithNoActionPattern = viewWithNoActionPattern;
            DefaultController = defaultController;
        }


        /// <summary>
        /// With IsRequired set, a section read from configuration without this attribute fails with
        /// a configuration error instead of taking the default.
        /// </summary>
        [ConfigurationProperty("mappingFile", DefaultValue = "mvc.config", IsRequired = true)]
        public string MappingFile
        {
            // For a section built in code and never given a value, the indexer returns the
            // declared default, so this yields mvc.config.
            get { return this["mappingFile"].ToString(); }
            set { this["mappingFile"] = value; }
        }

        /// <summary>
        /// The bracketed token is literal text in the default; this class does no substitution on
        /// it.
        /// </summary>
        [ConfigurationProperty("controllerPattern", DefaultValue = "SimpleMVCSample.Controllers.[CONTROLLERNAME]Controller", IsRequired = true)]
        public string ControllerPattern
        {
            get { return this["controllerPattern"].ToString(); }
            set { this["controllerPattern"] = value; }
        }

        [ConfigurationProperty("viewWithActionPattern", DefaultValue = "UI/views/[CONTROLLERNAME]/[ACTIONNAME].aspx", IsRequired = true)]
        public string ViewWithActionPattern
        {
            get { return this["viewWithActionPattern"].ToString(); }
            set { this["viewWithActionPattern"] = value; }
        }

        /// <summary>
        /// Differs from the pattern above only in having no action segment.
        /// </summary>
        [ConfigurationProperty("viewWithNoActionPattern", DefaultValue = "UI/views/[CONTROLLERNAME].aspx", IsRequired = true)]
        public string ViewWithNoActionPattern
        {
            get { return this["viewWithNoActionPattern"].ToString(); }
            set { this["viewWithNoActionPattern"] = value; }
        }

        [ConfigurationProperty("defaultController", DefaultValue = "SimpleMVC.Controllers.BaseController", IsRequired = true)]
        public string DefaultController
        {
            get { return this["defaultController"].ToString(); }
            set { this["defaultController"] = value; }
        }
    }
}
