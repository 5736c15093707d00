/*
 * Pins this object every late update to its Start position, in edit mode too; z becomes 0.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteAlways]
public class Level214_bg : MonoBehaviour
{

    Vector2 pos = Vector2.zero;

    void Start()
    {
        pos = transform.position;
    }

    void LateUpdate()
    {
        transform.position = pos;
    }

}
