/*
 * Singleton front for the payment platform: the more-games page and the platform's own exit
 * screen. init installs PayAndroid on Android and PayPc elsewhere; every call goes through
 * mInterface, so init must run first.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    public class PayManager : MonoSingleton<PayManager, PayBase>, SingletonInterface<PayManager>
    {
        public void init()
        {
            if (mInterface == null)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    mInterface = new PayAndroid();
                }
                else
                {
                    mInterface = new PayPc();
                }
            }
        }

        public void OpenMoreGame()
        {
            Debug.Log("PayManager OpenMoreGame");
            mInterface.OpenMoreGame();
        }

        public bool IsSupportExit()
        {
            return mInterface.IsSupportExit();
        }

        public void OpenExitGame()
        {
            Debug.Log("PayManager OpenExitGame");
            mInterface.OpenExitGame();
        }
    }
}
