using System.Configuration;

namespace GalsaDex.EasyMVC.Configuration
{
    /// <summary>
    /// Actions whose name matches Regex are run in a transaction of the given Type
    /// </summary>
    public class AutoTransaction : ConfigurationElement
    {
        [ConfigurationProperty("regex", IsRequired = true, IsKey = true)]
        public string Regex
        {
            get { return (string)this["regex"]; }
        }

        [ConfigurationProperty("type", DefaultValue = TransactionType.NewTransaction)]
        public TransactionType Type
        {
            get { return (TransactionType)this["type"]; }
        }
    }
}
