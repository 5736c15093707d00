// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces, BaseEventData and
// PointerEventData, UIBehaviour, EventTrigger, and the event system's routing of a touch (what
// Unity's input module and ExecuteEvents do). There is no raycaster: the host names the object
// under the finger through the static Pointer class, which sends the events up the hierarchy as
// Unity does and drives Input (mouse and a touch) so that scripts that poll Input see the same gesture.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class BaseEventData
    {
        public bool used { get; private set; }
        public void Use() => used = true;
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerCurrentRaycastGameObject { get; set; }
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
        public bool useDragThreshold { get; set; } = true;
        public float clickTime { get; set; }
        public int clickCount { get; set; }

        public bool IsPointerMoving() => delta.sqrMagnitude > 0f;
    }

    /// <summary>Base of the UI components.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    /// <summary>Takes every pointer event; a subclass overrides the ones it wants.</summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
    {
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnDrop(PointerEventData eventData) { }
    }

    /// <summary>
    /// The host's finger. Press puts a finger down on an object, Drag moves it (optionally over
    /// another object), Release lifts it, Click is Press and Release on one object. Each pointer id
    /// of 0 or more is a finger (touch fingerId); pointer 0 also moves the mouse and its left button,
    /// and pointer -1 is the mouse's left button alone, as Unity numbers it.
    /// Routing, as Unity's input module does it:
    /// - press: OnPointerEnter to the newly entered objects, OnPointerDown to the first object up the
    ///   hierarchy that handles it (else the first click handler becomes the pressed object), the
    ///   first drag handler up the hierarchy gets OnInitializePotentialDrag;
    /// - move: enter / exit when the object under the finger changes; once the finger is
    ///   dragThreshold pixels from where it went down, OnBeginDrag, then OnDrag on each move, to the
    ///   drag handler; when the drag handler is not the pressed object, the pressed one gets
    ///   OnPointerUp at the start of the drag and no click follows;
    /// - release: OnPointerUp to the pressed object, OnPointerClick to it when the click handler
    ///   under the finger is that same object, else OnDrop up the hierarchy when dragging; OnEndDrag
    ///   to the drag handler; OnPointerExit up the hierarchy of the entered object.
    /// Only active and enabled behaviours take events. A named object is under the finger only if it
    /// is active and, when it has Graphics or colliders, one of them takes raycasts (else nothing is).
    /// Pointers 0 and -1 also send OnMouseEnter / OnMouseDown / OnMouseUp / OnMouseUpAsButton / OnMouseExit
    /// to an object with a collider, and OnMouseDrag to it each frame while held after OnMouseDown, as
    /// Unity does for the mouse (touches act as the mouse).
    /// </summary>
    public static class Pointer
    {
        /// <summary>Pixels the finger must travel before a drag starts (EventSystem.pixelDragThreshold).</summary>
        public static float dragThreshold = 10f;

        class State
        {
            public PointerEventData data;
            public GameObject over;
            public GameObject mouseDownOn, mouseOver;
        }

        static readonly Dictionary<int, State> pointers = new Dictionary<int, State>();

        static Pointer()
        {
            Engine.OnReset += () => { pointers.Clear(); dragThreshold = 10f; };
            Engine.BeforeUpdate += () =>
            {
                // Unity sends OnMouseDrag each frame while the mouse stays down after an OnMouseDown.
                foreach (var s in pointers.Values.ToList())
                    if (s.data.pointerId <= 0 && s.mouseDownOn != null) Engine.SendToObject(s.mouseDownOn, "OnMouseDrag");
            };
        }

        /// <summary>The event data of a finger that is down, else null.</summary>
        public static PointerEventData Current(int pointerId = 0) => pointers.TryGetValue(pointerId, out var s) ? s.data : null;

        /// <summary>Puts finger pointerId down at screenPos on target (null: on nothing).</summary>
        public static PointerEventData Press(GameObject target, Vector2 screenPos, int pointerId = 0)
        {
            if (pointers.ContainsKey(pointerId)) Release(screenPos, pointerId);
            var go = Hit(target);
            var data = new PointerEventData
            {
                pointerId = pointerId, position = screenPos, pressPosition = screenPos, delta = Vector2.zero,
                button = PointerEventData.InputButton.Left, eligibleForClick = true, useDragThreshold = true,
                pointerCurrentRaycastGameObject = go, clickTime = Time.unscaledTime, clickCount = 1
            };
            var s = new State { data = data, over = go };
            pointers[pointerId] = s;
            if (pointerId <= 0) Input.SetMouse(screenPos, true);
            if (pointerId >= 0) Input.TouchDown(pointerId, screenPos);

            if (pointerId <= 0) MouseOver(s, go);
            EnterAndExit(data, go);
            var pressed = ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            if (pressed == null) pressed = GetEventHandler<IPointerClickHandler>(go);
            data.pointerPress = pressed;
            data.rawPointerPress = go;
            data.pointerDrag = GetEventHandler<IDragHandler>(go);
            if (data.pointerDrag != null) Execute<IInitializePotentialDragHandler>(data.pointerDrag, h => h.OnInitializePotentialDrag(data));
            if (pointerId <= 0 && HasCollider(go))
            {
                s.mouseDownOn = go;
                Engine.SendToObject(go, "OnMouseDown");
            }
            return data;
        }

        /// <summary>Moves finger pointerId to screenPos, still over the object it is over.</summary>
        public static void Drag(Vector2 screenPos, int pointerId = 0)
        {
            if (pointers.TryGetValue(pointerId, out var s)) Move(s, s.over, screenPos);
        }

        /// <summary>Moves finger pointerId to screenPos over the object over (null: over nothing).</summary>
        public static void Drag(GameObject over, Vector2 screenPos, int pointerId = 0)
        {
            if (pointers.TryGetValue(pointerId, out var s)) Move(s, Hit(over), screenPos);
        }

        /// <summary>Lifts finger pointerId at screenPos over the object it is over.</summary>
        public static void Release(Vector2 screenPos, int pointerId = 0)
        {
            if (pointers.TryGetValue(pointerId, out var s)) Lift(s, s.over, screenPos);
        }

        /// <summary>Lifts finger pointerId over the object over (null: over nothing), at its current place.</summary>
        public static void Release(GameObject over, int pointerId = 0)
        {
            if (pointers.TryGetValue(pointerId, out var s)) Lift(s, Hit(over), s.data.position);
        }

        /// <summary>Lifts finger pointerId at screenPos over the object over (null: over nothing).</summary>
        public static void Release(GameObject over, Vector2 screenPos, int pointerId = 0)
        {
            if (pointers.TryGetValue(pointerId, out var s)) Lift(s, Hit(over), screenPos);
        }

        /// <summary>A tap: Press and Release on target at screenPos (default: target's position).</summary>
        public static void Click(GameObject target, Vector2? screenPos = null, int pointerId = 0)
        {
            var pos = screenPos ?? (target != null ? (Vector2)target.transform.position : Vector2.zero);
            Press(target, pos, pointerId);
            Release(pos, pointerId);
        }

        static void Move(State s, GameObject go, Vector2 screenPos)
        {
            var data = s.data;
            data.delta = screenPos - data.position;
            data.position = screenPos;
            data.pointerCurrentRaycastGameObject = go;
            s.over = go;
            if (data.pointerId <= 0) Input.SetMouse(screenPos, true);
            if (data.pointerId >= 0) Input.TouchMove(data.pointerId, screenPos);
            if (data.pointerId <= 0) MouseOver(s, go);
            EnterAndExit(data, go);

            if (!data.IsPointerMoving() || data.pointerDrag == null) return;
            if (!data.dragging && (!data.useDragThreshold || (data.pressPosition - screenPos).sqrMagnitude >= dragThreshold * dragThreshold))
            {
                var dragTarget = data.pointerDrag;
                Execute<IBeginDragHandler>(dragTarget, h => h.OnBeginDrag(data));
                data.dragging = true;
            }
            if (data.dragging)
            {
                if (data.pointerPress != data.pointerDrag)
                {
                    Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
                    data.eligibleForClick = false;
                    data.pointerPress = null;
                    data.rawPointerPress = null;
                }
                Execute<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
            }
        }

        static void Lift(State s, GameObject go, Vector2 screenPos)
        {
            var data = s.data;
            data.delta = screenPos - data.position;
            data.position = screenPos;
            data.pointerCurrentRaycastGameObject = go;
            s.over = go;
            pointers.Remove(data.pointerId);
            if (data.pointerId <= 0) Input.SetMouse(screenPos, false);
            if (data.pointerId >= 0) Input.TouchUp(data.pointerId, screenPos);

            Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            var clickHandler = GetEventHandler<IPointerClickHandler>(go);
            if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
                Execute<IPointerClickHandler>(data.pointerPress, h => h.OnPointerClick(data));
            else if (data.pointerDrag != null && data.dragging)
                ExecuteHierarchy<IDropHandler>(go, h => h.OnDrop(data));
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;
            if (data.pointerDrag != null && data.dragging)
                Execute<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
            data.dragging = false;
            data.pointerDrag = null;
            ExecuteHierarchy<IPointerExitHandler>(data.pointerEnter, h => h.OnPointerExit(data));
            data.pointerEnter = null;

            if (data.pointerId <= 0)
            {
                var downOn = s.mouseDownOn;
                s.mouseDownOn = null;
                if (downOn != null)
                {
                    Engine.SendToObject(downOn, "OnMouseUp");
                    if (downOn == go) Engine.SendToObject(downOn, "OnMouseUpAsButton");
                }
                MouseOver(s, null);
            }
        }

        // ---- routing, as ExecuteEvents does ----
        static bool Takes<T>(Component c) where T : class
            => c is T && c != null && (!(c is Behaviour b) || b.isActiveAndEnabled);

        static bool Execute<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null || !go) return false;
            var handlers = go.GetComponents<Component>().Where(Takes<T>).ToList();
            foreach (var c in handlers)
            {
                if (!Takes<T>(c)) continue;
                try { call(c as T); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }

        static GameObject GetEventHandler<T>(GameObject go) where T : class
        {
            if (go == null || !go) return null;
            for (var t = go.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponents<Component>().Any(Takes<T>)) return t.gameObject;
            return null;
        }

        static GameObject ExecuteHierarchy<T>(GameObject root, Action<T> call) where T : class
        {
            if (root == null || !root) return null;
            for (var t = root.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, call)) return t.gameObject;
            return null;
        }

        static void EnterAndExit(PointerEventData data, GameObject newEnter)
        {
            if (newEnter == null || data.pointerEnter == null)
            {
                if (data.pointerEnter != null)
                    for (var t = data.pointerEnter.transform; t != null; t = t.parent)
                        Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(data));
                data.pointerEnter = null;
                if (newEnter == null) return;
            }
            if (data.pointerEnter == newEnter) return;
            var common = CommonRoot(data.pointerEnter, newEnter);
            if (data.pointerEnter != null)
                for (var t = data.pointerEnter.transform; t != null && t.gameObject != common; t = t.parent)
                    Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(data));
            data.pointerEnter = newEnter;
            for (var t = newEnter.transform; t != null && t.gameObject != common; t = t.parent)
                Execute<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(data));
        }

        static GameObject CommonRoot(GameObject a, GameObject b)
        {
            if (a == null || b == null) return null;
            for (var t = a.transform; t != null; t = t.parent)
                for (var u = b.transform; u != null; u = u.parent)
                    if (t == u) return t.gameObject;
            return null;
        }

        /// <summary>What a raycast would hit at the named object: the object, unless it is inactive or it
        /// has Graphics or colliders and none of them takes raycasts (an enabled Graphic with raycastTarget
        /// on, an enabled collider); then nothing.</summary>
        static GameObject Hit(GameObject target)
        {
            if (target == null || !target || !target.activeInHierarchy) return null;
            var graphics = target.GetComponents<UI.Graphic>();
            var colliders = target.GetComponents<Component>().Where(IsCollider).ToList();
            if (graphics.Length == 0 && colliders.Count == 0) return target;
            if (graphics.Any(g => g.isActiveAndEnabled && g.raycastTarget)) return target;
            if (colliders.Any(c => !(c is Behaviour b) || b.isActiveAndEnabled)) return target;
            return null;
        }

        // ---- the mouse messages (OnMouse*) for objects with colliders ----
        static bool IsCollider(Component c)
        {
            for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                if (t.Name == "Collider2D" || t.Name == "Collider") return true;
            return false;
        }

        static bool HasCollider(GameObject go) => go != null && go.GetComponents<Component>().Any(IsCollider);

        static void MouseOver(State s, GameObject go)
        {
            var now = HasCollider(go) ? go : null;
            if (s.mouseOver == now) return;
            if (s.mouseOver != null) Engine.SendToObject(s.mouseOver, "OnMouseExit");
            s.mouseOver = now;
            if (now != null) Engine.SendToObject(now, "OnMouseEnter");
        }
    }
}
