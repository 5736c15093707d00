/*
 * Android implementation of cross-promotion: the platform lists the items under a key (a count,
 * then each item's icon and exposure URL by index) and takes the exposure and click reports, all
 * through AndroidBridge.Instance.CallFun.
 */
using System.Collections.Generic;
using Obdatec.Extend;

namespace Obdatec
{
    class XyxAndroid : XyxBase
    {
        public override List<XYXItem> GetPushList(string pushKey)
        {
            List<XYXItem> items = new List<XYXItem>();
            int count = AndroidBridge.Instance.CallFun<int>("getPushCount", pushKey);
            for (int i = 0; i < count; i++)
            {
                XYXItem item = new XYXItem();
                item.icon = AndroidBridge.Instance.CallFun<string>("getPushIcon", pushKey, i);
                item.adShowUrl = AndroidBridge.Instance.CallFun<string>("getPushShowUrl", pushKey, i);
                items.Add(item);
            }
            return items;
        }

        public override void Exposure(string adShowUrl, string icon)
        {
            AndroidBridge.Instance.CallFun("exposure", adShowUrl, icon);
        }

        public override void HandleClick(XYXItem item)
        {
            AndroidBridge.Instance.CallFun("handleClick", item.adShowUrl, item.icon);
        }
    }
}
