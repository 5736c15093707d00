/*
 * Button callbacks that forward clicks to singletons: one opens PayManager's more-games page, the
 * other CoreManager's privacy policy.
 */
using UnityEngine;
using UnityEngine.UI;
using Obdatec.Extend;
using Obdatec;

public class BtnManager : MonoBehaviour {

    /// <summary>
    /// 更多景彩按钮
    /// </summary>
    public void  OnClickGengDuoJingCai()
    {
        Debug.Log("更多精彩");
        PayManager.Instance.OpenMoreGame();
        return;
      
    }

    /// <summary>
    /// 打开隐私协议
    /// </summary>
    public void BtnPrivacy()
    {
        CoreManager.Instance.OpenPrivacyPolicy();
    }
    
}
