/*
 * Simulated ad implementation, installed by ADManager.init off Android, whose OpenAd reports
 * success at once through ADManager.VideoCallBack.
 */
using UnityEngine;

namespace Obdatec
{
    class ADPc : ADBase
    {
        public override void OpenAd(string adName)
        {
            ADManager.Instance.VideoCallBack(adName + "#true");
        }
    }
}
