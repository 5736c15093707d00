/*
 * Opens a native ad over the screen area between two marker transforms while enabled, and closes
 * it on disable.
 */
using UnityEngine;

public class OriginAdsRect : MonoBehaviour
{
    public Transform right_down;
    public Transform left_up;

    Vector3 right_down_screenPos;
    Vector3 left_up_screenPos;
    private void OnEnable()
    {
        right_down_screenPos = Camera.main.WorldToScreenPoint(right_down.position);
        left_up_screenPos = Camera.main.WorldToScreenPoint(left_up.position);
        Debug.Log("right_down_screenPos:" + right_down_screenPos);
        Debug.Log("left_up_screenPos:" + left_up_screenPos);
        OpenAds();
    }
    private void OnDisable()
    {
        CloseAds();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }


    public void OpenAds()
    {
        // Converts Unity's bottom-left screen origin to a top-left one. Example: left_up (100,
        // 900), right_down (500, 600) and a 1000-pixel screen give x 100, y 100, width 400, height
        // 300.
        int width = (int)(right_down_screenPos.x - left_up_screenPos.x);
        int height = (int)(left_up_screenPos.y- right_down_screenPos.y);
        int xPos = (int)(left_up_screenPos.x);
        int yPos = (int)(Screen.height-left_up_screenPos.y);
        UIAds.OpenOriginAds(new Rect(xPos, yPos, width, height));
    }
    public void CloseAds()
    {
        UIAds.CloseOriginAds();
    }
}
