/*
 * Moves an object with the mouse or a touch while a pointer is held on it. The movement can be
 * limited to one axis, clamped inside a rectangle, or driven through a Rigidbody2D. OnPointerDown
 * records the pointer id and the offset between object and finger, then sets dragging. Until
 * OnPointerUp clears the flag, Update (no Rigidbody2D) or FixedUpdate (with one) places the object
 * at finger plus offset. The pos property keeps that offset and target in one space: screen pixels
 * through the main camera, or raw world coordinates. On release the object can tween back to the
 * position captured in Start, and a new press kills that tween.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class DraggableItemV2 : EventTrigger
{
	/// <summary>
	/// Raised from OnPointerDown and OnPointerUp; Disable also raises the end event through
	/// OnPointerUp even when no drag is running.
	/// </summary>
	[System.NonSerialized] public UnityEvent DragStartedEvent = new UnityEvent();
	[System.NonSerialized] public UnityEvent DragEndedEvent = new UnityEvent();

	public bool constrainPosition;
	public RectTransform constaintsRect;
	[System.NonSerialized] public bool dragging;
	public DragType dragType = DragType.Both;


	public bool canvasScreenSpace;

	public bool supportMultiTouch;
	private int pointerId = -1;
	/// <summary>
	/// Filled once in Start. Clamping reads only its width and height, and takes the centre from
	/// the live position of constaintsRect.
	/// </summary>
	private Rect constrantsRect2 = Rect.zero;

	public bool autoResetPosOnRelease;
	public float autoResetDur = 1f;
	public AudioClip autoResetSound;

	private Vector2 pos
	{
		get
		{
			// In screen-space mode the value is in screen pixels, and the setter writes z as 0
			// after converting back to world space.
			if (canvasScreenSpace)
				return mainCam.WorldToScreenPoint(transform.position);
			else
				return transform.position;
		}
		set
		{
			if (canvasScreenSpace)
			{
				var pos = mainCam.ScreenToWorldPoint(value);
				transform.position = new Vector3(pos.x, pos.y, 0);
			}
			else
				transform.position = value;
		}
	}

	private Rigidbody2D rb;
	private Vector2 startPos;
	private Camera _mainCam;
	private Transform canvas;

	/// <summary>
	/// With multi-touch, the touch is the one whose finger id is the pointer id saved on press; a
	/// mouse (a negative pointer id) reads the mouse position.
	/// </summary>
	private Vector2 fingerPos
	{
		get
		{
			if (!supportMultiTouch || pointerId < 0)
				return Input.mousePosition;
			else
				return Input.touches.First(t => t.fingerId == pointerId).position;
		}
	}

	public Camera mainCam
	{
		get
		{
			// Looks up Camera.main on first use and again whenever the cached reference is null.
			if (_mainCam == null)
				_mainCam = Camera.main;
			return _mainCam;
		}
	}

	void Start()
	{
		if (useRb2d)
			rb = GetComponent<Rigidbody2D>();

		if (constrainPosition)
		{
			// Needs a GameObject named Canvas; its x scale converts constaintsRect values into the
			// space that pos uses.
			canvas = GameObject.Find("Canvas").transform;
			if (canvasScreenSpace)
				constrantsRect2 = new Rect((Vector2)(constaintsRect.position / canvas.localScale.x), constaintsRect.sizeDelta);
			else
				constrantsRect2 = new Rect((Vector2)constaintsRect.position, constaintsRect.sizeDelta * (Vector2)canvas.localScale);
		}
		
		// Captured before any drag; this world position is the target ResetPosition tweens back
		// to.
		startPos = transform.position;

	}

	public void Disable()
	{
		enabled = false;
		// OnPointerUp does not read its argument, so null is accepted; because enabled is already
		// false, no auto reset runs.
		OnPointerUp(null);
	}
	public void Enable()
	{
		enabled = true;
	}
	
	public bool useRb2d;
	private Vector2 offset = Vector2.zero;
	public void Update()
	{
		if (!useRb2d && dragging)
		{
			var targetPos = Vector2.zero;
			// Horizontal and Vertical keep the other axis at its current value. Example: offset
			// (10, -5), finger (200, 300) and Horizontal give (210, current y).
			if (dragType == DragType.Both)
				targetPos = offset + fingerPos;
			else if (dragType == DragType.Horizontal)
				targetPos = new Vector2(offset.x + fingerPos.x, pos.y);
			else if (dragType == DragType.Vertical)
				targetPos = new Vector2(pos.x, offset.y + fingerPos.y);

			if (constrainPosition)
			{
				var x = 0f;
				var y = 0f;
				if (canvasScreenSpace)
				{
					// Bounds are the rectangle centre divided by the canvas x scale, plus or minus
					// half the cached size. Example: centre x 540, scale 1, width 200 give a range
					// of 440 to 640.
					x = Mathf.Clamp(targetPos.x, constaintsRect.transform.position.x / canvas.localScale.x - constrantsRect2.width / 2f, constaintsRect.transform.position.x / canvas.localScale.x + constrantsRect2.width / 2f);
					y = Mathf.Clamp(targetPos.y, constaintsRect.transform.position.y / canvas.localScale.x - constrantsRect2.height / 2f, constaintsRect.transform.position.y / canvas.localScale.x + constrantsRect2.height / 2f);
				}
				else
				{
					x = Mathf.Clamp(targetPos.x, constaintsRect.transform.position.x - constrantsRect2.width / 2f, constaintsRect.transform.position.x + constrantsRect2.width / 2f);
					y = Mathf.Clamp(targetPos.y, constaintsRect.transform.position.y - constrantsRect2.height / 2f, constaintsRect.transform.position.y + constrantsRect2.height / 2f);
				}

				pos = new Vector2(x, y);
			}
			else
				pos = targetPos;
		}

	}

	/// <summary>
	/// Applies the same bounds as Update to transform.position and writes the result through pos;
	/// it reads canvas, so Start must have run with constrainPosition set.
	/// </summary>
	public void ConstraintUpdate()
	{
		if (constrainPosition)
		{

			var x = 0f;
			var y = 0f;
			if (canvasScreenSpace)
			{
				x = Mathf.Clamp(transform.position.x, constaintsRect.transform.position.x / canvas.localScale.x - constrantsRect2.width / 2f, constaintsRect.transform.position.x / canvas.localScale.x + constrantsRect2.width / 2f);
				y = Mathf.Clamp(transform.position.y, constaintsRect.transform.position.y / canvas.localScale.x - constrantsRect2.height / 2f, constaintsRect.transform.position.y / canvas.localScale.x + constrantsRect2.height / 2f);
			}
			else
			{
				x = Mathf.Clamp(transform.position.x, constaintsRect.transform.position.x - constrantsRect2.width / 2f, constaintsRect.transform.position.x + constrantsRect2.width / 2f);
				y = Mathf.Clamp(transform.position.y, constaintsRect.transform.position.y - constrantsRect2.height / 2f, constaintsRect.transform.position.y + constrantsRect2.height / 2f);
			}

			pos = new Vector2(x, y);
		}
	}

	void FixedUpdate()
	{
		if (useRb2d && dragging)
		{
			// MovePosition lets the physics step move the body instead of the transform being set
			// directly; no clamp is applied on this path.
			if (dragType == DragType.Both)
				rb.MovePosition(offset + fingerPos);
			else if (dragType == DragType.Horizontal)
				rb.MovePosition(new Vector2(offset.x + fingerPos.x, pos.y));
			else if (dragType == DragType.Vertical)
				rb.MovePosition(new Vector2(pos.x, offset.y + fingerPos.y));
		}
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		pointerId = eventData.pointerId;

		// Keeps the grab point under the finger, since later frames place the object at finger
		// plus this offset instead of snapping its centre to the pointer.
		offset = pos - fingerPos;

		dragging = true;
		DragStartedEvent?.Invoke();

		// Stops a running reset tween so it does not pull against the drag.
		t?.Kill();

		if (useRb2d)
		{
			// Clears leftover motion so the body does not drift while held.
			rb.velocity = Vector2.zero;
			rb.angularVelocity = 0f;
		}
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		dragging = false;
		DragEndedEvent?.Invoke();

		// The enabled check lets the call from Disable skip the reset.
		if (enabled && autoResetPosOnRelease)
			ResetPosition();
	}

	private void Reset()
	{

	}

	private Tween t;
	public void ResetPosition()
	{
		autoResetSound?.Play();

		t?.Kill();
		// The handle is kept so a later reset or press can kill this tween.
		t = transform.DOMove(startPos, autoResetDur);
	}

	private void OnDrawGizmos()
	{
		// Editor preview of the clamp area, sized as in the world-space branch of Start and drawn
		// at the rectangle's world position.
		if (constrainPosition && constaintsRect != null)
		{
			canvas = GameObject.Find("Canvas").transform;
			var gizmoRect = new Rect((Vector2)constaintsRect.position, constaintsRect.sizeDelta * (Vector2)canvas.localScale);
			Gizmos.color = Color.green;
			Gizmos.DrawWireCube(constaintsRect.transform.position, gizmoRect.size);
		}
	}

	public enum DragType
	{
		Horizontal,
		Vertical,
		Both,
	}
}
