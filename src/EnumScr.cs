/*
 * Holds a panel type enum and one static current value, NULL by default.
 */
using UnityEngine;

public class EnumScr : MonoBehaviour {
    public enum PanelType
    {
        NULL,
        HINT,//提示
        SkIPLEVEL,
        ExitPanel,
    }
    public static PanelType panelType;

}
