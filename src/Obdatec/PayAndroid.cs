/*
 * Android implementation of the payment-platform operations: each one goes, under a fixed native
 * method name, through AndroidBridge.Instance.CallFun.
 */
using Obdatec.Extend;

namespace Obdatec
{
    class PayAndroid : PayBase
    {
        public override void OpenMoreGame()
        {
            AndroidBridge.Instance.CallFun("openMoreGame");
        }

        public override bool IsSupportExit()
        {
            return AndroidBridge.Instance.CallFun<bool>("isSupportExit");
        }

        public override void OpenExitGame()
        {
            AndroidBridge.Instance.CallFun("openExitGame");
        }
    }
}
