/*
 * Handles the back key on every frame: it closes the yuans ad, then shows PayManager's exit screen
 * if that is supported, or else loads one ExitPanel prefab and opens the exit_game ad. The object
 * persists across scenes, and the static isExistExitPanel flag, which ExitPanelUI clears, keeps a
 * second press from stacking panels.
 */
using UnityEngine;
using Obdatec;
using Obdatec.Extend;
using UnityEngine.UI;
public class ExitGameManager : MonoBehaviour
{
    public  static bool isExistExitPanel;//防止连点2次+

    void Awake()
    {
        //游戏场景加载中，突然删掉非DontDestroyOnLoad物体，手机游戏会崩溃or闪退
        DontDestroyOnLoad(this.gameObject);
    }

    bool isGameExit=false;
    public static bool isExistExit;
    static bool isExist = false;
    void Update()
    {
      
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("exitGame");
            
            bool isReady= PayManager.Instance.IsSupportExit();
            ADManager.Instance.CloseAd("yuans");
            if (GameObject.Find("CanvasYuans"))
                Destroy(GameObject.Find("CanvasYuans"));
           
            if (isReady)
            {
                isGameExit = true;
                PayManager.Instance.OpenExitGame();
               
               
                if (!isExistExit)//防止显示多个退出组件
                {
                    isExistExit = true;
                }
            }
            else
            {
                if (!isExistExitPanel)//防止显示多个退出组件
                {
                    isExistExitPanel = true;
                    Instantiate(Resources.Load<GameObject>("ExitPanel"));//安卓上安装自家退出插屏
                }
                // The ad opens on every press, even when a panel already exists.
                ADManager.Instance.OpenAd("exit_game");
            }
        }
        // After PayManager's exit screen has opened, the next tap clears the flags and sets
        // timeScale back to 1.
        if (isGameExit && Input.GetMouseButtonDown(0)) {
            isExistExit = false;
            isGameExit = false;
            Time.timeScale = 1;
        }

        
    }
}
