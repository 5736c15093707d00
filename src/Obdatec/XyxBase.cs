/*
 * Declares the cross-promotion operations that XyxManager forwards to: the items listed under a
 * key, and the exposure and click reports. By default there are no items and reports go nowhere.
 */
using System.Collections.Generic;

namespace Obdatec
{
    public abstract class XyxBase
    {
        protected XyxBase() { }

        public virtual void init() { }
        public virtual List<XYXItem> GetPushList(string pushKey) { return new List<XYXItem>(); }
        public virtual void Exposure(string adShowUrl, string icon) { }
        public virtual void HandleClick(XYXItem item) { }
    }
}
