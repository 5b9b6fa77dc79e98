using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.cytanor.InputManager;
using UnityEngine;
using Xunit;

/// <summary>
/// The GInput core: a scene with a GInputManager, device input through the stand-in,
/// and the reads a game's scripts make through GInput and GInputManager.
/// </summary>
public class GInputTests
{
	static readonly List<string> held = new List<string>();

	// A scene with the default configuration, then the given configs registered as a game's code does.
	static void Scene(params string[] configs) => SceneHolding("", configs);

	/// <summary>
	/// The keys come as a comma-separated list with empty entries dropped, so an empty string
	/// presses nothing.
	/// </summary>
	static void SceneHolding(string keys, params string[] configs)
	{
		Engine.Reset();
		held.Clear();
		held.AddRange(keys.Split(',', StringSplitOptions.RemoveEmptyEntries));
		foreach (string k in held) Input.SetKey(k, true);
		new GameObject("GInput").AddComponent<GInputManager>();
		// This frame must run before the configs are registered. Each config is registered under
		// its own name= value, so every config string needs one.
		Play.Frames(1);
		foreach (string c in configs)
			Assert.NotNull(GInputManager.configInterface(GInputHelper.configGetValueString(c, "name"), c));
	}

	// Holds exactly these keys ("a,mouse 0"), then runs a frame.
	static void Hold(string keys = "")
	{
		// Keys in both the old and the new set are released and pressed again before the frame
		// runs, so the frame sees them as held, not as a fresh press.
		foreach (string k in held) Input.SetKey(k, false);
		held.Clear();
		held.AddRange(keys.Split(',', StringSplitOptions.RemoveEmptyEntries));
		foreach (string k in held) Input.SetKey(k, true);
		Play.Frames(1);
	}

	static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
	static float Axis(string name) => GInput.GetAxis(name);
	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads the same whatever the current culture is.
	/// </summary>
	static float[] Floats(string list) => list.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();

	// Axes

	[Fact]
	public void AxisAddsItsThreeSources()
	{
		// Steer adds up its sources: d gives 2 from 2*Horizontal, d with q gives 2 - 1 = 1, and a
		// with e gives -2 + Boost's 1 = -1.
		Scene("name=Boost;type=button;source1=key:e", "name=Steer;type=axis;source1=unity:2*Horizontal;source2=key:-q;source3=ginput:Boost");
		Hold(); Assert.Equal(0, Axis("Steer"));
		Hold("d"); Assert.Equal(2, Axis("Steer"));
		Hold("d,q"); Assert.Equal(1, Axis("Steer"));
		Hold("a,e"); Assert.Equal(-1, Axis("Steer"));
	}

	/// <summary>
	/// With a,s, clamp1=+ cuts Horizontal's -1 to 0, leaving Vertical's -1. With -Horizontal under
	/// clamp2=-, d's 1 is clamped to 0 before the sign flips, while a's -1 survives the clamp and
	/// flips to 1. The min/max cases bound the summed output, so 3 becomes 0.5 and -3 becomes -1.
	/// </summary>
	[Theory]
	[InlineData("source1=unity:Horizontal;clamp1=+;source2=unity:Vertical", "a,s", -1f)]   // clamp1 cuts source1 only
	[InlineData("source1=key:z;source2=unity:-Horizontal;clamp2=-", "d", 0f)]           // clamp before the inversion
	[InlineData("source1=key:z;source2=unity:-Horizontal;clamp2=-", "a", 1f)]
	[InlineData("source1=key:z;source3=unity:Horizontal;clamp3=-", "d", 0f)]
	[InlineData("source1=unity:3*Horizontal;min=-1;max=0.5", "d", 0.5f)]
	[InlineData("source1=unity:3*Horizontal;min=-1;max=0.5", "a", -1f)]
	public void AxisClampsPerSourceAndOutput(string config, string keys, float expected)
	{
		Scene("name=A;type=axis;" + config);
		Hold(keys);
		Assert.Equal(expected, Axis("A"), 4);
	}

	[Fact]
	public void AxisFilterSmoothsOverReads()
	{
		// With filter=0.5 each read moves halfway from the last output toward the raw value: 0 to
		// 0.5, 0.75, 0.875, then toward 0 after release, giving 0.4375.
		Scene("name=A;type=axis;source1=unity:Horizontal;filter=0.5");
		foreach (float expected in new[] { 0.5f, 0.75f, 0.875f })
		{
			Hold("d");
			Assert.Equal(expected, Axis("A"), 4);
		}
		Hold();
		Assert.Equal(0.4375f, Axis("A"), 4);
	}

	[Fact]
	public void AbsoluteAxisAddsUpItsRelativeSourcesAndTakesAnAbsoluteSourceAsItIs()
	{
		// Pos adds up Horizontal; Look adds up Vertical and adds Pos's position once.
		Scene("name=Pos;type=axis;absolute=true;source1=unity:Horizontal",
			"name=Look;type=axis;absolute=true;source1=ginput:Pos;source2=unity:Vertical");
		// Pos adds 1 per frame while d is held, reaching 1, then 2, then staying at 2. Look adds
		// up Vertical (1, 2, 2, 1) and adds Pos once, so it reads 2, 4, 4, 3.
		string[] steps = { "d,w", "d,w", "", "s" };
		float[] expected = { 2, 4, 4, 3 };
		for (int i = 0; i < steps.Length; i++)
		{
			Hold(steps[i]);
			Assert.Equal(expected[i], Axis("Look"), 4);
		}
	}

	// Buttons

	[Fact]
	public void ButtonOrsItsSources()
	{
		// Shoot is true if any source is true: return directly, left alt through unity:Fire2, e
		// through Boost. x reaches none of them.
		Scene("name=Boost;type=button;source1=key:e", "name=Shoot;type=button;source1=key:return;source2=unity:Fire2;source3=ginput:Boost");
		Hold(); Assert.False(GInput.GetButton("Shoot"));
		Hold("return"); Assert.True(GInput.GetButton("Shoot"));
		Hold("left alt"); Assert.True(GInput.GetButton("Shoot"));
		Hold("e"); Assert.True(GInput.GetButton("Shoot"));
		Hold("x"); Assert.False(GInput.GetButton("Shoot"));
	}

	/// <summary>
	/// P becomes active while mouse 0 is held, so pointer:P and touch:P read as pressed. iftouch=P
	/// and ifpointer=P stop space from counting unless P is active. The last case shows
	/// source1usekey making the bare "space" a key source.
	/// </summary>
	[Theory]
	[InlineData("source1=pointer:P", "mouse 0", true)]
	[InlineData("source1=touch:P", "mouse 0", true)]
	[InlineData("source1=key:space;iftouch=P", "space", false)]
	[InlineData("source1=key:space;ifpointer=P", "space", false)]
	[InlineData("source1=key:space;ifpointer=P", "space,mouse 0", true)]
	[InlineData("source1=space;source1usekey=true", "space", true)]   // a flag gives an unprefixed source its type
	public void ButtonReadsAndIsGatedByAPointer(string config, string keys, bool expected)
	{
		Scene("name=P;type=pointerx;timethreshold=0", "name=B;type=button;" + config);
		GInputManager.configInterface("B", GInputManager.configInterface("B"));   // reloaded as the menu does
		Hold(keys);
		Axis("P");   // a pointer's state follows its reads
		Assert.Equal(expected, GInput.GetButton("B"));
	}

	// Pointers

	[Fact]
	public void PointerFollowsTheMouseWhileItsKeyIsHeld()
	{
		// Both pointers read 0 until mouse 0 is held. The press at (500, 300) becomes the start,
		// and dragging to (600, 150) reads 100/400 = 0.25 across and -150/300 = -0.5 up.
		Scene("name=PX;type=pointerx;timethreshold=0", "name=PY;type=pointery;timethreshold=0");
		Mouse(400, 200); Hold();
		Mouse(500, 300); Hold(); Assert.Equal(0, Axis("PX")); Assert.Equal(0, Axis("PY"));
		// These reads, made during the first frame of the press, record where the press began.
		Hold("mouse 0"); Axis("PX"); Axis("PY");
		Mouse(600, 150); Hold("mouse 0");
		Assert.Equal(0.25f, Axis("PX"), 4);
		Assert.Equal(-0.5f, Axis("PY"), 4);
		Hold(); Assert.Equal(0, Axis("PX")); Assert.Equal(0, Axis("PY"));
	}

	[Theory]
	[InlineData(0, "0,0.5,0.5")]    // from where the press began
	[InlineData(1, "0,0.5,0")]      // from the last sample
	[InlineData(2, "-0.5,0,0")]     // raw
	public void PointerModes(int mode, string expected)
	{
		// The mouse at x 200, 400, 400 gives these readings. Mode 0 measures from the press at
		// 200, so 0, 0.5, 0.5. Mode 1 measures from the previous sample, so 0, 0.5, 0. Mode 2
		// measures from the screen centre at 400 px per unit, so -0.5, 0, 0.
		Scene("name=P;type=pointerx;timethreshold=0;mode=" + mode);
		float[] x = { 200, 400, 400 };
		for (int i = 0; i < x.Length; i++)
		{
			Mouse(x[i], 300); Hold("mouse 0");
			Assert.Equal(Floats(expected)[i], Axis("P"), 4);
		}
	}

	/// <summary>
	/// trigger=0 makes the pointer active only while its key is held, and zero=false keeps the last
	/// value after release. trigger=1 keeps it active with no key at all. trigger=2 toggles: a
	/// press turns it on and the next separate press turns it off, or keyenable and keydisable do
	/// so. keydelay=0.1 ignores the second press here, and only the later one turns it off.
	/// </summary>
	[Theory]
	[InlineData("trigger=0;key=left shift", "left shift|", "0.5,0")]
	[InlineData("trigger=0;key=left shift;zero=false", "left shift|", "0.5,0.5")]
	[InlineData("trigger=1", "|", "0.5,0.5")]
	[InlineData("trigger=2;keydelay=0", "mouse 0|mouse 0|mouse 0||mouse 0|", "0.5,0.5,0.5,0.5,0,0")]
	[InlineData("trigger=2;keydelay=0;keyenable=e;keydisable=q", "e||e||q|", "0.5,0.5,0.5,0.5,0,0")]
	[InlineData("trigger=2;keydelay=0.1", "mouse 0||mouse 0||||||mouse 0|", "0.5,0.5,0.5,0.5,0.5,0.5,0.5,0.5,0,0")]
	public void PointerTriggers(string config, string steps, string expected)
	{
		Scene("name=P;type=pointerx;mode=2;timethreshold=0;" + config);
		Mouse(600, 300);
		string[] keys = steps.Split('|');
		for (int i = 0; i < keys.Length; i++)
		{
			Hold(keys[i]);
			Assert.Equal(Floats(expected)[i], Axis("P"), 4);
		}
	}

	/// <summary>
	/// A press that starts outside the xmin area is ignored even when dragged inside it. By default
	/// the input is clamped to -1..1, so a drag of 800 px reads 1 and reads 2 only with
	/// clampinput=false. mult=3 turns 0.5 into 1.5, which the output clamp cuts to 1 unless
	/// outputmax=2. inputmin=0 with inputmax=10 turns 0.5 into 7.5.
	/// </summary>
	[Theory]
	[InlineData("mode=2;xmin=0.5", 200, 300, 600, 0f)]     // a press outside the area is ignored while it lasts
	[InlineData("xmin=0.5", 600, 300, 700, 0.25f)]
	[InlineData("ymax=0.5", 600, 500, 700, 0f)]     // the area's other axis
	[InlineData("clampoutput=false", 0, 300, 800, 1f)]     // mode 0 clamps the input to -1..1
	[InlineData("clampinput=false;clampoutput=false", 0, 300, 800, 2f)]
	[InlineData("mode=2;mult=3", 600, 300, 600, 1f)]   // and the output, after the multiplier
	[InlineData("mode=2;mult=3;outputmax=2", 600, 300, 600, 1.5f)]
	[InlineData("mode=2;inputmin=0;inputmax=10;clampoutput=false", 600, 300, 600, 7.5f)]
	public void PointerAreaAndClamps(string config, float pressX, float y, float dragX, float expected)
	{
		Scene("name=P;type=pointerx;timethreshold=0;" + config);
		Mouse(pressX, y); Hold("mouse 0"); Axis("P");
		Mouse(dragX, y); Hold("mouse 0");
		Assert.Equal(expected, Axis("P"), 4);
	}

	/// <summary>
	/// Both pointers compete for the same mouse press. The one with the higher priority reads 0.5
	/// at x 600, and the other reads 0.
	/// </summary>
	[Theory]
	[InlineData(0, 1, 0f, 0.5f)]
	[InlineData(1, 0, 0.5f, 0f)]
	[InlineData(0, 0, 0.5f, 0f)]    // on equal priority the first keeps the pointer
	public void PointerGoesToTheHigherPriority(int priorityA, int priorityB, float expectedA, float expectedB)
	{
		Scene("name=A;type=pointerx;mode=2;timethreshold=0;priority=" + priorityA,
			"name=B;type=pointerx;mode=2;timethreshold=0;priority=" + priorityB);
		Mouse(600, 300);
		for (int i = 0; i < 2; i++) { Hold("mouse 0"); Axis("A"); Axis("B"); }
		Assert.Equal(expectedA, Axis("A"), 4);
		Assert.Equal(expectedB, Axis("B"), 4);
	}

	// Touch regions

	static readonly string[] LeftRight = {
		"name=LX;type=touchx;mode=2;timethreshold=0;xmax=0.5;pair=LY", "name=LY;type=touchy;mode=2;timethreshold=0;xmax=0.5;pair=LX",
		"name=RX;type=touchx;mode=2;timethreshold=0;xmin=0.5;pair=RY", "name=RY;type=touchy;mode=2;timethreshold=0;xmin=0.5;pair=RX" };

	// Runs a frame, then reads the regions as a script's Update does.
	static string Regions(params string[] names)
	{
		// The frame runs before the axes are read, so a touch that was set just before the call is
		// seen.
		Play.Frames(1);
		return string.Join(" ", names.Select(n => Axis(n).ToString("0.##", CultureInfo.InvariantCulture)));
	}

	/// <summary>
	/// isEditor is restored in finally, so a failed assertion does not leave the flag changed for
	/// later tests. The emulator test below needs it true, and the touch tests need it false.
	/// </summary>
	static void Editor(bool editor, Action test)
	{
		bool was = Application.isEditor;
		Application.isEditor = editor;
		try { test(); }
		finally { Application.isEditor = was; }
	}

	[Fact]
	public void TouchRegionsTakeTheFingerUnderThemWithTheirPair() => Editor(false, () =>
	{
		Scene(LeftRight);
		string[] all = { "LX", "LY", "RX", "RY" };
		Regions(all);
		Input.SetTouch(0, new Vector2(600, 450));
		// Finger 0 at (600, 450) lands in the right half and drives RX and RY together: 200/400 =
		// 0.5 and 150/300 = 0.5.
		Assert.Equal("0 0 0.5 0.5", Regions(all));
		Input.SetTouch(1, new Vector2(200, 150));
		// The second finger lands in the free left region without disturbing the right one.
		Assert.Equal("-0.5 -0.5 0.5 0.5", Regions(all));
		Input.SetTouch(0, new Vector2(700, 525));
		Assert.Equal("-0.5 -0.5 0.75 0.75", Regions(all));
		Input.EndTouch(0);
		Regions(all);   // the frame after the lift still lists the touch, Ended
		// Once the lifted finger has gone, its region returns to 0 and the other region keeps its
		// finger.
		Assert.Equal("-0.5 -0.5 0 0", Regions(all));
	});

	[Fact]
	public void AFingerGoesToTheFreeRegionOfHighestPriority() => Editor(false, () =>
	{
		// A covers the whole screen at priority 0, and B covers the right half at priority 1.
		Scene("name=AX;type=touchx;mode=2;timethreshold=0;pair=AY", "name=AY;type=touchy;mode=2;timethreshold=0;pair=AX",
			"name=BX;type=touchx;mode=2;timethreshold=0;xmin=0.5;priority=1;pair=BY",
			"name=BY;type=touchy;mode=2;timethreshold=0;xmin=0.5;priority=1;pair=BX");
		Regions("AX", "AY", "BX", "BY");
		Input.SetTouch(0, new Vector2(600, 300));
		// Both regions cover (600, 300), so the finger goes to B, the higher priority: 0.5 and 0.
		Assert.Equal("0 0 0.5 0", Regions("AX", "AY", "BX", "BY"));
		Input.SetTouch(1, new Vector2(700, 450));
		// B is taken, so the second finger falls to A even though it is inside B's area.
		Assert.Equal("0.75 0.5 0.5 0", Regions("AX", "AY", "BX", "BY"));
		Input.SetTouch(2, new Vector2(100, 150));   // no free region left
		Assert.Equal("0.75 0.5 0.5 0", Regions("AX", "AY", "BX", "BY"));
	});

	[Fact]
	public void EditorTouchesComeFromTheEmulatorMarkers() => Editor(true, () =>
	{
		Scene(LeftRight);
		foreach (float x in new[] { 0.1f, 0.25f })
		{
			GameObject marker = new GameObject("touch");
			// The markers sit in viewport units at x 0.1 and 0.25, with y 0.25. The one at 0.25 is
			// under the mouse at (200, 150) on the 800 by 600 screen.
			marker.AddComponent<GUITexture>();
			marker.AddComponent<GInputMultiTouchEmulator>();
			marker.transform.position = new Vector3(x, 0.25f, 0);
		}
		string[] all = { "LX", "LY", "RX", "RY" };
		for (int i = 0; i < 3; i++) Regions(all);
		Mouse(200, 150); Input.SetKey("mouse 1", true);   // switches the marker under it on
		for (int i = 0; i < 3; i++) Regions(all);
		Input.SetKey("mouse 1", false);
		Mouse(600, 450); Input.SetKey("mouse 0", true);   // a click elsewhere takes a free marker while held
		for (int i = 0; i < 3; i++) Regions(all);
		Assert.Equal("-0.5 -0.5 0.5 0.5", Regions(all));
		Mouse(700, 525);
		for (int i = 0; i < 3; i++) Regions(all);
		Assert.Equal("-0.5 -0.5 0.75 0.75", Regions(all));
		Input.SetKey("mouse 0", false);
		for (int i = 0; i < 3; i++) Regions(all);
		Assert.Equal("-0.5 -0.5 0 0", Regions(all));
	});

	// Acceleration

	[Theory]
	[InlineData("AccelX3", 'x', "0.125,0.5,0.25", "0.5,1,1")]    // mode 2: fixed centre 0
	[InlineData("AccelX1", 'x', "0.125,0.5,0.25,-0.5,-0.25", "0.5,1,0,-1,0")]    // mode 0: the centre follows past span + threshold
	[InlineData("AccelY3", 'y', "-0.125", "-0.5")]
	[InlineData("type=accelx;mode=1;filter=0.5", 'x', "0.125,0.125,0.125", "0.25,0.125,0.0625")]   // moving centre
	[InlineData("type=accelz;mode=2;span=0.5;deadzone=0.5", 'z', "0.2,0.4", "0,0.8")]
	public void Acceleration(string input, char axis, string readings, string expected)
	{
		Scene();
		// A config string with = is registered under the name A. Otherwise the reading is taken
		// from the default input with that name.
		if (input.Contains('=')) { GInputManager.configInterface("A", input); input = "A"; }
		float[] a = Floats(readings);
		for (int i = 0; i < a.Length; i++)
		{
			// Only the tested axis gets the reading; the other two stay at 0.
			Input.acceleration = new Vector3(axis == 'x' ? a[i] : 0, axis == 'y' ? a[i] : 0, axis == 'z' ? a[i] : 0);
			Play.Frames(1);
			Assert.Equal(Floats(expected)[i], Axis(input), 4);
		}
	}

	// Configuring

	[Fact]
	public void ReconfiguringKeepsUnknownKeysAndAChangedTypeMakesANewInput()
	{
		Scene();
		string jump = GInputManager.configInterface("Jump");
		GInputManager.configInterface("Jump", GInputHelper.configSetValueString(jump, "source1", "key:return"));
		jump = GInputManager.configInterface("Jump");
		// Changing only source1 keeps the name, the menu flag and the choice keys.
		foreach (string kept in new[] { "name=Jump", "showinmenu=true", "choice1=key:space", "choice3=unity:Fire2", "source1=key:return" })
			Assert.Contains(kept, jump.Split(';'));
		Hold("return"); Assert.True(GInput.GetButton("Jump"));

		GInputManager.configInterface("Jump", "source1=key:e");   // no type: the same input
		// A button read as an axis gives 1.
		Hold("e"); Assert.Equal(1, Axis("Jump"));
		// A changed type replaces Jump with a new axis input.
		GInputManager.configInterface("Jump", "type=axis;source1=unity:Horizontal");
		Hold("a"); Assert.Equal(-1, Axis("Jump"));
		// An unknown type returns null and changes nothing: Jump is still the axis, and Wheel is
		// never added.
		Assert.Null(GInputManager.configInterface("Jump", "type=wheel"));
		Assert.Null(GInputManager.configInterface("Wheel", "type=wheel"));
		Assert.Null(GInputManager.getInterface("Wheel"));
		Hold("a"); Assert.Equal(-1, Axis("Jump"));
		// Twelve default inputs are listed, and neither the type change nor the failed Wheel added
		// one.
		Assert.Equal(12, Names(null).Count);
	}

	[Fact]
	public void AxisSensitivityKeysLeaveTheStoredConfig()
	{
		// Each of the three keys counts 3, so the sum is 9.
		Scene("name=A;type=axis;source1=key:z;source2=key:x;source3=key:c;sourcesensivity=3;source2sensivity=3;source3sensivity=3");
		Hold("z,x,c");
		Assert.Equal(9, Axis("A"));
		string config = GInputManager.configInterface("A");
		// The sensitivity keys are not in the stored config, and after all three sources are
		// rebound to e the axis reads 3.
		Assert.DoesNotContain("sensivity", config);
		foreach (string source in new[] { "source1", "source2", "source3" })   // as rebinds do
			config = GInputHelper.configSetValueString(config, source, "key:e");
		GInputManager.configInterface("A", config);
		Hold("e");
		Assert.Equal(3, Axis("A"));
	}

	[Fact]
	public void AxisConfigKeepsItsDecimalPointsInACommaCulture()
	{
		CultureInfo saved = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			// The 0.5 factor must survive the save and reload under de-DE, where the decimal
			// separator is a comma.
			Scene("name=A;type=axis;source1=unity:0.5*Horizontal");
			GInputManager.configInterface("A", GInputManager.configInterface("A"));   // reloaded as the menu does
			Hold("d");
			Assert.Equal(0.5f, Axis("A"));
		}
		finally { CultureInfo.CurrentCulture = saved; }
	}

	// Rebinding by scan

	[Theory]
	[InlineData("Jump", "mouse 0", "key:mouse 0")]
	[InlineData("Jump", "a", "key:a")]                      // a button takes the key before the axis
	[InlineData("Horizontal", "a", "unity:-Horizontal")]    // an axis takes the axis before the key
	[InlineData("Jump", "move", "unity:Mouse X")]
	public void ScanWritesTheNextInputIntoTheConfig(string name, string action, string expected)
	{
		Scene();
		// A scan of an unknown input returns false.
		Assert.False(GInputManager.startInputScan("Nothing", "source1"));
		Hold("tab");   // held before the scan: not taken
		Assert.True(GInputManager.startInputScan(name, "source1"));
		// Tab was already down when the scan started, so holding it does not count as the scanned
		// input.
		Hold("tab"); Hold("tab");
		Assert.True(GInputManager.scanEnabled);
		// The next new input ends the scan and is written as source1. For a button a key comes
		// before the matching axis, for an axis the signed Unity axis comes before the key, and
		// mouse movement gives Mouse X.
		if (action == "move") { Mouse(10, 0); Hold(); } else Hold(action);
		Assert.False(GInputManager.scanEnabled);
		Assert.Equal(expected, GInputHelper.configGetValueString(GInputManager.configInterface(name), "source1"));
	}

	[Fact]
	public void EscapeEndsTheScanOnItsReleaseWithNoChange()
	{
		Scene();
		string before = GInputManager.configInterface("Jump");
		GInputManager.startInputScan("Jump", "source1");
		// Escape does not end the scan while it is held; the release does, and nothing is written.
		Hold("escape");
		Assert.True(GInputManager.scanEnabled);
		Hold();
		Assert.False(GInputManager.scanEnabled);
		// A key after the scan has ended is no longer scanned into the config.
		Hold("e");
		Assert.Equal(before, GInputManager.configInterface("Jump"));
	}

	// Listing

	static List<string> Names(string alias)
	{
		List<string> names = new List<string>();
		// nextInterfaceName takes no position, so the manager holds the listing's place until it
		// returns null.
		for (string n = GInputManager.firstInterfaceName(alias); n != null; n = GInputManager.nextInterfaceName(alias))
			names.Add(n);
		return names;
	}

	[Fact]
	public void ListsInputsInOrderAllOrThoseOfAnAlias()
	{
		Scene("name=Brake;type=button;source1=key:b;showinmenu=true");
		// Inputs are listed in registration order, so Brake comes last. The showinmenu alias keeps
		// only the inputs flagged for the menu.
		Assert.Equal("Horizontal Vertical Mouse X Mouse Y Jump Fire1 AccelX1 AccelY1 AccelX2 AccelY2 AccelX3 AccelY3 Brake",
			string.Join(" ", Names(null)));
		Assert.Equal("Horizontal Vertical Mouse X Mouse Y Jump Fire1 Brake", string.Join(" ", Names("showinmenu")));
	}

	// Cursor lock

	[Fact]
	public void CursorLocksWhileWantedAndTheMenuIsClosed()
	{
		Scene();
		// With the menu closed, a wanted lock takes effect at once.
		Hold(); GInputManager.lockCursorManager(true);
		Assert.True(Screen.lockCursor);
		GInputMenu.menuOpened = true;
		Hold("mouse 0"); GInputManager.lockCursorManager(true);
		// While the menu is open, even a click does not lock the cursor.
		Assert.False(Screen.lockCursor);
		GInputMenu.menuOpened = false;
		GInputMenu.menuClosedByKey = true;
		Hold("mouse 0"); GInputManager.lockCursorManager(true);   // held from before: not a click
		Hold(); GInputManager.lockCursorManager(true);
		Assert.False(Screen.lockCursor);
		// After the menu closes by key, a new click after a release locks the cursor again and
		// clears menuClosedByKey.
		Hold("mouse 0"); GInputManager.lockCursorManager(true);
		Assert.True(Screen.lockCursor);
		Assert.False(GInputMenu.menuClosedByKey);
		Hold(); GInputManager.lockCursorManager(false);
		Assert.False(Screen.lockCursor);
	}

	// Keys and touches

	[Fact]
	public void KeysOfAnInputReadItsButton_AndAxesAndButtonsReadAsEachOther()
	{
		SceneHolding("space");   // held from the first frame
		int[] down = new int[3];
		for (int i = 0; i < 3; i++)
		{
			// Both calls in the first frame see the press, giving 2, and later frames of the same
			// hold give 0.
			down[i] = (GInput.GetKeyDown("Jump") ? 1 : 0) + (GInput.GetKeyDown("Jump") ? 1 : 0);   // twice a frame, as two scripts may
			Assert.True(GInput.GetKey("Jump"));
			Hold("space");
		}
		Assert.Equal(new[] { 2, 0, 0 }, down);
		Hold(); Assert.False(GInput.GetKeyDown("Jump"));
		GInputManager.configInterface("Jump", "type=button;source1=key:return");
		Hold("return"); Assert.True(GInput.GetKeyDown("Jump"));
		Hold("space");   // no longer Jump's key
		// After Jump is rebound to return, space no longer reads as Jump.
		Assert.False(GInput.GetKey("Jump"));
		Hold("d,return");   // a button read as an axis, an axis as a button
		Assert.Equal(1, GInput.GetAxis("Jump"));
		Assert.True(GInput.GetButton("Horizontal"));
	}
}
