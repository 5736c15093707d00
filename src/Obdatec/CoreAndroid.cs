/*
 * Android implementation of the platform services. Each method passes its arguments, under a
 * fixed native method name, to AndroidBridge.Instance.CallFun; the queries use the typed CallFun
 * overloads to return the native result.
 */
using System.Collections.Generic;
using UnityEngine;

using Obdatec.Extend;

namespace Obdatec
{
    class CoreAndroid : CoreBase
    {
        /// <summary>
        /// Nothing is set up here; the Java bridge class is looked up by AndroidBridge.Instance on
        /// the first call through it.
        /// </summary>
        public override void init()
        {
        }

        public override void UseCDKey(string dhm)
        {
            // Each native name below must match a static method of the Java bridge class exactly
            // as spelled, or the call fails on the Java side.
            AndroidBridge.Instance.CallFun("useCDKey", dhm);
        }

        public override bool CDKeyIsSupport()
        {
            // The typed overload returns the Java method's result converted to bool by
            // AndroidJavaClass.CallStatic.
            return AndroidBridge.Instance.CallFun<bool>("cdKeyIsSupport");
        }

        public override void OpenActivityPage()
        {
            AndroidBridge.Instance.CallFun("openActivityPage");
        }

        public override void OpenActivityNotice()
        {
            AndroidBridge.Instance.CallFun("openActivityNotice");
        }

        public override void OpenRank()
        {
            AndroidBridge.Instance.CallFun("openRank");
        }

        public override void OpenUserAgreement()
        {
            AndroidBridge.Instance.CallFun("openUserAgreement");
        }

        public override void OpenPrivacyPolicy()
        {
            AndroidBridge.Instance.CallFun("openPrivacyPolicy");
        }

        public override void OpenUserAgreementByWeb()
        {
            AndroidBridge.Instance.CallFun("openUserAgreementByWeb");
        }

        public override void OpenUserAgreementNoCompany()
        {
            AndroidBridge.Instance.CallFun("openUserAgreementNoCompany");
        }

        public override void OpenFeedback()
        {
            AndroidBridge.Instance.CallFun("openFeedback");
        }

        public override void SumbitRankData(string userId, int level, int score, int usedCoins, int leftCoins)
        {
            // The five arguments go over in this order, so the Java method has to take a string
            // followed by four ints.
            AndroidBridge.Instance.CallFun("sumbitRankData", userId, level, score, usedCoins, leftCoins);
        }

        public override void SetGameName(string gameName)
        {
            AndroidBridge.Instance.CallFun("setGameName", gameName);
        }

        public override string GetChannel()
        {
            // The string getters return whatever text the Java side gives back, so a caller should
            // check for null or empty before use, as Signature.CheckSignature does with the
            // signature.
            return AndroidBridge.Instance.CallFun<string>("getChannel");
        }

        public override string GetPrjid()
        {
            return AndroidBridge.Instance.CallFun<string>("getPrjid");
        }

        public override string GetAppid()
        {
            return AndroidBridge.Instance.CallFun<string>("getAppid");
        }

        public override string GetLsn()
        {
            return AndroidBridge.Instance.CallFun<string>("getLsn");
        }

        public override string GetUuid()
        {
            return AndroidBridge.Instance.CallFun<string>("getUuid");
        }

        public override string GetImsi()
        {
            return AndroidBridge.Instance.CallFun<string>("getImsi");
        }

        public override string GetImei()
        {
            return AndroidBridge.Instance.CallFun<string>("getImei");
        }

        public override string GetAppkey()
        {
            return AndroidBridge.Instance.CallFun<string>("getAppkey");
        }

        public override int GetNetState()
        {
            return AndroidBridge.Instance.CallFun<int>("getNetState");
        }

        public override string GetSignature()
        {
            // Signature.CheckSignature compares this value, ignoring case, against its list of
            // release signatures.
            return AndroidBridge.Instance.CallFun<string>("getSignature");
        }

        public override string GetPackageName()
        {
            return AndroidBridge.Instance.CallFun<string>("getPackageName");
        }

        public override string GetVerName()
        {
            return AndroidBridge.Instance.CallFun<string>("getVerName");
        }

        public override bool GetAuditSwitch()
        {
            return AndroidBridge.Instance.CallFun<bool>("getAuditSwitch");
        }

        public override void OpenInnerUrl(string url)
        {
            AndroidBridge.Instance.CallFun("openInnerUrl", url);
        }

        public override void OpenDialogWeb(string url, string title)
        {
            AndroidBridge.Instance.CallFun("openDialogWeb", url, title);
        }

        public override void OpenActivityWeb(string url, string title)
        {
            AndroidBridge.Instance.CallFun("openActivityWeb", url, title);
        }

        public override void NotifyNotification(int id, string body, long fireDate, int unitInterval, Dictionary<string, string> userinfo)
        {
            // A Java call can't take a C# Dictionary, so userinfo goes over as JSON text; a null
            // map becomes "{}", and the id is expected to come from NotificationIdHandler so each
            // reminder has its own.
            AndroidBridge.Instance.CallFun("notifyNotification", id, body, fireDate, unitInterval, AndroidBridge.ToJson(userinfo));
        }

        public override void CancleNotification(int id)
        {
            // The same id that was passed to NotifyNotification is needed here to cancel that one
            // reminder.
            AndroidBridge.Instance.CallFun("cancleNotification", id);
        }

        public override void CancleNotificationAll()
        {
            AndroidBridge.Instance.CallFun("cancleNotificationAll");
        }

        public override bool Fastmark()
        {
            return AndroidBridge.Instance.CallFun<bool>("fastmark");
        }

        public override void JumpComment()
        {
            AndroidBridge.Instance.CallFun("jumpComment");
        }

        public override string GetCustomSwitch(string key)
        {
            // The switch value is returned as raw text, and any parsing of it is left to the
            // caller.
            return AndroidBridge.Instance.CallFun<string>("getCustomSwitch", key);
        }

        public override string GetRedPacketSwitch()
        {
            return AndroidBridge.Instance.CallFun<string>("getRedPacketSwitch");
        }
    }
}
