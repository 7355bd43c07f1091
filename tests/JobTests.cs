/*
 * Each test resets the engine, rebuilds the scene with Program.Load and feeds frames through
 * Program.Step in the console's line format. Parallel runs are disabled because engine, input and
 * scene state are all static.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Phase = TouchManager.MyTouchPhase;
using Swipe = TouchManager.SwipeDirection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance per test; Reset destroys every object, kept ones too.
	/// </summary>
	public JobTests()
	{
		Player.Reset();
		Program.Load();
	}

	static void Frames(params string[] lines)
	{
		foreach (var line in lines) Program.Step(line);
	}

	static void Idle(int frames)
	{
		// Empty lines give no input, which on desktop also releases the mouse.
		Frames(Enumerable.Repeat("", frames).ToArray());
	}

	[Fact]
	public void DragOnDesktop()
	{
		Frames("10 10");
		Assert.Equal(1, TouchManager.touchCount);
		Assert.Equal(Phase.BEGAN, TouchManager.myTouch.touchPhase);
		Assert.Equal(1, TouchManager.myTouch.fingerID);
		Frames("30 12", "50 14");
		var touch = TouchManager.myTouch;
		Assert.Equal(Phase.MOVED, touch.touchPhase);
		Assert.Equal(new Vector3(50f, 14f, 0f), touch.touchPosition);
		// Delta is the last frame's move: (50, 14) minus (30, 12) gives (20, 2), mostly rightward.
		Assert.Equal(new Vector3(20f, 2f, 0f), touch.deltaTouchPosition);
		Assert.Equal(Swipe.RIGHT, touch.currentSwipeDirection);
		Assert.True(touch.screenVelocity > 0f);
		Frames("50 14", "50 14");
		Assert.Equal(Phase.STATIONARY, TouchManager.myTouch.touchPhase);
		Assert.Equal(Swipe.NONE, TouchManager.myTouch.currentSwipeDirection);
		Assert.Equal(Swipe.RIGHT, TouchManager.myTouch.lastSwipeDirection);
		// The release frame still lists the touch as ENDED; the next frame empties the list and
		// resets myTouch to NONE.
		Frames("");
		Assert.Equal(Phase.ENDED, TouchManager.touches[0].touchPhase);
		Frames("");
		Assert.Equal(0, TouchManager.touchCount);
		Assert.Equal(Phase.NONE, TouchManager.myTouch.touchPhase);
	}

	[Theory]
	[InlineData(29f, true)]
	[InlineData(31f, false)]
	public void ClickIsAReleaseWithinTheClickZone(float distance, bool clicked)
	{
		// Press at (200, 200), outside the pause square, move by the distance, then release; 29
		// pixels clicks, 31 does not.
		Frames("200 200", (200f + distance) + " 200", "");
		Assert.Equal(clicked, TouchManager.myTouch.clicked);
		Assert.Equal(clicked ? new Vector3(200f + distance, 200f, 0f) : Vector3.zero, TouchManager.myTouch.clickedPosition);
		Frames("");
		Assert.False(TouchManager.myTouch.clicked);
	}

	[Fact]
	public void TouchesOnAPhone()
	{
		// Switching platforms after Load moves Step onto the touch path.
		Application.platform = RuntimePlatform.Android;
		Frames("3 Began 200 200 0 0;7 Began 400 400 0 0");
		Assert.Equal(2, TouchManager.touchCount);
		Assert.Equal(new[] { 3, 7 }, TouchManager.touches.Take(2).Select(touch => touch.fingerID));
		Frames("3 Moved 200 220 0 20;7 Stationary 400 400 0 0");
		Assert.Equal(Phase.MOVED, TouchManager.touches[0].touchPhase);
		Assert.Equal(new Vector3(200f, 220f, 0f), TouchManager.touches[0].touchPosition);
		Assert.Equal(new Vector3(0f, 20f, 0f), TouchManager.touches[0].deltaTouchPosition);
		Assert.Equal(Swipe.UP, TouchManager.touches[0].currentSwipeDirection);
		Assert.Equal(Phase.STATIONARY, TouchManager.touches[1].touchPhase);
		Frames("3 Ended 200 220 0 0;7 Canceled 440 400 0 0");
		Assert.Equal(Phase.ENDED, TouchManager.touches[0].touchPhase);
		// Finger 3 moved 20 pixels in all and ends as a click; finger 7 is cancelled and does not.
		Assert.True(TouchManager.touches[0].clicked);
		Assert.Equal(Phase.CANCELED, TouchManager.touches[1].touchPhase);
		Assert.False(TouchManager.touches[1].clicked);
	}

	[Theory]
	[InlineData(20f, 5f, Swipe.RIGHT)]
	[InlineData(-20f, 5f, Swipe.LEFT)]
	[InlineData(5f, 20f, Swipe.UP)]
	[InlineData(5f, -20f, Swipe.DOWN)]
	[InlineData(10f, 10f, Swipe.NONE)]
	public void SwipeDirectionFollowsTheLargerMove(float x, float y, Swipe direction)
	{
		Frames("300 300", (300f + x) + " " + (300f + y));
		// A (10, 10) move, with neither axis larger, is expected to give NONE.
		Assert.Equal(direction, TouchManager.myTouch.currentSwipeDirection);
	}

	[Fact]
	public void UIElementShowsAndHides()
	{
		// With timeScale at zero the title still moves, so its tween must run on unscaled time.
		Time.timeScale = 0f;
		Program.shade.Show();
		Assert.True(Program.shade.gameObject.activeSelf);
		Program.shade.Hide();
		Assert.False(Program.shade.gameObject.activeSelf);
		Program.title.Show();
		Assert.True(Program.title.Showed);
		// Five frames are about 0.083 s, inside the 0.1 s showDelayTime, so the title has not left
		// its start.
		Idle(5);
		Assert.Equal(new Vector3(0f, 1.8f, 0f), Program.title.transform.position);
		Idle(10);
		Assert.InRange(Program.title.transform.position.y, 0.1f, 1.7f);
		// After 37 frames, about 0.62 s, the 0.1 s delay and 0.5 s showTime set in Load are over.
		Idle(22);
		Assert.Equal(Vector3.zero, Program.title.transform.position);
		Program.title.Hide();
		Assert.False(Program.title.Showed);
		Idle(31);
		Assert.Equal(new Vector3(0f, 1.8f, 0f), Program.title.transform.position);
	}

	[Theory]
	[InlineData(UIMoveDirection.Up, 0f, 1.8f)]
	[InlineData(UIMoveDirection.Down, 0f, -1.8f)]
	[InlineData(UIMoveDirection.Left, -2f, 0f)]
	[InlineData(UIMoveDirection.Right, 2f, 0f)]
	public void FlyInOutStartsMovedOffByItsDirection(UIMoveDirection direction, float x, float y)
	{
		var gameObject = new GameObject("Element");
		gameObject.SetActive(false);
		// Configured while inactive, so Awake sees the style and direction.
		var element = gameObject.AddComponent<UIElementControl>();
		element.moveStyle = UIMoveStyle.FlyInOut;
		element.direction = direction;
		gameObject.SetActive(true);
		Assert.Equal(new Vector3(x, y, 0f), element.transform.position);
	}

	[Fact]
	public void PanelShowsAndHidesItsElementsOnce()
	{
		var panel = Program.pauseMenu;
		Assert.False(panel.Showed);
		panel.Show();
		Assert.True(panel.Showed);
		Assert.True(Program.title.Showed);
		Assert.True(Program.shade.gameObject.activeSelf);
		Assert.True(panel.audio.isPlaying);
		Assert.Equal("fly", panel.audio.clip.name);
		panel.audio.Stop();
		// A second Show while shown is expected to do nothing, not even the sound; Hide likewise.
		panel.Show();
		Assert.False(panel.audio.isPlaying);
		panel.Hide();
		Assert.False(Program.title.Showed);
		Assert.False(Program.shade.gameObject.activeSelf);
		Assert.True(panel.audio.isPlaying);
		panel.audio.Stop();
		panel.Hide();
		Assert.False(panel.audio.isPlaying);
		Assert.False(panel.Showed);
		panel.Show();
		Assert.True(Program.title.Showed);
	}

	[Fact]
	public void PauseButtonPausesAndFliesInThePauseMenu()
	{
		// Pressing and releasing at (50, 50) inside the pause square pauses time and shows the
		// menu.
		Frames("50 50", "");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Program.pauseMenu.Showed);
		Frames("200 200", "220 200", "240 200");
		Assert.True(TouchManager.myTouch.screenVelocity > 0f);
		// Counted from the click frame, 39 frames (0.65 s) are past the title's 0.6 s of delay
		// plus showTime.
		Idle(36);
		Assert.Equal(Vector3.zero, Program.title.transform.position);
	}

	[Fact]
	public void KeptObjectSurvivesALevelLoad()
	{
		Application.LoadLevel(1);
		// Managers, which carries DoNotDestroy, is expected to survive; destroyed objects drop out
		// of the list Find searches.
		Assert.NotNull(GameObject.Find("Managers"));
		Assert.Null(GameObject.Find("BtnPause"));
		Assert.Null(GameObject.Find("Title"));
	}
}
