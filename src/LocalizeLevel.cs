/*
 * Adapts a level to the current language as it wakes. For each ActivateItem, only the object
 * assigned to Strings.curLang is turned on, and the item's other assigned objects are turned off.
 * For each MoveItem, the item is moved to the world position of the marker assigned to the current
 * language, or left in place when none is assigned. Doing this in Awake means later Start calls
 * already see the final layout.
 */
using UnityEngine;
using TMPro;
using System;

public class LocalizeLevel : MonoBehaviour
{
    /// <summary>
    /// Holds one object per language. Empty slots are skipped, so if the current language has no
    /// object, every assigned one ends up inactive.
    /// </summary>
    [Serializable]
    public class ActivateItem
    {
        public GameObject en;
        public GameObject tr;
        public GameObject es;
        public GameObject pt;
        public GameObject de;
        public GameObject fr;
        public GameObject it;
        public GameObject ru;
        public GameObject cns;
        public GameObject vt;
        public GameObject cnt;
        public GameObject kr;
        public GameObject pl;
        public GameObject jp;
        public GameObject th;
        public GameObject hi;
        public GameObject @in;
        public GameObject ms;
        public GameObject ar;
    }
    /// <summary>
    /// Holds one movable item and optional marker transforms whose world positions serve as its
    /// per-language positions.
    /// </summary>
    [Serializable]
    public class MoveItem
    {
        public Transform item;
        public Transform posEN;
        public Transform posTR;
        public Transform posES;
        public Transform posPT;
        public Transform posDE;
        public Transform posFR;
        public Transform posIT;
        public Transform posRU;
        public Transform posCNS;
        public Transform posVN;
        public Transform posCNT;
        public Transform posKR;
        public Transform posPL;
        public Transform posJP;
        public Transform posTH;
        public Transform posHI;
        public Transform posIN;
        public Transform posMS;
        public Transform posAR;
    }

    /// <summary>
    /// Each entry is handled independently, so one level can switch several groups of objects.
    /// </summary>
    [Header("Set Active")]
    [SerializeField]
    private ActivateItem[] activateItems;

    /// <summary>
    /// Each entry moves its own item, so item must be assigned whenever the current language has a
    /// marker.
    /// </summary>
    [Header("Move")]
    [SerializeField]
    private MoveItem[] moveItems;

    private void Awake()
    {
        // Either array may be null, and its pass is then skipped.
        if(activateItems!=null)
            foreach (var item in activateItems)
            {
                // Every assigned slot is set each time, on when its language is current and off
                // otherwise, so the result does not depend on the objects' saved active state.
                if (item.en != null)
                    item.en.SetActive(Strings.curLang == Strings.Language.EN);
                if (item.tr != null)
                    item.tr.SetActive(Strings.curLang == Strings.Language.TR);
                if (item.es != null)
                    item.es.SetActive(Strings.curLang == Strings.Language.ES);
                if (item.pt != null)
                    item.pt.SetActive(Strings.curLang == Strings.Language.PT);
                if (item.de != null)
                    item.de.SetActive(Strings.curLang == Strings.Language.DE);
                if (item.fr != null)
                    item.fr.SetActive(Strings.curLang == Strings.Language.FR);
                if (item.it != null)
                    item.it.SetActive(Strings.curLang == Strings.Language.IT);
                if (item.ru != null)
                    item.ru.SetActive(Strings.curLang == Strings.Language.RU);
                if (item.cns != null)
                    item.cns.SetActive(Strings.curLang == Strings.Language.CNS);
                // The vt field is matched against Language.VN.
                if (item.vt != null)
                    item.vt.SetActive(Strings.curLang == Strings.Language.VN);
                if (item.cnt != null)
                    item.cnt.SetActive(Strings.curLang == Strings.Language.CNT);
                if (item.kr != null)
                    item.kr.SetActive(Strings.curLang == Strings.Language.KR);
                if (item.pl != null)
                    item.pl.SetActive(Strings.curLang == Strings.Language.PL);
                if (item.jp != null)
                    item.jp.SetActive(Strings.curLang == Strings.Language.JP);
                if (item.th != null)
                    item.th.SetActive(Strings.curLang == Strings.Language.TH);
                if (item.hi != null)
                    item.hi.SetActive(Strings.curLang == Strings.Language.HI);
                if (item.@in != null)
                    item.@in.SetActive(Strings.curLang == Strings.Language.IN);
                if (item.ms != null)
                    item.ms.SetActive(Strings.curLang == Strings.Language.MS);
                if (item.ar != null)
                    item.ar.SetActive(Strings.curLang == Strings.Language.AR);
            }

        // Moves each item according to the chain below, where only the current language's branch
        // can match.
        if (moveItems != null)
            foreach (var item in moveItems)
            {
            // A language with no marker leaves the item where it is. CNS moves the item only in
            // the scene named Level44, and elsewhere keeps its position.
            if (Strings.curLang == Strings.Language.EN && item.posEN != null)
                item.item.position = item.posEN.position;
            else if (Strings.curLang == Strings.Language.TR && item.posTR != null)
                item.item.position = item.posTR.position;
            else if (Strings.curLang == Strings.Language.ES && item.posES != null)
                item.item.position = item.posES.position;
            else if (Strings.curLang == Strings.Language.PT && item.posPT != null)
                item.item.position = item.posPT.position;
            else if (Strings.curLang == Strings.Language.DE && item.posDE != null)
                item.item.position = item.posDE.position;
            else if (Strings.curLang == Strings.Language.FR && item.posFR != null)
                item.item.position = item.posFR.position;
            else if (Strings.curLang == Strings.Language.IT && item.posIT != null)
                item.item.position = item.posIT.position;
            else if (Strings.curLang == Strings.Language.RU && item.posRU != null)
                item.item.position = item.posRU.position;
            else if (Strings.curLang == Strings.Language.CNS && item.posCNS != null &&
                    UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Level44")
                item.item.position = item.posCNS.position;
            else if (Strings.curLang == Strings.Language.VN && item.posVN != null)
                item.item.position = item.posVN.position;
            else if (Strings.curLang == Strings.Language.CNT && item.posCNT != null)
                item.item.position = item.posCNT.position;
            else if (Strings.curLang == Strings.Language.KR && item.posKR != null)
                item.item.position = item.posKR.position;
            else if (Strings.curLang == Strings.Language.PL && item.posPL != null)
                item.item.position = item.posPL.position;
            else if (Strings.curLang == Strings.Language.JP && item.posJP != null)
                item.item.position = item.posJP.position;
            else if (Strings.curLang == Strings.Language.TH && item.posTH != null)
                item.item.position = item.posTH.position;
            else if (Strings.curLang == Strings.Language.HI && item.posHI != null)
                item.item.position = item.posHI.position;
            else if (Strings.curLang == Strings.Language.IN && item.posIN != null)
                item.item.position = item.posIN.position;
            else if (Strings.curLang == Strings.Language.MS && item.posMS != null)
                item.item.position = item.posMS.position;
            else if (Strings.curLang == Strings.Language.AR && item.posAR != null)
                item.item.position = item.posAR.position;
        }
    }
}
