/*
 * Android implementation of the tool operations: each one goes, under a fixed native method
 * name, through AndroidBridge.Instance.CallFun.
 */
using Obdatec.Extend;

namespace Obdatec
{
    class ToolAndroid : ToolBase
    {
        public override void ApplicationExit()
        {
            AndroidBridge.Instance.CallFun("applicationExit");
        }
    }
}
