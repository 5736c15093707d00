/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class Level4 : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
