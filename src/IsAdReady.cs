/*
 * Singleton that shows or hides a given object depending on whether ADManager reports the named ad
 * ready; it checks once per call, so callers must call again to refresh.
 */
using UnityEngine;
using Obdatec.Extend;
using Obdatec;

public class IsAdReady : MonoSingleton<IsAdReady> {

   
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 传入广告type,和物体，判断物体是否显示
    /// </summary>
    /// <param name="name"></param>
    /// <param name="obj"></param>
    public void IsReady(string name,GameObject obj)
    {
        if (ADManager.Instance.IsAdReady(name))
        {
            Debug.Log("IsReadyTrue");

            obj.SetActive(true);
        }
        else
        {
            Debug.Log("IsReady_False");
            obj.SetActive(false);
        }

    }
}
