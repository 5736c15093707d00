/*
 * Android implementation of the analytics events: each one goes, under a fixed native method
 * name, through AndroidBridge.Instance.CallFun; a parameter map goes over as JSON text.
 */
using System.Collections.Generic;
using Obdatec.Extend;

namespace Obdatec
{
    class TjAndroid : TjBase
    {
        public override void StartLevel(string levelName)
        {
            AndroidBridge.Instance.CallFun("startLevel", levelName);
        }

        public override void FailLevel(string levelName, string reason)
        {
            AndroidBridge.Instance.CallFun("failLevel", levelName, reason);
        }

        public override void FinishLevel(string levelName, string desc)
        {
            AndroidBridge.Instance.CallFun("finishLevel", levelName, desc);
        }

        public override void TJCustomEvent(string eventId)
        {
            AndroidBridge.Instance.CallFun("tjCustomEvent", eventId);
        }

        public override void TJCustomEvent(string eventId, string label)
        {
            AndroidBridge.Instance.CallFun("tjCustomEventLabel", eventId, label);
        }

        public override void TJCustomEvent(string eventId, Dictionary<string, string> map)
        {
            AndroidBridge.Instance.CallFun("tjCustomEventMap", eventId, AndroidBridge.ToJson(map));
        }
    }
}
