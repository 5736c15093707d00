/*
 * Holds the level's draggable items as an inspector-set array and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Events;

public class Level214 : MonoBehaviour
{

    public DraggableItem[] items;

}
