/*
 * Declares the tool operations that ToolManager forwards to. By default they do nothing.
 */
namespace Obdatec
{
    public abstract class ToolBase
    {
        protected ToolBase() { }

        public virtual void init() { }
        public virtual void ApplicationExit() { }
    }
}
