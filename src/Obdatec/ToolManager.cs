/*
 * Singleton front for the platform tools: quitting the app the platform's way. init installs
 * ToolAndroid on Android; elsewhere nothing is installed, since its only caller (the exit panel)
 * calls it only on Android.
 */
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    public class ToolManager : MonoSingleton<ToolManager, ToolBase>, SingletonInterface<ToolManager>
    {
        public void init()
        {
            if (mInterface == null && Application.platform == RuntimePlatform.Android)
            {
                mInterface = new ToolAndroid();
            }
        }

        public void ApplicationExit()
        {
            Debug.Log("ToolManager ApplicationExit");
            mInterface.ApplicationExit();
        }
    }
}
