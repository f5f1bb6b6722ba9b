using System.Configuration;

namespace GalsaDex.EasyMVC.Configuration
{
    /// <summary>
    /// An assembly holding the embedded NHibernate mappings of the entities
    /// </summary>
    public class EntityAssembly : ConfigurationElement
    {
        public EntityAssembly()
        { }

        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }
    }
}
