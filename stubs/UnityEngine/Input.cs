// Stand-in for UnityEngine.Input (the legacy input manager) with Touch, TouchPhase, KeyCode and
// Gyroscope. The host sets the mouse, the touches, the keys, the acceleration and the device
// orientation; the "Down" and "Up" answers last until the end of the frame that follows.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }

        /// <summary>The host's way of making a touch.</summary>
        public Touch(int fingerId, Vector2 position, TouchPhase phase, Vector2 deltaPosition = default)
        {
            this.fingerId = fingerId; this.position = position; this.phase = phase; this.deltaPosition = deltaPosition;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public class Gyroscope
    {
        public bool enabled { get; set; }
    }

    public static class Input
    {
        static Vector3 mouse;
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly List<Touch> touchList = new List<Touch>();
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

        static Input()
        {
            Engine.EndOfFrame += EndFrame;
            Engine.OnReset += Reset;
        }

        // ---- what the scripts read ----
        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && held[button];
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && down[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && up[button];

        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchList.Count) throw new ArgumentException("Index out of bounds.");
            return touchList[index];
        }

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Read by the scripts; the host sets it to tilt the phone.</summary>
        public static Vector3 acceleration { get; set; } = new Vector3(0, -1, 0);
        /// <summary>Read by the scripts; the host sets it to turn the phone.</summary>
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;
        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        // ---- the host's part ----
        /// <summary>Moves the mouse to a screen position and holds or lets go of the left button:
        /// a change of the button answers GetMouseButtonDown / Up until the end of the frame.</summary>
        public static void SetMouse(Vector2 position, bool leftHeld) => SetMouse(position, 0, leftHeld);

        public static void SetMouse(Vector2 position, int button, bool isHeld)
        {
            mouse = new Vector3(position.x, position.y, 0);
            if (isHeld && !held[button]) down[button] = true;
            if (!isHeld && held[button]) up[button] = true;
            held[button] = isHeld;
        }

        /// <summary>Sets the touches as given (phases included). At the end of each frame Began and Moved
        /// touches become Stationary and Ended or Canceled ones go away, as on a phone.</summary>
        public static void SetTouches(params Touch[] newTouches)
        {
            touchList.Clear();
            touchList.AddRange(newTouches);
        }

        /// <summary>Puts a finger down, moves it (phase Moved, deltaPosition from its last place) or
        /// lifts it (phase Ended), leaving the other touches as they are.</summary>
        public static void TouchDown(int fingerId, Vector2 position) => PutTouch(new Touch(fingerId, position, TouchPhase.Began));
        public static void TouchMove(int fingerId, Vector2 position)
        {
            var old = FindTouch(fingerId);
            var from = old.HasValue ? old.Value.position : position;
            PutTouch(new Touch(fingerId, position, old.HasValue ? TouchPhase.Moved : TouchPhase.Began, position - from));
        }
        public static void TouchUp(int fingerId, Vector2 position)
        {
            var old = FindTouch(fingerId);
            var from = old.HasValue ? old.Value.position : position;
            PutTouch(new Touch(fingerId, position, TouchPhase.Ended, position - from));
        }

        /// <summary>A key goes down (GetKeyDown, GetKey) until the end of the frame, then is let go.</summary>
        public static void PressKey(KeyCode key)
        {
            keysHeld.Add(key);
            keysDown.Add(key);
        }

        static Touch? FindTouch(int fingerId)
        {
            foreach (var t in touchList) if (t.fingerId == fingerId) return t;
            return null;
        }

        static void PutTouch(Touch touch)
        {
            int i = touchList.FindIndex(t => t.fingerId == touch.fingerId);
            if (i >= 0) touchList[i] = touch; else touchList.Add(touch);
        }

        static void EndFrame()
        {
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysDown.Clear();
            keysHeld.Clear();
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                var t = touchList[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                touchList[i] = t;
            }
        }

        static void Reset()
        {
            mouse = Vector3.zero;
            Array.Clear(held, 0, 3); Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
            touchList.Clear();
            keysHeld.Clear(); keysDown.Clear();
            acceleration = new Vector3(0, -1, 0);
            deviceOrientation = DeviceOrientation.Portrait;
            gyro = new Gyroscope();
        }
    }
}
