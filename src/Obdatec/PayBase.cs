/*
 * Declares the payment-platform operations that PayManager forwards to. By default the more-games
 * and exit pages do nothing and the platform has no exit screen of its own.
 */
namespace Obdatec
{
    public abstract class PayBase
    {
        protected PayBase() { }

        public virtual void init() { }
        public virtual void OpenMoreGame() { }
        public virtual bool IsSupportExit() { return false; }
        public virtual void OpenExitGame() { }
    }
}
