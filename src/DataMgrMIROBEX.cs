/*
 * Holds one static flag, isDebugVer, false by default, shared app-wide.
 */
using UnityEngine;

public class DataMgrMIROBEX : MonoBehaviour
{
    //是否开启log
    public static bool isDebugVer;
   
}
