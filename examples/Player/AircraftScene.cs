/*
 * Builds the aircraft example in code: an input manager, then a 1000 kg rigidbody 100 m up with a
 * GAircraft and the child parts that GAircraft collects when it starts. The wings carry GSurface
 * components, while Fin and Elevator are bare objects tied by name to labeled entries. An engine's
 * GDrive spins a GPivot propeller.
 */
using UnityEngine;

public static partial class Scenes
{
	// An aircraft at rest 100 m up: wings and a fin (surfaces), an elevator (a labeled surface on a labeled pivot),
	// an engine whose propeller spins, a smoke trail at a wing tip; the HUD's slider and buttons; a wind.
	public static void Aircraft()
	{
		Manager();

		GameObject plane = new GameObject("Aircraft");
		plane.transform.position = new Vector3(0, 100, 0);
		plane.AddComponent<Rigidbody>().mass = 1000;
		plane.AddComponent<AudioSource>();
		GAircraft aircraft = plane.AddComponent<GAircraft>();
		aircraft.soundGearup = AircraftClip("gearup");
		aircraft.soundGeardn = AircraftClip("geardown");
		aircraft.soundFlaps = AircraftClip("flaps");

		// A 5 x 0.1 x 2 scale gives FindNodesCache areas of 0.2 facing X, 10 facing Y and 0.5
		// facing Z.
		AircraftPart(plane, "WingL", new Vector3(-3, 0, 0), new Vector3(5, 0.1f, 2)).AddComponent<GSurface>();
		AircraftPart(plane, "WingR", new Vector3(3, 0, 0), new Vector3(5, 0.1f, 2)).AddComponent<GSurface>();
		// FindNodes ties these bare children to the labeled entries whose id equals their name.
		AircraftPart(plane, "Fin", new Vector3(0, 1, -5), new Vector3(0.1f, 1.5f, 1.5f));
		AircraftPart(plane, "Elevator", new Vector3(0, 0, -6), new Vector3(3, 0.1f, 1));
		GAircraft.LabeledSurfaceDesc fin = new GAircraft.LabeledSurfaceDesc();
		fin.id = "Fin";
		GAircraft.LabeledSurfaceDesc elevator = new GAircraft.LabeledSurfaceDesc();
		elevator.id = "Elevator";
		aircraft.labeled_surfaces = new GAircraft.LabeledSurfaceDesc[] { fin, elevator };
		GAircraft.LabeledSurfacePivotDesc elevatorPivot = new GAircraft.LabeledSurfacePivotDesc();
		elevatorPivot.id = "Elevator";
		// PivotChannel maps the elevator output 0..1 onto -20..20 degrees, so an output of 0.5
		// leaves the elevator at rest.
		elevatorPivot.ch1Source = GPivot.TAxisSource.elevator;
		elevatorPivot.ch1PivotAngleWhenMin = -20;
		elevatorPivot.ch1PivotAngleWhenMax = 20;
		aircraft.labeled_surfacepivots = new GAircraft.LabeledSurfacePivotDesc[] { elevatorPivot };

		GameObject engine = AircraftPart(plane, "Engine", new Vector3(0, 0, 3), Vector3.one);
		GDrive drive = engine.AddComponent<GDrive>();
		drive.desc.poweredFactor = 5000;
		drive.desc.throttleIdle = 0.1f;
		GPivot propeller = AircraftPart(engine, "Propeller", new Vector3(0, 0, 0.5f), Vector3.one).AddComponent<GPivot>();
		propeller.desc.rotationPivotAxis = GPivot.TAxisOrientation.forward;
		// PivotChannel finds the drive by its object name and turns the drive's shaft count into
		// degrees.
		propeller.desc.ch1Source = GPivot.TAxisSource.drive;
		propeller.desc.ch1SourceName = "Engine";
		// x 5.5 is WingR's outer edge (3 + 5 / 2).
		AircraftPart(plane, "Smoke", new Vector3(5.5f, 0, 0), Vector3.one).AddComponent<GTrail>();

		new GameObject("Main Camera").AddComponent<Camera>();
		aircraft.speedVSlider = new GameObject("SpeedSlider");
		aircraft.speedVSlider.AddComponent<UISlider>();
		aircraft.touchGear = new GameObject("Gear");
		aircraft.touchGear.AddComponent<UISprite>();
		aircraft.touchGear.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
		aircraft.touchFlaps = new GameObject("Flaps");
		aircraft.touchFlaps.AddComponent<UISprite>();
		aircraft.touchairBreak = new GameObject("airBrake");
		// touchab accepts a touch only on a collider named airBrake.
		aircraft.touchairBreak.transform.position = new Vector3(100, 0, 0);
		aircraft.touchairBreak.AddComponent<UISprite>();
		aircraft.touchairBreak.AddComponent<BoxCollider2D>().size = new Vector2(64, 64);

		new GameObject("Wind").AddComponent<GWindBasic>();
	}

	/// <summary>
	/// Local values apply after parenting: Propeller at z 0.5 under Engine at z 3 sits at z 3.5.
	/// </summary>
	static GameObject AircraftPart(GameObject parent, string name, Vector3 position, Vector3 scale)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent.transform;
		part.transform.localPosition = position;
		part.transform.localScale = scale;
		return part;
	}

	static AudioClip AircraftClip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = 1;
		return clip;
	}
}
