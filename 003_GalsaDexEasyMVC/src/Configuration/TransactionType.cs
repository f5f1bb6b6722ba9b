using System.Configuration;


namespace GalsaDex.EasyMVC.Configuration
{
    public enum TransactionType
    { 
        NewTransaction
    }
}
