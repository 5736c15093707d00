/*
 * Static wrapper that sends level and video-ad events to the TjManager singleton and logs each
 * call. Level_Enter builds and stores the level name, and Level_Fail, Level_Succ and Level_Restart
 * reuse it, so Enter must run first. Video-ad events turn an ad name into an event label through a
 * dictionary that starts empty.
 */
using Obdatec.Extend;
using Obdatec;
using System.Collections.Generic;
using UnityEngine;

public class GameTJ
{
    /// <summary>
    /// Maps ad names to labels; as shown nothing adds entries, so every lookup returns an empty
    /// string.
    /// </summary>
    private static Dictionary<string, string> videoAdEvents;

    /// <summary>
    /// Null until Level_Enter runs; the other level calls then send the name it last set.
    /// </summary>
    private static string currLevelName;


    /// <summary>
    /// Runs once before any member is first used, so the dictionary exists before any lookup.
    /// </summary>
    static GameTJ()
    {
        videoAdEvents = new Dictionary<string, string>();
        initVideoAdEvents();
    }

    private static void initVideoAdEvents()
    {
        videoAdEvents.Clear();

       
    }

    private static string videoAdEventId(string adName)
    {
        string eventId = "";
        // TryGetValue sets eventId to null on a miss, so the explicit empty return keeps callers
        // from receiving null.
        if (videoAdEvents.TryGetValue(adName, out eventId))
        {
            return eventId;
        }
        return "";
    }

    public static void VideoAD_Show(string adName)
    {
        TjManager.Instance.TJCustomEvent("onVideoShow", videoAdEventId(adName));
    }

    public static void VideoAD_Play(string adName)
    {
        TjManager.Instance.TJCustomEvent("onVideoPlay", videoAdEventId(adName));
    }

    /// <summary>
    /// A success sends two events, onVideoCompleted then onVideoFinish; a failure sends only
    /// onVideoFinish.
    /// </summary>
    public static void VideoAD_Success(string adName)
    {
        
        TjManager.Instance.TJCustomEvent("onVideoCompleted", videoAdEventId(adName));
        TjManager.Instance.TJCustomEvent("onVideoFinish", videoAdEventId(adName));
    }

    public static void VideoAD_Fail(string adName)
    {
        TjManager.Instance.TJCustomEvent("onVideoFinish", videoAdEventId(adName));
    }
    #region 关卡进度

    private static void setLevelName(int id, bool isSpecial)
    {
        // For example, id 5 gives Level_5, or Level_special_5 when isSpecial is true.
        currLevelName = (isSpecial ? "Level_special_" : "Level_") + id;
    }

    /// <summary>
    /// 统计关卡进度，不传入所属章节信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isSpecial"></param>
    public static void Level_Enter(int id, bool isSpecial){
        setLevelName(id, isSpecial);
        Debug.Log("TJManager: 打点 StartLevel <<<<<<<< " + currLevelName);
        TjManager.Instance.StartLevel(currLevelName);
    }

    public static void Level_Fail()
    {
        Debug.Log("TJManager: 打点 FailLevel <<<<<<<< " + currLevelName);
        TjManager.Instance.FailLevel(currLevelName,"");
    }

    public static void Level_Succ()
    {
        Debug.Log("TJManager: 打点 FinishLevel <<<<<<<< " + currLevelName);
        TjManager.Instance.FinishLevel(currLevelName,"");
    }

    /// <summary>
    /// Reports a new start for the stored name without rebuilding it.
    /// </summary>
    public static void Level_Restart()
    {
        Debug.Log("TJManager: 打点 StartLevel <<<<<<<< " + currLevelName);
        TjManager.Instance.StartLevel(currLevelName);
    }
    #endregion



    /// <summary>
    /// 打自定义点. 与第三方统计平台的自定义点一致
    /// </summary>
    /// <param name="eventId"></param>
    public static void CustomEvent(string eventId){
        Debug.Log("TJManager: 打点" + eventId + " <<<<<<<< ");
        TjManager.Instance.TJCustomEvent(eventId);
    }

    /// <summary>
    /// 带文本描述的自定义打点.
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="label"></param>
    public static void CustomEvent(string eventId, string label){
        // A null or empty label falls back to the single-argument event, so no empty label is
        // sent.
        if (string.IsNullOrEmpty(label)){
            CustomEvent(eventId);
            return;
        }
        Debug.Log("TJManager: 打点" + eventId + " <<<<<<<<- " + label);
        TjManager.Instance.TJCustomEvent(eventId, label);
    }

    /// <summary>
    /// 带参数的自定义打点
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="map"></param>
    public static void CustomEvent(string eventId, Dictionary<string, string> map){
        // A null map drops the event entirely, unlike the label overload, which still sends it.
        if (map == null){
            return;
        }
        Debug.Log("TJManager: 打点" + eventId + " <<<<<<<<-- ");
        TjManager.Instance.TJCustomEvent(eventId, map);
    }
}
