/*
 * Android implementation of the ad operations. Each method passes its arguments, under a fixed
 * native method name, to AndroidBridge.Instance.CallFun. The query methods use the typed CallFun
 * overloads to return the native result.
 */
using UnityEngine;

using Obdatec.Extend;

namespace Obdatec
{
    class ADAndroid : ADBase
    {
        AndroidJavaObject curActivity = null;

        public override void init()
        {
        }

        public override void OpenAd(string adName)
        {
            AndroidBridge.Instance.CallFun("openAd", adName);
        }

        public override void OpenAd(string adName, int width, int height, int x, int y)
        {
            // Sends the in-layout ad rectangle in screen pixels, with x from the left and y from
            // the top, as ADManager's OpenAd overloads produce it.
            AndroidBridge.Instance.CallFun("openYsAd", adName, width, height, x, y);
        }

        public override void CloseAd(string adName)
        {
            AndroidBridge.Instance.CallFun("closeAd", adName);
        }

        public override bool IsAdReady(string adName)
        {
            return AndroidBridge.Instance.CallFun<bool>("isAdReady", adName);
        }

        public override bool IsAdBeOpenInLevel(string adName, int level)
        {
            return AndroidBridge.Instance.CallFun<bool>("isAdBeOpenInLevel", adName, level);
        }

        public override string GetAdPositionParam(string adName, string param)
        {
            return AndroidBridge.Instance.CallFun<string>("getAdPositionParam", adName, param);
        }

        public override bool IsAdTypeExist(string adName)
        {
            return AndroidBridge.Instance.CallFun<bool>("isAdTypeExist", adName);
        }

        public override int GetVideoLimitOpenNum()
        {
            // Takes no arguments; the limit is whatever number the native side returns.
            return AndroidBridge.Instance.CallFun<int>("getVideoLimitOpenNum");
        }
    }
}
