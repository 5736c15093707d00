/*
 * Declares a component that has no fields and does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level79_Items : MonoBehaviour {
}
