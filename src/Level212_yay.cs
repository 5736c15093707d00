/*
 * Each frame, in edit mode too, sets this rect's height delta to the vertical gap between its
 * anchored position and the target's.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteAlways]
public class Level212_yay : MonoBehaviour
{

    public RectTransform target;
    RectTransform rt;

    void Start() {
        rt = GetComponent<RectTransform>();
    }

    void Update() {
        if (target == null) return;
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, -rt.anchoredPosition.y + target.anchoredPosition.y );
    }

}
