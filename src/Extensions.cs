using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Small helpers that the level scripts call as extension methods.
/// </summary>
public static class Extensions
{
    /// <summary>
    /// Runs the action after the given seconds of scaled time, on this behaviour's coroutines.
    /// </summary>
    public static Coroutine WaitAndDo(this MonoBehaviour behaviour, float seconds, Action action)
    {
        return behaviour.StartCoroutine(WaitAndDoRoutine(seconds, action));
    }

    static IEnumerator WaitAndDoRoutine(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>
    /// The colour with the named parts replaced.
    /// </summary>
    public static Color Set(this Color color, float? r = null, float? g = null, float? b = null, float? a = null)
    {
        return new Color(r ?? color.r, g ?? color.g, b ?? color.b, a ?? color.a);
    }

    /// <summary>
    /// Plays the clip through AudioManager's pool, so that AudioManager.Stop can stop it.
    /// </summary>
    public static void Play(this AudioClip clip)
    {
        clip.Play(1f);
    }

    /// <summary>
    /// Plays the clip through AudioManager's pool at the given volume.
    /// </summary>
    public static void Play(this AudioClip clip, float volume)
    {
        AudioManager.instance.Play(clip);
        var source = AudioManager.instance.GetComponents<AudioSource>().LastOrDefault(s => s.clip == clip && s.isPlaying);
        if (source != null)
            source.volume = volume;
    }

    /// <summary>
    /// The vector turned counter-clockwise by the given degrees.
    /// </summary>
    public static Vector2 Rotate(this Vector2 v, float degrees)
    {
        float rad = degrees * Mathf.Deg2Rad;
        float sin = Mathf.Sin(rad), cos = Mathf.Cos(rad);
        return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
    }

    /// <summary>
    /// Hides this object and shows the other instead (Level284 swaps the two back and forth, each
    /// where the scene placed it).
    /// </summary>
    public static void ReplaceWith(this GameObject go, GameObject other)
    {
        go.SetActive(false);
        other.SetActive(true);
    }

    /// <summary>
    /// Adds a listener that runs on the first invoke only.
    /// </summary>
    public static void AddListenerOnce(this UnityEvent unityEvent, UnityAction action)
    {
        UnityAction once = null;
        once = () =>
        {
            unityEvent.RemoveListener(once);
            action();
        };
        unityEvent.AddListener(once);
    }

    /// <summary>
    /// A screen point in an overlay canvas' local space, where world units are screen pixels.
    /// </summary>
    public static Vector2 ScreenToCanvasPoint(this Vector2 screenPoint, RectTransform canvas)
    {
        return canvas.InverseTransformPoint(screenPoint);
    }

    /// <summary>
    /// The angle moved into the range -180 to 180.
    /// </summary>
    public static float ClampAngle_180(this float angle)
    {
        angle %= 360f;
        if (angle > 180f)
            angle -= 360f;
        else if (angle < -180f)
            angle += 360f;
        return angle;
    }
}
