/*
 * Declares the ad operations that ADManager forwards to, with defaults for platforms that do not
 * override them. By default, opening and closing do nothing and readiness, level and type checks
 * report true. Position params default to an empty string and the video open limit to 0.
 */
namespace Obdatec
{
    public abstract class ADBase
    {
        protected ADBase() { }

        public virtual void init() { }
        public virtual void OpenAd(string adName) { }
        public virtual void OpenAd(string adName, int width, int height, int x, int y) { }
        public virtual void CloseAd(string adName) { }
        public virtual bool IsAdReady(string adName) { return true; }
        public virtual bool IsAdBeOpenInLevel(string adName, int level) { return true; }
        public virtual string GetAdPositionParam(string adName, string param) { return ""; }
        public virtual bool IsAdTypeExist(string adType) { return true; }
        public virtual int GetVideoLimitOpenNum() { return 0; }
    }
}
