/*
 * Declares every platform service that CoreManager forwards to, with defaults for implementations
 * that override only part of it. By default, void operations do nothing and string getters return
 * empty strings. CDKeyIsSupport and Fastmark return false, GetNetState returns -1 and
 * GetAuditSwitch returns true. CoreManager.init installs CoreAndroid as the subclass.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Obdatec
{
    public abstract class CoreBase
    {
        protected CoreBase() { }

        public virtual void init() { }

        /// <summary>
        /// 游戏激活校验,兑换后,请调用接口重置客户端
        /// </summary>
        public virtual void UseCDKey(string dhm) { }
        /// <summary>
        /// Defaults to false, so redeem codes count as unavailable unless a subclass says
        /// otherwise.
        /// </summary>
        public virtual bool CDKeyIsSupport() { return false; }
        public virtual void OpenActivityPage() { }
        public virtual void OpenActivityNotice() { }
        public virtual void OpenRank() { }
        public virtual void OpenUserAgreement() { }
        public virtual void OpenPrivacyPolicy() { }
        public virtual void OpenUserAgreementByWeb() { }
        public virtual void OpenUserAgreementNoCompany() { }
        public virtual void OpenFeedback() { }
        public virtual void SumbitRankData(string userId, int level, int score,int usedCoins, int leftCoins) { }
        public virtual void SetGameName(string gameName) { }
        public virtual string GetChannel() { return ""; }
        /// <summary>
        /// 项目id
        /// </summary>
        /// <returns></returns>
        public virtual string GetPrjid() {return "";}
        public virtual string GetAppid() { return ""; }
        public virtual string GetLsn() { return ""; }
        public virtual string GetUuid() { return ""; }
        public virtual string GetImsi() { return ""; }
        public virtual string GetImei() { return ""; }
        public virtual string GetAppkey() { return ""; }

        /// <summary>
        /// -1 is the value callers see when no subclass supplies a network state.
        /// </summary>
        public virtual int GetNetState() { return -1; }
        public virtual string GetSignature() { return ""; }
        public virtual string GetPackageName() { return ""; }
        public virtual string GetVerName() { return ""; }

        /// <summary>
        /// Defaults to true, unlike the other boolean queries here, which default to false.
        /// </summary>
        public virtual bool GetAuditSwitch() { return true; }

        /// <summary>
        /// 打开游戏内的网页
        /// </summary>
        /// <param name="url"></param>
        public virtual void OpenInnerUrl(string url) { }

        /// <summary>
        /// 默认关闭按钮点击后退出，在按钮上有动效
        /// </summary>
        /// <param name="url"></param>
        public virtual void OpenDialogWeb(string url, string title) { }
        public virtual void OpenActivityWeb(string url, string title) { }
        //开启本地推送
        public virtual void NotifyNotification(int id, string body, long fireDate, int unitInterval, Dictionary<string, string> userinfo) { }
        //关闭某个本地通知
        public virtual void CancleNotification(int id) { }
        //关闭所有本地通知
        public virtual void CancleNotificationAll() { }

        /// <summary>
        /// False unless a subclass overrides it.
        /// </summary>
        public virtual bool Fastmark() { return false; }
        /// <summary>
        /// 在好评推广用户关闭后，再次弹起评论
        /// </summary>
        public virtual void JumpComment() { }

        /// <summary>
        /// Returns the same empty result for every key, so at this level an unset switch looks the
        /// same as an empty value.
        /// </summary>
        public virtual string GetCustomSwitch(string key)
        {
            return "";
        }

        /// <summary>
        /// 可以使用红包换道具的开关 0-不可以，1-可以
        /// </summary>
        public virtual string GetRedPacketSwitch()
        {
            return "";
        }
    }
}
