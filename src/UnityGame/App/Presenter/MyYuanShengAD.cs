/*
 * Shows the native ad keyed "yuans" whenever this component is enabled and closes it when
 * disabled, so the ad's visibility follows the GameObject's active state.
 */
using System;
using UnityEngine;
using Obdatec;
using Obdatec.Extend;
namespace UnityGame.App.Presenter
{
    public class MyYuanShengAD : MonoBehaviour
    {

        [SerializeField] private Transform _posLeftTop;
        [SerializeField] private Transform _posRightBottom;

        void OnEnable()
        {


            NativeADAdapter();

        }


        public void NativeADAdapter()
        {

            Debug.Log("调用原生广告");

            // Integer division; on a 1920x1080 screen, width is 810 and height is 440, which makes
            // x 660 and y 340.
            var width =  Screen.width/2-150;
            var height = Screen.height/2-100;

            var x = width - 150;
            var y = height - 100;
            Debug.Log("width"+width+"height"+height+"x"+x+"y"+y);

           ADManager.Instance.OpenAd("yuans", width, height,x, y, Screen.width, Screen.height);
        }


        void OnDisable()
        {
            
            Debug.Log("关闭原生广告");

            // Any exception from closing is swallowed, so disabling the object never throws.
            try
            {
                ADManager.Instance.CloseAd("yuans");
            }
            catch (Exception)
            {
               
            }
        }
    }
}
