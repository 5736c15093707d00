/*
 * Declares a level component whose Start and Update methods are empty.
 */
using UnityEngine;

public class Level205 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
