/*
 * Singleton front for platform services. init installs the Android implementation only when none
 * is set. Nearly every public method then forwards its arguments unchanged to that CoreBase
 * instance and returns its value. The services cover redeem codes, activity, ranking, agreement
 * and web pages, feedback, channel and device identifiers, switches and local notifications. The
 * forwarding methods dereference mInterface, so init must run before them unless an implementation
 * was already assigned. CheckSignature is the exception: it runs a Signature coroutine on this
 * component instead.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using Obdatec.Extend;

namespace Obdatec
{
    public class CoreManager : MonoSingleton<CoreManager, CoreBase>, SingletonInterface<CoreManager>
    {
        public void init()
        {
            if (mInterface == null)
            {
                mInterface = new CoreAndroid();
            }
        }

        #region 游戏激活
        /// <summary>
        /// 游戏激活校验,兑换后,请调用接口重置客户端
        /// </summary>
        public void UseCDKey(string dhm)
        {
            mInterface.UseCDKey(dhm);
        }

        public bool CDKeyIsSupport()
        {
            // The base implementation answers false, so redeem codes count as unavailable unless
            // the installed implementation says otherwise.
            return mInterface.CDKeyIsSupport();
        }

        #endregion

        /// <summary>
        /// 在当前窗口打开活动页面
        /// </summary>
        public void OpenActivityPage()
        {
            mInterface.OpenActivityPage();
        }
        /// <summary>
        /// 在当前窗口打开活动通知
        /// </summary>
        public void OpenActivityNotice() {
            mInterface.OpenActivityNotice();
        }

        public void OpenRank()
        {
            mInterface.OpenRank();
        }

        public void OpenUserAgreement()
        {
            mInterface.OpenUserAgreement();
        }

        public void OpenPrivacyPolicy()
        {
            mInterface.OpenPrivacyPolicy();
        }

        public void OpenUserAgreementByWeb()
        {
            mInterface.OpenUserAgreementByWeb();
        }

        public void OpenUserAgreementNoCompany()
        {
            mInterface.OpenUserAgreementNoCompany();
        }

        public void OpenFeedback()
        {
            mInterface.OpenFeedback();
        }

        public void SumbitRankData(string userId, int level,int score,int usedCoins,int leftCoins)
        {
            // Forwards one ranking entry unchanged (player id, level, score, coins used and coins
            // left); nothing is validated here.
            mInterface.SumbitRankData(userId, level, score,usedCoins,leftCoins);
        }

        public void SetGameName(string gameName)
        {
            mInterface.SetGameName(gameName);
        }

        /// <summary>
        /// 获取渠道
        /// </summary>
        /// <returns></returns>
        public string GetChannel()
        {
            // The channel text comes straight from the implementation; the base returns an empty
            // string.
            return mInterface.GetChannel();
        }

        /// <summary>
        /// 项目id
        /// </summary>
        /// <returns></returns>
        public string GetPrjid() {
            return mInterface.GetPrjid();
        }

        /// <summary>
        /// 获取渠道AppID
        /// </summary>
        public string GetAppid()
        {
            return mInterface.GetAppid();
        }

        public string GetLsn()
        {
            return mInterface.GetLsn();
        }

        public string GetUuid()
        {
            return mInterface.GetUuid();
        }

        public string GetImsi()
        {
            return mInterface.GetImsi();
        }

        public string GetImei()
        {
            return mInterface.GetImei();
        }

        public int GetNetState()
        {
            // Returns the implementation's integer network state; the base default is -1.
            return mInterface.GetNetState();
        }

        public string GetAppkey()
        {           
            return mInterface.GetAppkey();
        }

        /// <summary>
        /// The app's signature as the platform reports it; Signature checks it.
        /// </summary>
        public string GetSignature()
        {
            return mInterface.GetSignature();
        }

        public void CheckSignature(UnityAction successCall, UnityAction failCall)
        {
            // Runs as a coroutine on this component, so the check can span frames and reports
            // through the two callbacks instead of a return value. Like any coroutine, it stops if
            // this object is deactivated or destroyed.
            StartCoroutine(Signature.CheckSignature(successCall, failCall));
        }

        public string GetPackageName()
        {
            return mInterface.GetPackageName();
        }

        public string GetVerName()
        {
            return mInterface.GetVerName();
        }

        public bool GetAuditSwitch()
        {
            return mInterface.GetAuditSwitch();
        }

        public string GetCustomSwitch(string key)
        {
            // Looks up a named switch and returns its value as a string. The base returns an empty
            // string for every key.
            return mInterface.GetCustomSwitch(key);
        }

        /// <summary>
        /// 打开游戏内的网页
        /// </summary>
        /// <param name="url"></param>
        public void OpenInnerUrl(string url) {
            mInterface.OpenInnerUrl(url);
        }
            

        /// <summary>
        /// 默认关闭按钮点击后退出，在按钮上有动效
        /// </summary>
        /// <param name="url"></param>
        public void OpenDialogWeb(string url,string title)
        {
            mInterface.OpenDialogWeb(url, title);
        }

        public void OpenActivityWeb(string url, string title)
        {
            mInterface.OpenActivityWeb(url, title);
        }

        public void NotifyNotification(int id, string body, long fireDate, int unitInterval, Dictionary<string, string> userinfo) {
            // id names the notification so that CancleNotification can target it later; userinfo
            // is passed through unchanged.
            mInterface.NotifyNotification(id, body, fireDate, unitInterval, userinfo);
        }

        public void CancleNotification(int id) {
            mInterface.CancleNotification(id);
        }

        public void CancleNotificationAll() {
            mInterface.CancleNotificationAll();
        }

        public bool Fastmark() {
            // Forwards the implementation's answer; the base answers false.
            return mInterface.Fastmark();
        }
        public void JumpComment() {
            mInterface.JumpComment();
        }
        public string GetRedPacketSwitch() {
            // The switch comes back as a string, not a bool.
            return mInterface.GetRedPacketSwitch();
        }
    }
}
