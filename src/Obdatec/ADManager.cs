/*
 * Singleton front for ads. init installs the Android implementation on Android and ADPc, which
 * answers each ad at once, elsewhere. OpenAd stores a result callback per ad name and asks the
 * implementation to show the ad. The result comes back through
 * VideoCallBack, which runs that callback and then drops it. OpenNativeAd turns a UI RectTransform
 * into a pixel rectangle with a top-left origin before handing it on. Every call except the
 * Windows-editor branch of OpenAd goes through mInterface, so init must run first unless an
 * implementation is already set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Obdatec.Extend;

namespace Obdatec
{
    public class ADManager : MonoSingleton<ADManager, ADBase>, SingletonInterface<ADManager>
    {
        /// <summary>
        /// Pending result callbacks keyed by ad name. An entry lives from OpenAd until
        /// VideoCallBack arrives for that name.
        /// </summary>
        private Dictionary<string, Action<bool>> callFunDt = new Dictionary<string, Action<bool>>();
        public void init()
        {
            if (mInterface == null)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    mInterface = new ADAndroid();
                }
                else
                {
                    mInterface = new ADPc();
                }
            }
        }

        /// <summary>
        /// Combines callbacks instead of replacing them. If the same ad is opened twice before a
        /// result, both callbacks are stacked, and one result then calls each of them once.
        /// </summary>
        void AddCallBackFun(string adName, Action<bool> callBackFun)
        {
            if (callBackFun == null)
            {
                throw new Exception("AddCallBackFun callBackFun is null !");
            }

            if (callFunDt.ContainsKey(adName))
            {
                callFunDt[adName] += callBackFun;
            }
            else
            {
                callFunDt.Add(adName, callBackFun);
            }
        }

        public void OpenAd(string adName, Action<bool> callBackFun = null)
        {
            Debug.Log("ADManger OpenAd : " + adName);

            // In the Windows editor nothing is shown. A callback is only queued and waits for a
            // VideoCallBack with the same name.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (callBackFun != null)
                    AddCallBackFun(adName, callBackFun);
                return;
            }
            // An ad that is not ready makes this return silently, and its callback is never
            // called.
            if (!IsAdReady(adName))
                return;

            // Sound is muted only when a callback is stored, and VideoCallBack restores sound only
            // when it finds an entry, so the two stay paired. The guard is also needed because a
            // null callback would make AddCallBackFun throw.
            if (callBackFun != null)
            {
                AddCallBackFun(adName, callBackFun);
                Extend.Sound.SoundMute();
            }

            mInterface.OpenAd(adName);
        }

        /// <summary>
        /// Climbs the parents until a GameObject with a Canvas is found and returns that canvas's
        /// root canvas. Returns null if the chain has no Canvas.
        /// </summary>
        private Canvas findRootCanvas(RectTransform rect)
        {
            if (rect == null)
            {
                return null;
            }

            Canvas canvas = rect.GetComponent<Canvas>();
            if (canvas)
            {
                return canvas.rootCanvas;
            }

            if (rect.parent)
            {
                return findRootCanvas(rect.parent.GetComponent<RectTransform>());
            }

            return null;
        }

        public void OpenNativeAd(RectTransform rect, string adName = "yuans")
        {
            var canvas = findRootCanvas(rect);
            if(canvas == null)
            {
                return;
            }
            Debug.Log("================> canvas:" + canvas.name);

            var canvasRectTransform = canvas.GetComponent<RectTransform>();
            // A throwaway rect with the canvas's size, anchored at the canvas's bottom-left,
            // stands for the whole window.
            var tempRectTransform = new GameObject("temp", typeof(RectTransform)).GetComponent<RectTransform>();

            tempRectTransform.SetParent(canvasRectTransform);
            tempRectTransform.pivot = Vector2.zero;
            tempRectTransform.anchorMin = Vector2.zero;
            tempRectTransform.anchorMax = Vector2.zero;
            tempRectTransform.anchoredPosition = Vector2.zero;
            tempRectTransform.localScale = Vector3.one;
            tempRectTransform.sizeDelta = canvasRectTransform.sizeDelta;

            // adBounds is the ad rect in its own space and windowBounds is the window rect in that
            // same space. Because both share units, the differences below are distances inside the
            // window.
            var adBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(rect, rect);
            var windowBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(rect, tempRectTransform);
            GameObject.Destroy(tempRectTransform.gameObject);

            var winWidth = windowBounds.size.x;
            var winHeight = windowBounds.size.y;

            var width = adBounds.size.x;
            var height = adBounds.size.y;
            // x is measured from the window's left edge and y downward from its top edge, which
            // gives a top-left origin.
            var x = adBounds.min.x - windowBounds.min.x;
            var y = windowBounds.max.y - adBounds.max.y;

            Debug.Log(string.Format("================> width:{0}, height:{1}, x:{2}, y:{3}, winWidth:{4}, winHeight:{5}", width, height, x, y, winWidth, winHeight));

            OpenAd(adName, (int)width, (int)height, (int)x, (int)y, (int)winWidth, (int)winHeight);
        }

        public void OpenAd(string adName, int width, int height, int x, int y, int winSizeW, int winSizeH)
        {
            Debug.Log(string.Format("winSizeW:{0} winSizeH:{1}", winSizeW, winSizeH));

            // Scales window units to screen pixels on each axis. For example, a 1080x1920 window
            // on a 720x1280 screen gives a factor of 0.667, so a rect 540 wide at x 270 becomes
            // 360 px wide at x 180.
            float sw = Screen.width / (float)winSizeW;
            float sh = Screen.height / (float)winSizeH;

            float nw = width * sw;
            float nh = height * sh;
            float nx = x * sw;
            float ny = y * sh;

            Debug.Log(string.Format(" w: {0}  h:{1}  x:{2}  y:{3}, {4},{5}", (int)nw, (int)nh, (int)nx, (int)ny, Screen.width, Screen.height));
            OpenAd(adName, (int)nw, (int)nh, (int)nx, (int)ny);
        }

        public void OpenAd(string adName, int width, int height, int x, int y)
        {
            mInterface.OpenAd(adName, width, height, x, y);
        }

        public void CloseAd(string adName)
        {
            Debug.Log("ADManger CloseAd : " + adName);
            mInterface.CloseAd(adName);
        }

        public bool IsAdReady(string adName)
        {
            // On iPhone the implementation is not asked; the ad is always reported ready.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                return true;
            return mInterface.IsAdReady(adName);
        }

        public bool IsAdBeOpenInLevel(string adName, int level)
        {
            return mInterface.IsAdBeOpenInLevel(adName, level);
        }

        public void VideoCallBack(string param)
        {
            // Expects "adName#true" or "adName#false". If the second part is missing or is not
            // true/false, the call throws before any callback runs.
            var items = param.Split('#');
            var adName = items[0];
            var isSuccess = Convert.ToBoolean(items[1]);

            // A result with no pending callback is ignored and sound is left as it is. This
            // includes a second result for the same ad.
            if (!callFunDt.ContainsKey(adName))
            {
                return;
            }
            Extend.Sound.SoundOpen();

            //回调
            callFunDt[adName](isSuccess);
            callFunDt[adName] = null; //执行过 清除回调 避免道具重复使用后还执行回调 导致错误执行
            callFunDt.Remove(adName);
        }

        public string GetAdPositionParam(string adName, string param)
        {
            return mInterface.GetAdPositionParam(adName, param);
        }

        public bool IsAdTypeExist(string adName)
        {
            return mInterface.IsAdTypeExist(adName);
        }

        public int GetVideoLimitOpenNum()
        {
            return mInterface.GetVideoLimitOpenNum();
        }

        private Action<string> adClickFun;
        /// <summary>
        /// Does nothing when no click handler is registered.
        /// </summary>
        public void AdClicked(string adName){
            if(adClickFun != null){
                adClickFun(adName);
            }
        }
        /// <summary>
        /// Only one click handler is kept; registering a new one replaces the previous one.
        /// </summary>
        public void RegisterAdClickedCallFun(Action<string> action){
            adClickFun = action;
        }
        public void UnRegisterAdClickedCallFun(){
            adClickFun = null;
        }
    }
}
