/*
 * Lists the kinds of transaction a configuration can ask for; NewTransaction is its only value.
 */
namespace SimpleMVC.Configuration
{
	public enum TransactionType
	{
		NewTransaction
	}
}
