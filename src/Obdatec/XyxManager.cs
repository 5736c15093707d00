/*
 * Singleton front for cross-promotion. It keeps a pool per key of the items the platform lists:
 * GetEnablePushIndex hands out the index of a free item (or -1 when none is free) and
 * PushToEnablePushData takes it back to the end of the free list, so slots that hand back and ask
 * again rotate through the items. Exposure and clicks are reported to the platform. init installs
 * XyxAndroid on Android and XyxPc (no items) elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;
using Obdatec.Extend;

namespace Obdatec
{
    public class XyxManager : MonoSingleton<XyxManager, XyxBase>, SingletonInterface<XyxManager>
    {
        class Pool
        {
            public List<XYXItem> items;
            public List<int> free = new List<int>();
        }

        private Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

        public void init()
        {
            if (mInterface == null)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    mInterface = new XyxAndroid();
                }
                else
                {
                    mInterface = new XyxPc();
                }
            }
        }

        /// <summary>
        /// The pool for a key, asked of the platform when first needed, and asked again while the
        /// platform has listed nothing yet.
        /// </summary>
        private Pool GetPool(string pushKey)
        {
            Pool pool;
            if (!pools.TryGetValue(pushKey, out pool) || pool.items.Count == 0)
            {
                pool = new Pool();
                pool.items = mInterface.GetPushList(pushKey) ?? new List<XYXItem>();
                for (int i = 0; i < pool.items.Count; i++)
                {
                    pool.free.Add(i);
                }
                pools[pushKey] = pool;
            }
            return pool;
        }

        public int GetEnablePushIndex(string pushKey)
        {
            Pool pool = GetPool(pushKey);
            if (pool.free.Count == 0)
            {
                return -1;
            }
            int index = pool.free[0];
            pool.free.RemoveAt(0);
            return index;
        }

        /// <summary>
        /// Takes an index back; one that is not handed out is left as it is.
        /// </summary>
        public void PushToEnablePushData(int index, string pushKey)
        {
            Pool pool = GetPool(pushKey);
            if (index >= 0 && index < pool.items.Count && !pool.free.Contains(index))
            {
                pool.free.Add(index);
            }
        }

        public XYXItem GetPushData(int index, string pushKey)
        {
            return GetPool(pushKey).items[index];
        }

        public void Exposure(string adShowUrl, string icon)
        {
            mInterface.Exposure(adShowUrl, icon);
        }

        public void handleClick(XYXItem item)
        {
            Debug.Log("XyxManager handleClick : " + item.icon);
            mInterface.HandleClick(item);
        }
    }
}
