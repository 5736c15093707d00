/*
 * Button handlers for the ExitPanel prefab; each one clears ExitGameManager.isExistExitPanel so
 * the back key can open a new panel, restores time scale and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Obdatec;
using Obdatec.Extend;

public class ExitPanelUI : MonoBehaviour
{
    public void Btn_Yes() {
            ExitGameManager.isExistExitPanel = false;
        Time.timeScale = 1;
        Destroy(this.gameObject);
        // Only on Android does Yes also quit the application.
        if (Application.platform == RuntimePlatform.Android)
        {
            ToolManager.Instance.ApplicationExit();
        }
    }
    public void Btn_No()
    {
        ExitGameManager.isExistExitPanel = false;
        Time.timeScale = 1;
        Destroy(this.gameObject);
    }
    public void Btn_Close()
    {
        ExitGameManager.isExistExitPanel = false;
        Time.timeScale = 1;
        Destroy(this.gameObject);
    }
}
