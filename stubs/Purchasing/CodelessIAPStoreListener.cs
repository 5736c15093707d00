// Stand-in for Unity IAP's CodelessIAPStoreListener (UnityEngine.Purchasing). There is no store
// here: initialization never completes, so no product is ever offered or bought.
namespace UnityEngine.Purchasing
{
    public class CodelessIAPStoreListener
    {
        public static bool initializationComplete;
    }
}
