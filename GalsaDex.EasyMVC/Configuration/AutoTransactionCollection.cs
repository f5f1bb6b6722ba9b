/*
 * Holds the configured auto-transaction entries as a configuration element collection, keyed by
 * each entry's Regex string rather than by its position.
 */
using System.Configuration;

namespace GalsaDex.EasyMVC.Configuration
{
    public enum TransactionType
    {
        NewTransaction
    }

    public class AutoTransactionCollection : ConfigurationElementCollection
    {
        public AutoTransaction this[int index]
        {
            get { return BaseGet(index) as AutoTransaction; }
            set
            {
                // Setting by index drops any element already at that slot before inserting the new
                // one at the same position.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new AutoTransaction();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((AutoTransaction)element).Regex;
        }
    }
}
