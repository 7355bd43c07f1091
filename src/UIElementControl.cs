/*
 * Shows and hides a UI element either by toggling its GameObject or by tweening it with HOTween
 * between its placed position and an offset position. For FlyInOut, Awake takes the scene position
 * as the shown position, then moves the element off by a fixed offset and keeps that spot as the
 * hidden position. The element therefore starts hidden until Show is called.
 */
using UnityEngine;
using Holoville.HOTween;

public class UIElementControl : MonoBehaviour
{
	public UIMoveStyle moveStyle;
	public float showTime;
	public float showDelayTime;
	public float hideDelayTime;
	public UIMoveDirection direction;
	private Vector3 originalPos;
	private Vector3 targetPos;
	private Transform myTrans;
	
	private bool showed = false;
	public bool Showed { get { return showed; }}
	
	void Awake()
	{
		myTrans = transform;
		
		originalPos = myTrans.position;
		if(moveStyle == UIMoveStyle.FlyInOut)
		{
			switch (direction)
			{
				case UIMoveDirection.Up:
					// The compound assignment both moves the transform and yields the new
					// position, so targetPos is where the element now sits.
					targetPos = myTrans.position += Vector3.up * 1.8f;
					break;
				case UIMoveDirection.Down:
					targetPos = myTrans.position += Vector3.down * 1.8f;
					break;
				case UIMoveDirection.Left:
					targetPos = myTrans.position += Vector3.left * 2f;
					break;
				case UIMoveDirection.Right:
					targetPos = myTrans.position += Vector3.right * 2f;
					break;
				default:
					break;
			}
		}
	}
	
	public void Show()
	{
		switch (moveStyle)
		{
			case UIMoveStyle.OnOff:
				gameObject.SetActive(true);
				break;
			case UIMoveStyle.FlyInOut:
				// The tween ignores the time scale. Hide reuses showTime as its duration.
				HOTween.To(myTrans, showTime, new TweenParms().Prop("position", originalPos)
							.Delay(showDelayTime).Ease(EaseType.EaseOutQuart).UpdateType(UpdateType.TimeScaleIndependentUpdate)
							.TimeScale(1.0f));
				break;
			default:
				break;
		}
		// The flag changes at once, not when the tween finishes.
		showed = true;
	}

	public void Hide()
	{
		switch (moveStyle)
		{
			case UIMoveStyle.OnOff:
				gameObject.SetActive(false);
				break;
			case UIMoveStyle.FlyInOut:
				HOTween.To(myTrans, showTime, new TweenParms().Prop("position", targetPos)
							.Delay(hideDelayTime).Ease(EaseType.EaseInQuad).UpdateType(UpdateType.TimeScaleIndependentUpdate)
							.TimeScale(1.0f));
				break;
			default:
				break;
		}
		showed = false;
	}
	
	void Deactive()
	{
		gameObject.SetActive(false);
	}
}
