/*
 * Runs the game scene from console text. Load builds and configures the scene objects. Main then
 * treats each line as one frame, which Step turns into mouse or touch input before advancing the
 * engine by one 1/60-second frame. After each frame Main prints every tracked touch and the pause
 * state, and a line reading load simulates a level load instead.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static PanelControl pauseMenu;
	public static UIElementControl title, shade;
	static GameObject button;

	/// <summary>
	/// Objects start inactive so their fields are set before Awake runs; PauseMenu and Shade are
	/// never activated here.
	/// </summary>
	public static void Load()
	{
		var managers = Inactive("Managers");
		managers.AddComponent<DoNotDestroy>();
		managers.AddComponent<TouchManager>();
		var menuManager = managers.AddComponent<MenuManager>();
		pauseMenu = Inactive("PauseMenu").AddComponent<PanelControl>();
		title = Inactive("Title").AddComponent<UIElementControl>();
		title.moveStyle = UIMoveStyle.FlyInOut;
		title.direction = UIMoveDirection.Up;
		title.showTime = 0.5f;
		title.showDelayTime = 0.1f;
		shade = Inactive("Shade").AddComponent<UIElementControl>();
		shade.moveStyle = UIMoveStyle.OnOff;
		pauseMenu.flySound = new AudioClip { name = "fly" };
		pauseMenu.elements = new[] { title, shade };
		menuManager.pauseMenu = pauseMenu;
		button = Inactive("BtnPause");
		button.AddComponent<BtnPause>();
		managers.SetActive(true);
		title.gameObject.SetActive(true);
		button.SetActive(true);
	}

	static GameObject Inactive(string name)
	{
		var gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	public static void Step(string line)
	{
		// Semicolons separate groups and spaces separate words; empty groups are dropped, so an
		// empty line means no input.
		var inputs = line.Split(';').Select(part => part.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(words => words.Length > 0).ToArray();
		if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			// Any group means the mouse is held; only the first group, read as x y, gives its
			// position, e.g. "10 10".
			Input.mouseHeld = inputs.Length > 0;
			if (Input.mouseHeld) Input.mousePosition = new Vector3(Number(inputs[0][0]), Number(inputs[0][1]), 0f);
		}
		else
		{
			// Each group reads fingerId phase x y dx dy, e.g. "3 Moved 200 220 0 20", with the
			// phase spelled as a TouchPhase member.
			Input.touches = inputs.Select(words => new Touch
			{
				fingerId = int.Parse(words[0]),
				phase = Enum.Parse<TouchPhase>(words[1]),
				position = new Vector2(Number(words[2]), Number(words[3])),
				deltaPosition = new Vector2(Number(words[4]), Number(words[5]))
			}).ToArray();
		}
		Player.Frame(1f / 60f);
		var touch = TouchManager.myTouch;
		// A click inside the square from (0, 0) to (100, 100) presses the pause button.
		if (touch.clicked && touch.clickedPosition.x >= 0f && touch.clickedPosition.x <= 100f && touch.clickedPosition.y >= 0f && touch.clickedPosition.y <= 100f)
			button.SendMessage("OnClick");
	}

	static float Number(string word)
	{
		// Invariant culture keeps a dot as the decimal separator whatever the locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Main(string[] args)
	{
		// An optional argument such as Android selects touch input.
		if (args.Length > 0) Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
		Load();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "load")
			{
				Application.LoadLevel(1);
				// Object's bool conversion prints False for a missing or destroyed object.
				Console.WriteLine("level loaded | Managers kept {0} | BtnPause kept {1}", (bool)GameObject.Find("Managers"), (bool)GameObject.Find("BtnPause"));
				continue;
			}
			Step(line);
			for (int index = 0; index < TouchManager.touchCount; ++index)
			{
				var touch = TouchManager.touches[index];
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "touch {0} finger {1} {2} at {3} delta {4} swipe {5} last {6} speed {7:F1} clicked {8}", index, touch.fingerID, touch.touchPhase, touch.touchPosition, touch.deltaTouchPosition, touch.currentSwipeDirection, touch.lastSwipeDirection, touch.screenVelocity, touch.clicked));
			}
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time scale {0} | pause menu showed {1} | Title at {2} | Shade active {3} | sound playing {4}", Time.timeScale, pauseMenu.Showed, title.transform.position, shade.gameObject.activeSelf, pauseMenu.audio && pauseMenu.audio.isPlaying));
		}
	}
}
