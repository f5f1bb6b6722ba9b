/*
 * Configuration collection of EntityAssembly elements, with each element keyed by its Name and a
 * typed index accessor.
 */
using System;
using System.Configuration;

namespace GalsaDex.EasyMVC.Configuration
{
    public class EntityAssemblyCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new EntityAssembly();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((EntityAssembly)element).Name;
        }

        /// <summary>
        /// Overrrides list to a generic EntityAssembly.
        /// </summary>
        public new EntityAssembly this[Int32 index]
        {
            get
            {
                return BaseGet(index) as EntityAssembly;
            }
            // Replaces the element at the index by removing any existing entry first and then
            // adding the new one at the same position.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }

                this.BaseAdd(index, value);
            }
        }
    }
}
