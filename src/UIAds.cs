/*
 * Requests an ad by placement name on Start and logs the result. Static helpers open or close the
 * yuans native ad at a pixel rectangle.
 */
using UnityEngine;
using Obdatec;
using Obdatec.Extend;

public class UIAds : MonoBehaviour
{
    public string adPositionName = "";
    public string type = "";
    void Start()
    {
        ADManager.Instance.OpenAd(adPositionName, (result) =>
        {
            if (result)
            {
                Debug.Log("banner广告打开成功");
            }
            else
            {
                Debug.Log("banner广告打开失败");
            }
        });
    }

    public static void OpenOriginAds(Rect rect)
    {
        Debug.Log("yuans广告准备打开:" + rect);
        // The rect fields are truncated to int and passed as width, height, x and y, in that
        // order.
        ADManager.Instance.OpenAd("yuans", (int)rect.width, (int)rect.height, (int)rect.x, (int)rect.y);
    }
    public static void CloseOriginAds()
    {
        Debug.Log("关闭原生广告");
        // Any exception thrown while closing is caught and discarded.
        try
        {
            ADManager.Instance.CloseAd("yuans");
        }
        catch (System.Exception)
        {
        }
    }
}
