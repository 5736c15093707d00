/*
 * Declares the analytics events that TjManager forwards to: level start, fail and finish, and
 * custom events with no label, a label or a map of parameters. By default each does nothing.
 */
using System.Collections.Generic;

namespace Obdatec
{
    public abstract class TjBase
    {
        protected TjBase() { }

        public virtual void init() { }
        public virtual void StartLevel(string levelName) { }
        public virtual void FailLevel(string levelName, string reason) { }
        public virtual void FinishLevel(string levelName, string desc) { }
        public virtual void TJCustomEvent(string eventId) { }
        public virtual void TJCustomEvent(string eventId, string label) { }
        public virtual void TJCustomEvent(string eventId, Dictionary<string, string> map) { }
    }
}
