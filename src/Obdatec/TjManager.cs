/*
 * Singleton front for analytics (统计): level progress and custom events. init installs TjAndroid
 * on Android and TjPc elsewhere; every call goes through mInterface, so init must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    public class TjManager : MonoSingleton<TjManager, TjBase>, SingletonInterface<TjManager>
    {
        public void init()
        {
            // Only the first call installs an implementation, so calling init again keeps the one
            // chosen first.
            if (mInterface == null)
            {
                // Application.platform reports where the game is running, so in the editor TjPc is
                // used even when Android is the build target.
                if (Application.platform == RuntimePlatform.Android)
                {
                    mInterface = new TjAndroid();
                }
                else
                {
                    mInterface = new TjPc();
                }
            }
        }

        public void StartLevel(string levelName)
        {
            mInterface.StartLevel(levelName);
        }

        public void FailLevel(string levelName, string reason)
        {
            mInterface.FailLevel(levelName, reason);
        }

        public void FinishLevel(string levelName, string desc)
        {
            mInterface.FinishLevel(levelName, desc);
        }

        public void TJCustomEvent(string eventId)
        {
            mInterface.TJCustomEvent(eventId);
        }

        /// <summary>
        /// A label and a map are told apart by static type, so passing a bare null as the second
        /// argument is ambiguous and will not compile without a cast.
        /// </summary>
        public void TJCustomEvent(string eventId, string label)
        {
            mInterface.TJCustomEvent(eventId, label);
        }

        public void TJCustomEvent(string eventId, Dictionary<string, string> map)
        {
            mInterface.TJCustomEvent(eventId, map);
        }
    }
}
