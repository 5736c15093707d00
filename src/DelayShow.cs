/*
 * Hides an object at once and reactivates it after the given number of seconds, through a
 * coroutine on this singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayShow : MonoSingleton<DelayShow> {
    
    public void ShowDelay(GameObject obj, float time,bool isHide=false)
    {
        obj.gameObject.SetActive(false);
        Debug.Log("ShowDelayShowDelay");
        
        StartCoroutine(HideDelay(obj, time));
    }

    IEnumerator HideDelay(GameObject obj,float time)
    {
        Debug.Log("HideDelay");
        // WaitForSeconds uses scaled time, so a zero timeScale keeps the object hidden.
        yield return new WaitForSeconds(time);
        Debug.Log("HideDelay1111");
        obj.gameObject.SetActive(true);
        Debug.Log("HideDelay2221");
    }
}
