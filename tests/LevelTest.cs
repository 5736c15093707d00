using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The host's part for a level test: the boot scene built as the player builds it, the game opened
/// at a level, and short ways to build that level's objects.
/// </summary>
public abstract class LevelTest : GameTest
{
    protected GameManager game;
    protected int level;

    /// <summary>Boots the game where the player left off at the level with this code name (the number in its script's name).</summary>
    protected GameManager Boot(string codeName)
    {
        game = BootScene.Build();
        level = game.currentLanguageLevelList.FindIndex(d => d.codeName == codeName) + 1;
        Assert.True(level > 0, "no level " + codeName);
        game.lastUnlockedLevel = level;
        PlayerPrefs.SetInt("current_level", level);
        Engine.Step();
        return game;
    }

    protected bool Passed => game.lastUnlockedLevel > level || PlayerPrefs.HasKey("game_completed");

    /// <summary>The wrong effect is on screen.</summary>
    protected static bool Wrong => UnityEngine.Object.FindObjectsOfType<AutoDestroySelf>().Any(e => e.name.StartsWith("WrongEffect"));

    /// <summary>How many correct effects are on screen.</summary>
    protected static int CorrectMarks() => UnityEngine.Object.FindObjectsOfType<AutoDestroySelf>().Count(e => e.name.StartsWith("CorrectEffect"));

    /// <summary>A finger presses the item where it stands, drags it to (x, y) and, unless told not to, lets go there.</summary>
    protected static void DragTo(Component item, float x, float y, bool release = true, int finger = 0)
    {
        var to = new Vector2(x, y);
        Pointer.Press(item.gameObject, item.transform.position, finger);
        Engine.Step();
        Pointer.Drag(to, finger);
        Engine.Step(3);
        if (release)
        {
            Pointer.Release(to, finger);
            Engine.Step(2);
        }
    }

    /// <summary>An object in the level's scene, with the given components.</summary>
    protected static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    protected static T Add<T>(string name, Transform parent = null) where T : Component
        => Obj(name, parent).AddComponent<T>();

    /// <summary>A UI object: a RectTransform at the given anchored position.</summary>
    protected static T UI<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
    {
        var go = Obj(name, parent, typeof(RectTransform));
        ((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    protected static AudioClip Clip(string name = "clip", float seconds = 0.5f) => AudioClip.Create(name, seconds);

    protected static Sprite Sprite(string name)
    {
        var s = UnityEngine.Sprite.Create(new Texture2D(10, 10), new Rect(0, 0, 10, 10), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }
}
