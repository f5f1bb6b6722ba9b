/*
 * Holds routing settings as plain mutable values: a mapping file path, three name patterns, a
 * default controller name and a loaded XmlDocument. Each property reads or writes its own backing
 * field with no checks, so any value, null included, is kept as given.
 */
using System.Xml;

namespace SimpleMVC
{
    public class Settings
    {
        private string _mappingFilePath;
        private string _controllerPattern;
        private string _viewWithActionPattern;
        private string _viewWithNoActionPattern;
        private string _defaultController;
        /// <summary>
        /// Held by reference; setting it loads or parses nothing, and nothing here reads it to fill
        /// the other properties.
        /// </summary>
        private XmlDocument _configXml;


        /// <summary>
        /// Every field stays null until its setter runs.
        /// </summary>
        public Settings() { }

        public string MappingFilePath
        {
            get { return _mappingFilePath; }
            set { _mappingFilePath = value; }
        }

        public string ControllerPattern
        {
            get { return _controllerPattern; }
            set { _controllerPattern = value; }
        }

        public string ViewWithActionPattern
        {
            get { return _viewWithActionPattern; }
            set { _viewWithActionPattern = value; }
        }

        public string ViewWithNoActionPattern
        {
            get { return _viewWithNoActionPattern; }
            set { _viewWithNoActionPattern = value; }
        }

        public string DefaultController
        {
            get { return _defaultController; }
            set { _defaultController = value; }
        }

        public XmlDocument ConfigXml
        {
            get { return _configXml; }
            set { _configXml = value; }
        }
    }
}
