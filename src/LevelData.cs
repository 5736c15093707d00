/*
 * A project asset, created from the editor's Create menu, that pairs a level's code name with its
 * scene reference.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LevelData", menuName = "LevelData", order = 1)]
public class LevelData : ScriptableObject
{
    public string codeName;
    public SceneReference scene;
}
