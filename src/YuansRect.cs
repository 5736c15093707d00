/*
 * Shows the yuans native ad while enabled and closes it on disable. It scales a fixed rectangle
 * laid out for a 1080 by 1920 reference screen to the real screen. Awake stores the instance in a
 * static field.
 */
using UnityEngine;
using Obdatec;
using Obdatec.Extend;
using PanelType = EnumScr.PanelType;

public struct YuansData
{
    public int Width, Height;
    public Vector2 Pos;
    public YuansData(int width, int height, Vector2 pos)
    {
        Width = width;
        Height = height;
        Pos = pos;
    }
}
public class YuansRect : MonoBehaviour
{
    public static YuansRect Instance;
    private void OnEnable()
    {
        ShowYuans(PanelType.ExitPanel);
    }
    private void OnDisable()
    {
        ADManager.Instance.CloseAd("yuans");
    }
    void Awake()
    {
        Instance = this;
    }

    int Width = 800, Height = 448;

    int UIWidth = 1080;
    int UIHeight = 1920;
    Vector2 LeftTop = new Vector2(-400, -315);

    public void ShowYuans(PanelType type)
    {
        float widthRatio = (float)Screen.width / (float)UIWidth;
        float heightRatio = (float)Screen.height / (float)UIHeight;
        int width = (int)(this.Width * widthRatio);
        int height = (int)(this.Height * heightRatio);
        // LeftTop is relative to the reference centre; adding half the reference size moves it to
        // a corner origin before scaling. Example: a 540 by 960 screen gives size 400 by 224, pos
        // (70, 322.5) and y 960 - 322 = 638.
        Vector2 pos = LeftTop + new Vector2(UIWidth / 2, UIHeight / 2);
        pos = new Vector2(pos.x * widthRatio, pos.y * heightRatio);
        ADManager.Instance.OpenAd("yuans", width, height, (int)pos.x, Screen.height - (int)pos.y);
        Debug.LogError(string.Format("==================" + width + "     " + height + "     " + (int)pos.x + "    " + (Screen.height - (int)pos.y)));
    }

    public void CloseYansAd()
    {
        ADManager.Instance.CloseAd("yuans");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
