using System;

/// <summary>
/// Names a scene for SceneManager, as LevelData.scene does.
/// </summary>
[Serializable]
public class SceneReference
{
    public string sceneName;

    public SceneReference(string sceneName)
    {
        this.sceneName = sceneName;
    }

    public static implicit operator string(SceneReference scene)
    {
        return scene.sceneName;
    }
}
