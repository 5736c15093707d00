/*
 * Lets an object follow a mouse or touch pointer while pressed. OnPointerDown records the pointer
 * and the gap between item and finger; then either Update writes the new position each frame or,
 * with useRb2d, FixedUpdate moves the Rigidbody2D, and OnPointerUp stops both. The pos property
 * hides whether positions are world or screen coordinates. Press and release fire DragStartedEvent
 * and DragEndedEvent.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class DraggableItem : EventTrigger
{
    //Drag Options
    public DragType dragType = DragType.Both;
    public bool constrainPosition = false;
    public RectTransform constaintsRect;
    /// <summary>
    /// World-size copy of constaintsRect's box, from its sizeDelta times the Canvas scale; only its
    /// width and height are used for clamping.
    /// </summary>
    Rect constrantsRect2 = Rect.zero;
    public bool supportMultiTouch = true;

    //Listeners
    [System.NonSerialized]
    public UnityEvent DragStartedEvent = new UnityEvent();
    [System.NonSerialized]
    public UnityEvent DragEndedEvent = new UnityEvent();

    //Configurations
    public Rect constrains;
    /// <summary>
    /// Item position minus finger position at press time, so the item keeps the point where it was
    /// grabbed instead of jumping under the finger.
    /// </summary>
    Vector2 offset = Vector2.zero;

    [System.NonSerialized]
    public bool dragging = false;

    public bool useRb2d = false;
    Rigidbody2D rb;

    public bool canvasScreenSpace = false;

    private Camera _mainCam;
    public Camera mainCam
    {
        get
        {
            if (_mainCam == null)
                _mainCam = Camera.main;
            return _mainCam;
        }
    }

    Transform canvas;

    void Start()
    {
        if (useRb2d)
            rb = GetComponent<Rigidbody2D>();

        if(constrainPosition)
        {
            canvas = GameObject.Find("Canvas").transform;
            // Needs an object named Canvas and an assigned constaintsRect whenever
            // constrainPosition is on.
            constrantsRect2 = new Rect(constaintsRect.position, constaintsRect.sizeDelta * canvas.localScale);
        }
        
    }

    int pointerId = -1;

    public void Disable()
    {
        // Ends any drag and fires DragEndedEvent before the component is turned off; OnPointerUp
        // never reads its argument, so null is accepted.
        OnPointerUp(null);
        this.enabled = false;
    }

    public void Enable()
    {
        this.enabled = true;
    }

    public void Update()
    {
        if (useRb2d)
            return;

        if (dragging)
        {
            // Example: an item at (5,3) pressed with the finger at (4,1) gives offset (1,2); when
            // the finger reaches (6,1), Both puts the item at (7,3), Horizontal keeps y at 3 and
            // Vertical keeps x at 5.
            if (dragType == DragType.Both)
                pos = offset + fingerPos;
            else if (dragType == DragType.Horizontal)
                pos = new Vector2(offset.x + fingerPos.x, pos.y);
            else if (dragType == DragType.Vertical)
                pos = new Vector2(pos.x, offset.y + fingerPos.y);

            if(constrainPosition)
            {
                // The box is centred on constaintsRect's world position: a sizeDelta of 400 by 200
                // with a Canvas scale of 0.01 gives 4 by 2, so x stays within centre ±2 and y
                // within ±1.
                var clampX = Mathf.Clamp(pos.x, constaintsRect.transform.position.x - constrantsRect2.width / 2, constaintsRect.transform.position.x + constrantsRect2.width/2);
                var clampY = Mathf.Clamp(pos.y, constaintsRect.transform.position.y - constrantsRect2.height / 2, constaintsRect.transform.position.y + constrantsRect2.height / 2);

                pos = new Vector2(clampX, clampY);
            }
        }
    }

    private void FixedUpdate()
    {
        if (!useRb2d)
            return;

        if (dragging)
        {

            // This path moves the physics body and applies no constraint box.
            if (dragType == DragType.Both)
                rb.MovePosition(offset + fingerPos);
            else if (dragType == DragType.Horizontal)
                rb.MovePosition(new Vector2(offset.x + fingerPos.x, pos.y));
            else if (dragType == DragType.Vertical)
                rb.MovePosition(new Vector2(pos.x, offset.y + fingerPos.y));


        }
    }

    //Drag started
    public override void OnPointerDown(PointerEventData eventData)
    {

        pointerId = eventData.pointerId;
        offset = pos - fingerPos;
        dragging = true;
        DragStartedEvent?.Invoke();

        if (useRb2d)
        {
            // Zeroing the body's motion stops leftover velocity from carrying it away from the
            // finger.
            rb.velocity = Vector2.zero;
            rb.angularVelocity = 0;
        }


    }

    //Drag ended
    public override void OnPointerUp(PointerEventData eventData)
    {
        dragging = false;
        DragEndedEvent?.Invoke();
    }

    //Get/Set the position of the item
    Vector2 pos
    {
        get
        {
            if (canvasScreenSpace)
                return mainCam.WorldToScreenPoint(transform.position);
            else
                return transform.position;
        }
        set
        {
            // In screen-space mode the value is turned back into world space and z is forced to 0.
            if (canvasScreenSpace)
            {
                Vector3 newPos = mainCam.ScreenToWorldPoint(value);
                transform.position = new Vector3(newPos.x, newPos.y, 0);
            }
            else
                transform.position = value;
        }
    }

    //Return the position of the finger/touch
    Vector2 fingerPos
    {
        get
        {
            if (!supportMultiTouch || pointerId < 0)

                return Input.mousePosition;


            else

                return Input.touches.First(t => t.fingerId == pointerId).position;
        }
    }
    private void Reset()
    {
        // Editor default: a 100 by 100 box centred on the current position.
        constrains = new Rect(Vector2.zero, Vector2.one * 100);
        constrains.center = transform.position;
    }

    private void OnDrawGizmos()
    {
        // Draws the clamp area as a green wire box in the Scene view, sizing it the same way Start
        // does.
        if(constrainPosition && constaintsRect != null)
        {
            canvas = GameObject.Find("Canvas").transform;
            constrantsRect2 = new Rect(constaintsRect.position, constaintsRect.sizeDelta * canvas.localScale);
            Gizmos.color = Color.green;
            Gizmos.DrawWireCube(constaintsRect.transform.position, constrantsRect2.size);
        }
    }

    public enum DragType
    {
        Horizontal,
        Vertical,
        Both
    }

}
