/*
 * One cross-promotion (小游戏) item as the platform hands it out: the icon or video URL to show
 * and the URL that counts its exposure.
 */
namespace Obdatec
{
    public class XYXItem
    {
        public string icon;
        public string adShowUrl;
    }
}
