/*
 * Base of the platform managers: a component singleton whose Instance is created on first use (a
 * GameObject named after the manager, kept across scene loads), and which forwards its calls to
 * mInterface, the platform implementation of type U that the manager's init installs.
 */
using UnityEngine;

namespace Obdatec.Extend
{
    public abstract class MonoSingleton<T, U> : MonoBehaviour where T : MonoSingleton<T, U> where U : class
    {
        protected static T mInstance;

        /// <summary>
        /// The platform implementation; null until init installs it.
        /// </summary>
        protected U mInterface;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = FindObjectOfType<T>();
                    if (mInstance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        mInstance = go.AddComponent<T>();
                    }
                    DontDestroyOnLoad(mInstance.gameObject);
                }
                return mInstance;
            }
        }

        protected virtual void Awake()
        {
            if (mInstance == null)
            {
                mInstance = (T)this;
                DontDestroyOnLoad(gameObject);
            }
        }
    }
}
