/*
 * Removes the entire GameObject through Object.Destroy's one-argument overload.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
