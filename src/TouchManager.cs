/*
 * Turns touches on Android and iPhone, or the left mouse button on any other platform, into
 * per-frame touch records in static fields that other scripts read. Each Update runs a fixed chain
 * of Define steps that all write into the shared touches array, so their order matters. Velocity
 * and the desktop MOVED test read the delta left from the previous frame, because
 * DefineDeltaPosition runs after them. DefineLastPosition must run after the delta so that the
 * next frame's desktop delta covers one frame of motion. The last step copies slot zero into
 * myTouch as a single-touch shortcut.
 */
using UnityEngine;


public class TouchManager : MonoBehaviour
{
	/// <summary>
	/// One record per array slot. On mobile the slot index is the index into Input.touches, and on
	/// desktop only slot zero is used.
	/// </summary>
	public struct MyTouch
	{
		public Vector3 touchPosition;
		public Vector3 deltaTouchPosition;
		/// <summary>
		/// Smoothed speed in pixels per second, reset to zero when a touch begins. screenVelocity
		/// is set to the same value each frame.
		/// </summary>
		public float lastScreenVelocity;
		public float screenVelocity;
		
		public SwipeDirection lastSwipeDirection;
		public SwipeDirection currentSwipeDirection;
		public MyTouchPhase touchPhase;
		/// <summary>
		/// True only on the frame a touch ends or is canceled within clickZone of where it started.
		/// </summary>
		public bool clicked;
		public Vector3 clickedPosition;
		public int fingerID;
		
		/// <summary>
		/// Start is captured at BEGAN and end at ENDED or CANCELED; DefineClicked compares the two.
		/// </summary>
		public Vector3 startTouchPosition;
		public Vector3 endTouchPosition;
		public Vector3 lastTouchPosition;
	}
	
	public enum MyTouchPhase
	{
		NONE,
		BEGAN,
		ENDED,
		MOVED,
		CANCELED,
		STATIONARY
	}
	
	public enum SwipeDirection
	{
		NONE,
		UP,
		DOWN,
		LEFT,
		RIGHT
	}
	
	/// <summary>
	/// Because MyTouch is a struct, this is a copy of slot zero, and writing to it does not change
	/// the array.
	/// </summary>
	public static MyTouch myTouch;
	public static MyTouch[] touches;
	/// <summary>
	/// On mobile this is the platform touch count. Elsewhere it is 1 while the left button is held
	/// or on the frame it is released, and 0 otherwise.
	/// </summary>
	public static int touchCount;

	/// <summary>
	/// Start overwrites this initializer with 30, so clicks are tested against 30 pixels.
	/// </summary>
	private float clickZone = 20.0f;
    private int maxTouch = 5;
	
	void Start ()
	{
		clickZone = 30.0f;
		// The array must exist before the first Update, which Unity guarantees by running Start
		// first.
		touches = new MyTouch[maxTouch];
	}
	
	void Update ()
	{
		Process();
	}
	
	void Process()
	{
		DefineTouchCount();
		DefineFingerID();
		DefineTouchPosition();
		DefineSwipeVelocity();
		DefineTouchPhase();
		DefineClicked();
		DefineDeltaPosition();
		DefineSwipeDirection();
		DefineLastSwipeDirection();
		DefineLastPosition();
		DefineMyTouch();
	}
	
	void DefineTouchCount()
	{
		if ((Application.platform == RuntimePlatform.Android) ||
			(Application.platform == RuntimePlatform.IPhonePlayer))
		{
			touchCount = Input.touchCount;
		}
		else
		{
			// The release frame is counted as a touch so that the ENDED phase and the click check
			// still run for the mouse.
			if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
			{
				touchCount = 1;
				return;
			}
			touchCount = 0;
		}
	}
	
	void DefineTouchPosition()
	{
		// Clearing every slot first leaves the unused slots at zero when fewer fingers are down.
		for (int index = 0; index < maxTouch; ++index)
        {
			touches[index].touchPosition = Vector3.zero;
        }
		
		if (touchCount > 0)
		{
			if ((Application.platform == RuntimePlatform.Android) ||
				(Application.platform == RuntimePlatform.IPhonePlayer))
			{
				for(int index = 0; index < Input.touchCount; ++index)
				{
					touches[index].touchPosition = Input.touches[index].position;
				}
			}
			else
			{
				touches[0].touchPosition = Input.mousePosition;
			}
		}
	}
	
	void DefineTouchPhase ()
	{
		if ((Application.platform == RuntimePlatform.Android) ||
			(Application.platform == RuntimePlatform.IPhonePlayer))
		{
			// All slots are reset so that a slot whose finger lifted earlier does not keep its old
			// phase.
			for (int i = 0; i < maxTouch; i++)
			{
				touches[i].touchPhase = MyTouchPhase.NONE;
			
			}
			
			for (int index = 0; index < touchCount; ++index)
			{
				switch (Input.touches[index].phase)
				{
				case TouchPhase.Began:
					// A new touch starts with zero delta, no last swipe and zero velocity, and its
					// current position becomes the start point for the click test.
					touches[index].lastTouchPosition = touches[index].touchPosition;
					touches[index].deltaTouchPosition = Vector3.zero;
					touches[index].lastSwipeDirection = SwipeDirection.NONE;
					touches[index].startTouchPosition = touches[index].touchPosition;
					touches[index].lastScreenVelocity = 0f;
					touches[index].touchPhase = MyTouchPhase.BEGAN;
					break;
				
				case TouchPhase.Canceled:
					// The end point comes straight from the platform touch.
					touches[index].endTouchPosition = Input.touches[index].position;
					touches[index].touchPhase = MyTouchPhase.CANCELED;
					break;
				
				case TouchPhase.Ended:
					touches[index].endTouchPosition = Input.touches[index].position;
					touches[index].touchPhase = MyTouchPhase.ENDED;
					break;
				
				case TouchPhase.Moved:
					touches[index].touchPhase = MyTouchPhase.MOVED;
					break;
				
				case TouchPhase.Stationary:
					touches[index].touchPhase = MyTouchPhase.STATIONARY;
					break;
					
				default:
					touches[index].touchPhase = MyTouchPhase.NONE;
					break;
				}
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				// This is the mouse equivalent of the touch Began reset.
				touches[0].lastTouchPosition = touches[0].touchPosition;
				touches[0].deltaTouchPosition = Vector3.zero;
				touches[0].lastSwipeDirection = SwipeDirection.NONE;
				touches[0].startTouchPosition = touches[0].touchPosition;
				touches[0].lastScreenVelocity = 0f;
				touches[0].touchPhase = MyTouchPhase.BEGAN;
			}
			else
			{
				if (Input.GetMouseButton(0))
				{
					// This delta is the previous frame's, since DefineDeltaPosition runs later in
					// Process.
					if (touches[0].deltaTouchPosition != Vector3.zero)
					{
						touches[0].touchPhase = MyTouchPhase.MOVED;
					}
					else
					{
						touches[0].touchPhase = MyTouchPhase.STATIONARY;
					}
				}
				else
				{
					if (Input.GetMouseButtonUp(0))
					{
						touches[0].endTouchPosition = Input.mousePosition;
						touches[0].touchPhase = MyTouchPhase.ENDED;
					}
					else
					{
						touches[0].touchPhase = MyTouchPhase.NONE;
					}
				}
			}
		}
	}
	
	void DefineSwipeVelocity()
	{
		if (touchCount > 0)
		{
			for (int i = 0; i < touchCount; ++i)
			{
				// The speed is averaged half-and-half with the previous value. For example, a
				// 10-pixel delta over 0.02 s gives 500, so from 0 the smoothed value becomes 250,
				// and then 375 if the next frame matches.
				float currentScreenVelocity = touches[i].deltaTouchPosition.magnitude / Time.unscaledDeltaTime;
				touches[i].lastScreenVelocity = touches[i].lastScreenVelocity * 0.5f + currentScreenVelocity * 0.5f;
                touches[i].screenVelocity = touches[i].lastScreenVelocity;
			}
		}
	}
	
	void DefineDeltaPosition()
	{
		for (int index = 0; index < touchCount; ++index)
		{
			// Ended, canceled and idle touches keep whatever delta they last had.
			if (touches[index].touchPhase != MyTouchPhase.ENDED &&
				touches[index].touchPhase != MyTouchPhase.CANCELED &&
				touches[index].touchPhase != MyTouchPhase.NONE)
			{
				if ((Application.platform == RuntimePlatform.Android) ||
					(Application.platform == RuntimePlatform.IPhonePlayer))
				{
					// On mobile the platform's own delta is used, with z set to zero.
					touches[index].deltaTouchPosition = new Vector3(Input.touches[index].deltaPosition.x ,Input.touches[index].deltaPosition.y, 0.0f);
				}
				else
				{
					// On the mouse, the delta is the position change since DefineLastPosition
					// stored it. A move from (100,100) to (104,97) gives (4,-3,0).
					touches[index].deltaTouchPosition = touches[index].touchPosition - touches[index].lastTouchPosition;
				}
			}
		}
	}
	
	void DefineLastPosition()
	{
		for (int index = 0; index < touchCount; ++index)
		{
			touches[index].lastTouchPosition = touches[index].touchPosition;
		}
	}
	
	void DefineSwipeDirection()
	{
		for (int index = 0; index < touchCount; ++index)
		{
			float tmpDeltaPosX = touches[index].deltaTouchPosition.x;
			float tmpDeltaPosY = touches[index].deltaTouchPosition.y;
			
			// The dominant axis decides the direction. A delta of (4,-3) gives RIGHT, (1,-6) gives
			// DOWN, and equal magnitudes such as (3,3) or a zero delta give NONE.
			if ((tmpDeltaPosX > 0.0f) && (tmpDeltaPosX > Mathf.Abs(tmpDeltaPosY)))
			{
				touches[index].currentSwipeDirection = TouchManager.SwipeDirection.RIGHT;
			}
			else
			{
				if ((tmpDeltaPosX < 0.0f) && (Mathf.Abs(tmpDeltaPosX) > Mathf.Abs(tmpDeltaPosY)))
				{
		            touches[index].currentSwipeDirection = TouchManager.SwipeDirection.LEFT;
			    }
				else
				{
		            if ((tmpDeltaPosY > 0.0f) && (tmpDeltaPosY > Mathf.Abs(tmpDeltaPosX)))
					    touches[index].currentSwipeDirection = TouchManager.SwipeDirection.UP;
					else
					    if ((tmpDeltaPosY < 0.0f) && (Mathf.Abs(tmpDeltaPosY) > Mathf.Abs(tmpDeltaPosX)))
			                touches[index].currentSwipeDirection = TouchManager.SwipeDirection.DOWN;
					    else
			                touches[index].currentSwipeDirection = TouchManager.SwipeDirection.NONE;
				}
			}
		}
		
        // Slots beyond the active count are cleared so stale directions are not read.
        for (int index = touchCount; index < maxTouch; ++index)
		{
			touches[index].currentSwipeDirection = TouchManager.SwipeDirection.NONE;
		}
	}
	
	void DefineLastSwipeDirection()
	{
		for (int index = 0; index < touchCount; ++index)
		{
			// NONE frames are skipped, so lastSwipeDirection holds the most recent real swipe
			// until a new touch begins.
			if (touches[index].currentSwipeDirection != SwipeDirection.NONE)
			{
				touches[index].lastSwipeDirection = touches[index].currentSwipeDirection;
			}
		}
	}
	
	void DefineClicked()
	{
		// Every slot is checked. On desktop, slots other than zero never reach ENDED, so they stay
		// unclicked.
		for (int index = 0; index < maxTouch; ++index)
		{
			if ((touches[index].touchPhase == TouchManager.MyTouchPhase.ENDED) ||
				(touches[index].touchPhase == TouchManager.MyTouchPhase.CANCELED))
			{
				// A release at (110,120) after a start at (100,100) is about 22.4 pixels away,
				// which is under 30, so it counts as a click.
				if (Vector3.Distance(touches[index].startTouchPosition, touches[index].endTouchPosition) < clickZone)
				{
					touches[index].clickedPosition = touches[index].endTouchPosition;
					touches[index].clicked = true;
				}
				else
				{
					touches[index].clickedPosition = Vector3.zero;
					touches[index].clicked = false;
				}
			}
			else
			{
				touches[index].clickedPosition = Vector3.zero;
				touches[index].clicked = false;
			}
		}
	}
	
	void DefineFingerID()
	{
		if ((Application.platform == RuntimePlatform.Android) ||
			(Application.platform == RuntimePlatform.IPhonePlayer))
		{
			for (int index = 0; index < touchCount; ++index)
			{
				touches[index].fingerID = Input.touches[index].fingerId;
			}
		}
		else
		{
			if (touchCount > 0)
			{
				// The mouse gets ID 1 while pressed and 0 otherwise.
				touches[0].fingerID = 1;
			}
			else
			{
				touches[0].fingerID = 0;
			}
		}
	}

	void DefineMyTouch()
	{
		// Runs last so that myTouch reflects every field computed this frame.
		myTouch = touches[0];
	}
}
