using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using com.cytanor.InputManager;
using static Play;

// The host's scenes, driven by its input lines as a player's input file would.
public class PlayerTests
{
	/// <summary>
	/// Escape is down for one frame, then released, then 16 more frames run before the menu state
	/// is checked.
	/// </summary>
	static readonly string[] Escape = { "key escape", "frames 1", "release escape", "frames 16" };

	static void Start(Action scene)
	{
		Application.isEditor = true;
		Engine.Reset();
		scene();
	}

	static string Run(params string[] lines) => Output(() => { foreach (string line in lines) Player.Run(line); });

	// A left click at screen pixels (y from the bottom): down for a frame, up for a frame.
	static string[] Click(int x, int y) => new[] { "mouse " + x + " " + y, "key mouse 0", "frames 1", "release mouse 0", "frames 1" };

	static string[] Drawn(string kind) => GUI.controls.Where(c => c.kind == kind).Select(c => c.text).ToArray();
	static string Title() => Drawn("Button")[0];
	/// <summary>
	/// Returns null when Jump's config has no source1.
	/// </summary>
	static string JumpSource() => GInputHelper.configGetValueString(GInputManager.configInterface("Jump"), "source1", null);
	static Transform Find(string name) => GameObject.Find(name).transform;

	[Fact]
	public void Menu_OpensAndClosesByTitleXAndEscape()
	{
		Start(Scenes.Fps);
		Run("frames 20");
		Assert.StartsWith("Click here to open Settings Menu", Title());
		// At (100, 560) the click is near the top of the 600-pixel-high screen, on the title
		// button.
		Run(Click(100, 560));
		Run("frames 1");
		Assert.Equal(new[] { "Settings Menu", "X" }, Drawn("Button").Take(2));
		// The X button at (318, 555) closes the menu.
		Run(Click(318, 555));
		Assert.False(GInputMenu.menuOpened);
		Run(Escape);
		Assert.True(GInputMenu.menuOpened);
		Run(Escape);
		Assert.False(GInputMenu.menuOpened);
	}

	[Fact]
	public void Menu_ListsSources_RebindsByScanOrChoice_AndGoesBackWithoutChange()
	{
		Start(Scenes.Fps);
		Run(Click(100, 560));
		Run("frames 1");
		// Only the six inputs flagged showinmenu get a row in the menu.
		Assert.Equal(new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y", "Jump", "Fire1" }, Drawn("Label"));
		Assert.Equal(new[] { "unity:Horizontal", "unity:Vertical", "unity:Mouse X", "unity:Mouse Y", "key:space", "unity:Fire1" },
			Drawn("Button").Where(t => t.Contains(':')));

		// Jump's source button scans: the next key pressed becomes the source.
		Run(Click(150, 350));
		Run("frames 1");
		Assert.StartsWith("Move/Press any Axis/Button/Key", Title());
		Run("key return", "frames 1", "release return", "frames 1");
		Assert.Equal("Settings Menu", Title());
		Assert.Equal("key:return", JumpSource());

		// Its "..." lists the choices; the third becomes the source.
		Run(Click(215, 350));
		Run("frames 1");
		Assert.StartsWith("Pick one of the available options", Title());
		Assert.Equal(new[] { "key:space", "key:return", "unity:Fire2", "Cancel" }, Drawn("Button").Skip(2));
		// At (100, 430) the click picks unity:Fire2, the third option.
		Run(Click(100, 430));
		Assert.Equal("unity:Fire2", JumpSource());

		// Cancel, X or escape from the choices, and escape from a scan: back to the list, no change.
		string[][] backs = { Click(100, 390), Click(318, 555), Escape };
		foreach (string[] back in backs)
		{
			Run(Click(215, 350));
			Run(back);
			Run("frames 1");
			Assert.Equal("Settings Menu", Title());
		}
		// Escape during a scan returns to the list without closing the menu or changing the
		// source.
		Run(Click(150, 350));
		Run(Escape);
		Assert.Equal("Settings Menu", Title());
		Assert.True(GInputMenu.menuOpened);
		Assert.Equal("unity:Fire2", JumpSource());
	}

	[Fact]
	public void Fps_LooksWalksJumpsAndShoots_AndHoldsStillWhileTheMenuIsOpen()
	{
		Start(Scenes.Fps);
		Transform body = Find("Body");
		Rigidbody rigidbody = body.GetComponent<Rigidbody>();
		// Moving the mouse by (100, 20) reads Mouse X 10 and Mouse Y 2. At 5 degrees per unit this
		// yaws the body 50 degrees and pitches the camera -10.
		Run("frames 1", "mouse 100 20", "frames 1");
		Assert.Equal(50, body.eulerAngles.y, 2);
		Assert.Equal(-10, Signed(Find("Camera").localEulerAngles.x), 2);

		Run("key w", "key space", "frames 10", "release w", "release space", "frames 1");
		// Ten frames of w and space leave a velocity of 2 forward and 4 up.
		Near(body.forward * 2 + Vector3.up * 4, rigidbody.velocity);

		Run("key left ctrl", "frames 100", "release left ctrl", "frames 1");
		// After 100 frames with left ctrl held, 20 shots are active.
		Assert.Equal(20, Engine.objects.Count(o => o.name == "Shot(Clone)" && o.activeSelf));

		Run(Escape);
		Vector3 velocity = rigidbody.velocity;
		// With the menu open, mouse, strafe and jump input leave the yaw and velocity unchanged.
		Run("mouse 400 300", "key d", "key space", "frames 10");
		Assert.Equal(50, body.eulerAngles.y, 2);
		Near(velocity, rigidbody.velocity);
	}

	[Fact]
	public void Fps_WithAbsoluteMouseX_TurnsTheBodyToTheAccumulatedAxis()
	{
		Start(Scenes.Fps);
		Run("frames 1");
		string output = Run("config Mouse X type=axis;source1=unity:Mouse X;absolute=true");
		Assert.StartsWith("config Mouse X: type=axis;", output);
		Run("mouse 100 0", "frames 1", "mouse 120 0", "frames 1", "mouse 110 0", "frames 1");
		// Mouse moves of 100, 20 and -10 read 10, 2 and -1, which the absolute axis adds up to 11.
		// At 5 degrees per unit that is 55 degrees.
		Assert.Equal((10 + 2 - 1) * 5, Find("Body").eulerAngles.y, 2);
	}

	[Fact]
	public void Config_BeforeTheFirstFrame_Stands()
	{
		Start(Scenes.Fps);
		// A config given before the first frame is not overwritten when the scene starts.
		Run("config Jump type=button;source1=key:x", "frames 1");
		Assert.Equal("key:x", JumpSource());
	}

	[Fact]
	public void Aircraft_SliderMovesTheThrottle_AndBackToIdle()
	{
		Start(Scenes.Aircraft);
		GAircraft.LabeledSurfaceDriveDesc drive = GameObject.Find("Engine").GetComponent<GDrive>().desc;
		Rigidbody body = GameObject.Find("Aircraft").rigidbody;
		Run("frames 1", "slider SpeedSlider 0.8", "frames 50");
		float thrust = drive.drive_output, speed = body.velocity.z;
		Run("frames 50");
		Assert.True(drive.drive_output > thrust && body.velocity.z > speed + 1);
		Run("slider SpeedSlider 0", "frames 200");
		// After the slider returns to 0, the drive settles at the idle share, 0.1 of 5000.
		Assert.Equal(0.1f * 5000, drive.drive_output, 1);
	}

	[Fact]
	public void Jetpack_StrafingTiltsWhileJumping_AndThrustLeansForwardWhenRising()
	{
		Start(Scenes.Jetpack);
		Transform body = Find("Body");
		Run("key d", "frames 10");
		// Strafing on the ground does not tilt the body.
		Assert.Equal(0, Signed(body.eulerAngles.z), 2);

		Run("key space", "frames 20");
		// While jumping, the tilt closes in on -40 and keeps 0.95 of the remaining gap each frame,
		// which after 20 frames gives -40 × (1 - 0.95^20).
		Assert.Equal(-40 * (1 - Mathf.Pow(0.95f, 20)), Signed(body.eulerAngles.z), 1);
		Assert.True(body.GetComponent<Rigidbody>().velocity.z > 1);
	}

	[Fact]
	public void Accelerometer_ModesFollowDifferently_AndEscapeQuits()
	{
		Start(Scenes.Accelerometer);
		GUIText text = GameObject.Find("Accelerometer").guiText;
		string[] Values() => Regex.Matches(text.text, @"\((-?[\d.]+), -?[\d.]+\)").Select(m => m.Groups[1].Value).ToArray();

		Run("accel 0.2 0 -1", "frames 2");
		// A reading of 0.2 shows 0.8 in every mode.
		Assert.Equal(new[] { "0.8", "0.8", "0.8" }, Values());
		// Past the clamp, then back: mode 0's centre followed, mode 1's creeps after, mode 2's stays.
		Run("accel 0.6 0 -1", "frames 2", "accel 0.3 0 -1", "frames 2");
		Assert.Equal(new[] { "-0.2", "1", "1" }, Values());
		Run("frames 300");
		// After 300 more frames only mode 1 has moved, creeping to 0.56.
		Assert.Equal(new[] { "-0.2", "0.56", "1" }, Values());

		Assert.Equal("Application.Quit\n", Run("key escape", "frames 5").Replace("\r", ""));
		// 307 rather than 311 shows the remaining frames do not run after the quit.
		Assert.Equal(307, Time.frameCount);
	}

	[Fact]
	public void GuiTexture_FollowsHorizontalAndVertical_Clamped()
	{
		Start(Scenes.Joystick);
		GUITexture texture = GameObject.Find("Joystick").guiTexture;
		Run("key right", "key up", "frames 1");
		// Right and up place the inset at -48, -5, and left and down place it 32 lower and further
		// left in each axis.
		Assert.Equal(new Rect(-48, -5, 128, 42), texture.pixelInset);
		Run("release right", "release up", "key left", "key down", "frames 1");
		Assert.Equal(new Rect(-80, -37, 128, 42), texture.pixelInset);
		// Horizontal from the mouse's movement reads 10 here: clamped to 1.
		Run("config Horizontal type=axis;source1=unity:Mouse X", "mouse 100 0", "frames 1");
		Assert.Equal(-48, texture.pixelInset.x);
	}

	[Fact]
	public void TouchEmulator_ClickDragsANewTouch_RightClickHoldsAMarker_AndTheLogListsThem()
	{
		Start(Scenes.TouchEmulator);
		GUIText log = GameObject.Find("Touch Log").guiText;
		Run("frames 2", "mouse 400 200", "key mouse 0", "frames 2");
		// The click starts touch 0 at the mouse's pixel position.
		Assert.StartsWith("Multi-Touch Enabled: True, Touch Count: 1\nTouch #0: id: 0, phase: Began, position: (400.0, 200.0)", log.text);
		Run("mouse 450 250", "frames 2");
		Assert.Contains("Touch #0: id: 0, phase: Moved, position: (450.0, 250.0)", log.text);
		// Marker Touch 1 follows the touch in viewport units: 450/800 and 250/600.
		Near(new Vector3(450 / 800f, 250 / 600f, 0), Find("Touch 1").position);
		Run("release mouse 0", "frames 2");
		Assert.Contains("Touch Count: 1\nTouch #0: id: 0, phase: Ended, position: (450.0, 250.0)", log.text);
		Run("frames 2");
		// The frame after the lift lists the touch as Ended, and the next frames list none.
		Assert.Contains("Touch Count: 0\n(no touches in list)", log.text);

		// Marker 3 at (480, 480): a right click holds it touching, the next right click lets it go.
		Run("mouse 480 480", "key mouse 1", "frames 2", "release mouse 1");
		Assert.Contains("Touch #0: id: 0, phase: Began, position: (480.0, 480.0)", log.text);
		Run("frames 2", "mouse 100 100", "frames 2");
		// The held marker stays Stationary at its own place while the mouse moves away.
		Assert.Contains("Touch #0: id: 0, phase: Stationary, position: (480.0, 480.0)", log.text);
		Run("mouse 480 480", "key mouse 1", "frames 2");
		Assert.Contains("Touch Count: 0", log.text);
	}

	[Fact]
	public void BasicDetector_LogsTapsAndSwipes_OfTouchesAndEachMouseButton()
	{
		Start(Scenes.Gestures);
		string log = Run(
			"touch 1 100 100", "frames 2", "untouch 1", "frames 2",
			"touch 1 100 100", "frames 1", "touch 1 110 200", "frames 1", "untouch 1", "frames 2",
			"mouse 300 300", "key mouse 0", "frames 1", "mouse 200 310", "frames 1", "release mouse 0", "frames 1",
			"key mouse 1", "frames 1", "release mouse 1", "frames 1",
			"key mouse 1", "frames 1", "mouse 200 100", "frames 1", "release mouse 1", "frames 1");
		// Only lines containing " from " are gestures.
		string[] gestures = log.Replace("\r", "").Split('\n').Where(l => l.Contains(" from ")).ToArray();
		// The log numbers mouse buttons from 1, so mouse 0 is logged as "mouse 1". A swipe is
		// named after its larger movement: 100 left beats 10 up, 100 up beats 10 right, and 210
		// down.
		Assert.Equal(new[] {
			"touch: tap from (100.0, 100.0) to (100.0, 100.0)",
			"touch: swipe up from (100.0, 100.0) to (110.0, 200.0)",
			"mouse 1: swipe left from (300.0, 300.0) to (200.0, 310.0)",
			"mouse 2: tap from (200.0, 310.0) to (200.0, 310.0)",
			"mouse 2: swipe down from (200.0, 310.0) to (200.0, 100.0)" }, gestures);
	}
}
