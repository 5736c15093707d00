/*
 * Fills one on-screen promotion slot with ads handed out by XyxManager under pushKey, keeping a
 * single ad index at a time. OnClick returns the held index to the manager (reporting a click if
 * asked), takes the next free one, shrinks the slot, and loads the ad's icon from the disk cache
 * or downloads and caches it. Each load path ends by reporting exposure and setting isLoaded,
 * after which Update restores the slot's scale. A once-a-second heartbeat re-runs OnClick without
 * a click so video ads rotate.
 */
using RenderHeads.Media.AVProVideo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Obdatec;
using Obdatec.Extend;

public class PushItem : MonoBehaviour
{

    public MediaPlayer mediaPlayer;
    public GameObject bindObj;

    public string pushKey = "adlist";

    /// <summary>
    /// -1 means no ad is held, so OnClick and OnDestroy skip handing an index back.
    /// </summary>
    private int dataIndex = -1;

    /// <summary>
    /// Captured in Awake, before OnClick first zeroes the scale, so SetVisible(true) restores the
    /// authored size.
    /// </summary>
    private Vector3 showScaleV3 = Vector3.one;

    private XYXItem xyxItem;
    /// <summary>
    /// Heartbeats (one per second) before a video ad rotates; with 15 the next video loads after 15
    /// visible seconds.
    /// </summary>
    [SerializeField] private int loopTime = 15;  
    private int cLoopTime;
    private bool isVisible = true;
    private bool isLoaded = true;
    private bool isVideo;

    public string videoCachePath
    {
        get
        {
            return Application.persistentDataPath+ "/VideoCache/";
        }
    }
    public string imageCachePath
    {
        get
        {
            return Application.persistentDataPath + "/ImageCache/";
        }
    }

    void Awake()
    {
        showScaleV3 = bindObj.transform.localScale;
    }

    void Start()
    {
        Debug.Log("PushItem Start~~~~~~~~~~");
        if (!System.IO.Directory.Exists(videoCachePath))
        {
            System.IO.Directory.CreateDirectory(videoCachePath);
        }
        if (!System.IO.Directory.Exists(imageCachePath))
        {
            System.IO.Directory.CreateDirectory(imageCachePath);
        }
        // dataIndex is still -1 here, so this first call only fetches an ad and reports no click.
        OnClick();
        InvokeRepeating("HeatBeat", 1, 1);
    }


    private bool IsVideoLink(string url)
    {
        // Case-sensitive suffix test on the icon URL; anything else takes the image path.
        if (url.EndsWith("mp4"))
        {
            return true;
        }
        return false;
    }
    private delegate void HandleFinishDownload(WWW www);
    /// <summary>
    /// Runs finishFun only when the request has no error; on failure isLoaded stays false and the
    /// slot stays shrunk.
    /// </summary>
    private IEnumerator DownLoad(string url, HandleFinishDownload finishFun)
    {
        WWW www = new WWW(url);
        yield return www;

        if (finishFun != null && www.error == null)
        {
            finishFun(www);
        }
        else
        {
            Debug.Log("www error  =>   " + www.error);
        }
        www.Dispose();
    }

    private string SaveImageCache(string url, byte[] data)
    {
        string file = imageCachePath + url.GetHashCode() + ".png";
        File.WriteAllBytes(file, data);
        return file;
    }

    private string SaveVideoCache(string url, byte[] data)
    {
        string file = videoCachePath + url.GetHashCode() + ".mp4";
        File.WriteAllBytes(file, data);
        return file;
    }


    public void OnClick()
    {
        OnClick(true);
    }

    public void OnClick(bool isHandleClick)
    {
        // Restarts the rotation count for the new ad.
        cLoopTime = 0;

        if (dataIndex >= 0)
        {
            if (isHandleClick)
            {
                HandleClick();
            }
            // Returns the old index before asking for a new one, so the same ad can be handed out
            // again.
            XyxManager.Instance.PushToEnablePushData(dataIndex, pushKey);
        }
        int index = XyxManager.Instance.GetEnablePushIndex(pushKey);
        if (index < 0)
        {
            // No free ad: the slot is hidden and dataIndex keeps its previous value.
            this.bindObj.SetActive(false);
            return;
        }
        dataIndex = index;
        xyxItem = XyxManager.Instance.GetPushData(dataIndex, pushKey);

        // Kept at zero scale until a load path sets isLoaded and Update scales it back up.
        bindObj.transform.localScale = Vector3.zero;
        isLoaded = false;



        isVideo = IsVideoLink(xyxItem.icon);
        // The loads below keep the ad they were started for, so an OnClick before they finish
        // changes neither the file they cache nor the ad they report.
        XYXItem item = xyxItem;
        bool video = isVideo;
        if (isVideo) 
        {
          
            // Same name that SaveVideoCache writes, so a video downloaded once is played from disk
            // afterwards.
            string file = videoCachePath + xyxItem.icon.GetHashCode() + ".mp4";
            if (File.Exists(file))
            {
                Debug.Log("PushItem OnClick : " + file);
                mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToPeristentDataFolder, file, true);
                
                XyxManager.Instance.Exposure(xyxItem.adShowUrl, xyxItem.icon);
                isLoaded = true;
                return;
            }
        }
        else 
        {
            string file = imageCachePath + xyxItem.icon.GetHashCode() + ".png";
            if (File.Exists(file))
            {
                Debug.Log("PushItem OnClick : " + file);
                // Reads the cached image through a file URL so exposure is reported only after the
                // read succeeds.
                StartCoroutine(DownLoad("file:///" + file, w =>
                {
                    XyxManager.Instance.Exposure(item.adShowUrl, item.icon);
                    isLoaded = true;
                }));
                return;
            }
        }
        // Cache miss: the downloaded bytes are saved first, then exposure is reported.
        StartCoroutine(DownLoad(xyxItem.icon, w =>
        {
            Debug.Log("PushItem OnClick22 : " + item.icon);
            if (video)
            {
                string path = SaveVideoCache(item.icon, w.bytes);
                mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToPeristentDataFolder, path, true);
            }
            else 
            {
                SaveImageCache(item.icon, w.bytes);
            }
            XyxManager.Instance.Exposure(item.adShowUrl, item.icon);
            isLoaded = true;
        }));
    }
    private void HandleClick()
    {
        Debug.Log("handleClick : " + dataIndex);
        XyxManager.Instance.handleClick(xyxItem);
    }

    private void Update()
    {
        // Checked every frame; the slot appears only once the player has a control that can play,
        // the slot is visible and loading finished.
        if (mediaPlayer.m_Control != null && mediaPlayer.m_Control.CanPlay() && isVisible && isLoaded)
        {
            SetVisible(true);
        }
    }

    private void OnDestroy()
    {
        // Hands the held index back to the manager when the slot is destroyed.
        if (dataIndex >= 0 && XyxManager.Instance)
            XyxManager.Instance.PushToEnablePushData(dataIndex, pushKey);
    }

    private void OnApplicationQuit()
    {
        // Clearing the index makes OnDestroy skip handing it back during shutdown.
        dataIndex = -1;
    }

    private void HeatBeat()
    {
        if (!isVisible)
        {
            return;
        }
        // Not reset for images, so Loop keeps being called but only rotates videos.
        cLoopTime++;
        if (cLoopTime >= loopTime)
        {
            Loop();
        }
    }

    private void Loop()
    {
        if (isVideo && isVisible)
        {
            OnClick(false);
        }
    }

    public void SetVisible(bool isVisible)
    {
        this.isVisible = isVisible;
        if (isVisible)
        {
            bindObj.transform.localScale = showScaleV3;
        }
        else
        {
            bindObj.transform.localScale = Vector3.zero;
        }
    }
}
