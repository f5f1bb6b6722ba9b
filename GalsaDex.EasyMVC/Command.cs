/*
 * Holds one parsed request command: the raw command text, the controller and action names as
 * given, and copies of both with the first letter upper-cased. The handler uses the capitalized
 * names to fill class and view patterns, and the original ones for config lookups.
 */
using System;

namespace GalsaDex.EasyMVC
{
    public class Command
    {
        private string _commandText;
        private string _controllerName;
        private string _actionName;
        private string _originalControllerName;
        private string _originalActionName;

        public Command(string commandText, string controllerName, string actionName) 
        {
            this._commandText = commandText;
            this._originalControllerName = controllerName;
            this._originalActionName = actionName;
            this._controllerName = CapitalizeString(controllerName);
            this._actionName = CapitalizeString(actionName);
        }

        public string ControllerName
        {
            get { return _controllerName; }
        }
        
        public string ActionName
        {
            get { return _actionName; }
        }

        public string CommandText
        {
            get { return _commandText; }
        }

        public string OriginalControllerName
        {
            get { return _originalControllerName; }
        }

        public string OriginalActionName
        {
            get { return _originalActionName; }
        }

        /// <summary>
        /// Upper-cases only the first character and keeps the rest, so "invoice" becomes "Invoice".
        /// Null or empty input comes back unchanged, so a missing action name stays null.
        /// </summary>
        private string CapitalizeString(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                string start = text.Substring(0, 1);
                start = start.ToUpper();
                text = start + text.Substring(1);
            }
            return text;
        }
    }
}
