/*
 * The one way into the game's Android side: each call goes, by method name and with its
 * arguments, to the static methods of the game's Java bridge class. The *Android implementations
 * of the managers all call through here.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Obdatec.Extend
{
    public class AndroidBridge
    {
        const string BridgeClassName = "com.obdatec.unity.AndroidBridge";

        static AndroidBridge instance;

        public static AndroidBridge Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AndroidBridge();
                }
                return instance;
            }
        }

        AndroidJavaClass bridgeClass;

        AndroidBridge()
        {
            bridgeClass = new AndroidJavaClass(BridgeClassName);
        }

        public void CallFun(string funName, params object[] args)
        {
            bridgeClass.CallStatic(funName, args);
        }

        public T CallFun<T>(string funName, params object[] args)
        {
            return bridgeClass.CallStatic<T>(funName, args);
        }

        /// <summary>
        /// A Java call takes no C# dictionary, so a map goes over as the text of a JSON object.
        /// </summary>
        public static string ToJson(Dictionary<string, string> map)
        {
            StringBuilder sb = new StringBuilder("{");
            if (map != null)
            {
                foreach (KeyValuePair<string, string> pair in map)
                {
                    if (sb.Length > 1) sb.Append(',');
                    sb.Append(Quote(pair.Key)).Append(':').Append(Quote(pair.Value));
                }
            }
            return sb.Append('}').ToString();
        }

        static string Quote(string s)
        {
            if (s == null) return "null";
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        }
    }
}
