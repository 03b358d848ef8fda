// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security): the namespace the game names; it validates no receipts.
namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : System.Exception
    {
    }
}
