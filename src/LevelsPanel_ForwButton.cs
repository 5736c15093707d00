/*
 * Has empty Start and Update bodies, so it does nothing at runtime.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsPanel_ForwButton : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
