using UnityEngine;
using Xunit;
using static Play;

// GAircraft on the aircraft scene, driven through the stand-in's input and frames.
[Collection("engine")]
public class GAircraftTests
{
    GAircraft plane;

    void Scene()
    {
        // Reset comes first because engine state is static and shared by every test in the
        // collection; the aircraft is then looked up in the fresh scene.
        Engine.Reset();
        Scenes.Aircraft();
        plane = GameObject.Find("Aircraft").GetComponent<GAircraft>();
    }

    // The scene flying level along +z; crash checks held off for a second.
    void Fly(float speed)
    {
        Scene();
        // One frame first, so the components have run their start-up before placeAt; the Start
        // test sees the start-up log during such a frame.
        Engine.RunFrame();
        plane.placeAt(new Vector3(0, 100, 0), Vector3.zero, speed);
        plane.ignore_check_simulation_broken();
        Engine.RunFrames(10);
    }

    static void Hold(string key, int frames)
    {
        Input.SetKey(key, true);
        Engine.RunFrames(frames);
        // Released so the key does not stay down for later frames or tests, since Input state is
        // static.
        Input.SetKey(key, false);
    }

    static string Sprite(string name) => GameObject.Find(name).GetComponent<UISprite>().spriteName;
    static Transform Part(string name) => GameObject.Find(name).transform;

    [Fact]
    public void Start_FindsTheParts_AndNeedsARigidbody()
    {
        Scene();
        // WingL has no Rigidbody, so this extra GAircraft logs the error and finds no surfaces,
        // while the scene's own aircraft reports its parts during the same frame.
        GAircraft bare = GameObject.Find("WingL").AddComponent<GAircraft>();
        string log = Output(() => Engine.RunFrame());
        Assert.Contains("GAircraft: found 4 surfaces, 2 pivots and 1 drives.", log);
        Assert.Contains("Error: GAircraft needs to be attached to a RigidBody!", log);
        Assert.Equal(1, plane.surfacetrails_count);
        Assert.Same(Part("Fin").gameObject, plane.labeled_surfaces[0].gameObject);
        Assert.Equal(-3f, plane.body_min_x);
        Assert.Equal(-6f, plane.body_min_z);
        Assert.Equal(3f, plane.body_radius);
        Assert.Equal(1.5f * 1.5f, plane.labeled_surfaces[0].cachedXSurface, 5);
        Assert.Equal(0, bare.surfaces_count);
    }

    [Fact]
    public void FlightControls_FollowTheirKeysAndTheHud()
    {
        Scene();
        plane.rigidbody.isKinematic = true;   // held in place: only the controls move
        GameObject.Find("SpeedSlider").GetComponent<UISlider>().value = 0.8f;
        // The throttle moves toward the slider over frames rather than jumping, so 100 frames run
        // before 0.8 is checked to within 0.002.
        Engine.RunFrames(100);
        Assert.Equal(0.8f, plane.inputThrottle_output, 0.002f);
        // With the mix source, one frame of the "5" key sets the throttle to 0.5 and it stays
        // there after release.
        plane.inputThrottleSource = GAircraft.TAxisSource.mix;
        Hold("5", 1);
        Engine.RunFrames(100);
        Assert.Equal(0.5f, plane.inputThrottle_output, 0.002f);

        // Held together: down drives the elevator to 1, left drives the ailerons to 0 and e drives
        // the rudder to 1, with 0.5 as the neutral value of each.
        Input.SetKey("down", true);
        Input.SetKey("left", true);
        Input.SetKey("e", true);
        Engine.RunFrames(100);
        Assert.Equal(1f, plane.inputElevator_output, 0.002f);
        Assert.Equal(0f, plane.inputAilerons_output, 0.002f);
        Assert.Equal(1f, plane.inputRudder_output, 0.002f);
        Input.SetKey("down", false);
        Input.SetKey("left", false);
        Input.SetKey("e", false);
        Engine.RunFrame();
        // With left alt held, a single frame of down and of left trims the elevator up and the
        // ailerons down by one step instead of deflecting them.
        Input.SetKey("left alt", true);
        Hold("down", 1);
        Hold("left", 1);
        Input.SetKey("left alt", false);
        Hold("]", 1);
        Engine.RunFrames(100);
        // One press of ] sets the sensitivity to 1.25, and the expected trims scale the 0.05 step
        // by it: 0.5 + 0.0625 = 0.5625 for the elevator and 0.4375 for the ailerons, while the
        // untrimmed rudder stays at 0.5.
        Assert.Equal(1.25f, plane.inputSensivity);
        Assert.Equal(0.5f + 0.05f * 1.25f, plane.inputElevator_output, 0.002f);
        Assert.Equal(0.5f - 0.05f * 1.25f, plane.inputAilerons_output, 0.002f);
        Assert.Equal(0.5f, plane.inputRudder_output, 0.002f);

        string log = Output(() => { Hold("g", 1); Hold("f", 1); Hold("t", 1); Input.SetKey("b", true); Engine.RunFrames(60); });
        Assert.Contains("Sound: geardown", log);
        Assert.Equal(("gear_on", "flaps_on", "airbrake_on"), (Sprite("Gear"), Sprite("Flaps"), Sprite("airBrake")));
        Assert.True(plane.inputGears_output > 0.99f && plane.inputFlaps_output > 0.99f && plane.inputBrakes_output > 0.99f && plane.inputTrails_output > 0.99f);
        Input.SetKey("b", false);
        // A second press of each key toggles it back, and b is already up, so all four outputs
        // fall below 0.01 within 60 frames.
        log = Output(() => { Hold("g", 1); Hold("f", 1); Hold("t", 1); Engine.RunFrames(60); });
        Assert.Contains("Sound: gearup", log);
        Assert.Equal(("gear_off", "flaps_off", "airbrake_off"), (Sprite("Gear"), Sprite("Flaps"), Sprite("airBrake")));
        Assert.True(plane.inputGears_output < 0.01f && plane.inputFlaps_output < 0.01f && plane.inputBrakes_output < 0.01f && plane.inputTrails_output < 0.01f);

        // Left shift does nothing under the default afterburner source, but once the source is
        // keys it lifts the throttle to 1.5; r then gives -0.5, and n leaves a nitro multiplier of
        // 2 and a count of 2.
        Hold("left shift", 100);
        Assert.Equal(0.5f, plane.inputThrottle_output, 0.002f);
        plane.inputThrottleAfterburnerSource = GAircraft.TAxisSource.keys;
        Hold("left shift", 100);
        Assert.Equal(1.5f, plane.inputThrottle_output, 0.002f);
        plane.inputThrottleReverseSource = GAircraft.TAxisSource.keys;
        Hold("r", 100);
        Assert.Equal(-0.5f, plane.inputThrottle_output, 0.002f);
        plane.inputThrottleNitroSource = GAircraft.TAxisSource.keys;
        Hold("n", 100);
        Assert.Equal(2f, plane.kThrottle_ntr_multiplier, 0.01f);
        Assert.Equal(2, plane.inputThrottleNitroCount);
    }

    [Fact]
    public void Forces_PushTheBody_AndThePivotsTurnTheParts()
    {
        Fly(50);
        GameObject.Find("SpeedSlider").GetComponent<UISlider>().value = 1;
        Engine.RunFrames(100);
        GSurface wing = Part("WingL").GetComponent<GSurface>();
        GAircraft.LabeledSurfaceDriveDesc drive = Part("Engine").GetComponent<GDrive>().desc;
        Vector3 v = plane.rigidbody.velocity, engineForward = Part("Engine").forward;
        // Velocity and engine direction are sampled before this frame so that its change can be
        // predicted from the forces.
        Engine.RunFrame();
        Assert.True(wing.lift.y > 1000 && wing.drag.z < -500);
        // At full slider the drive is (0.1 + 0.9 × 1) × 5000 = 5000; at zero throttle it would
        // still be 500.
        Assert.Equal((0.1f + 0.9f * plane.inputThrottle_output) * 5000, drive.drive_output, 0.01f);
        Vector3 force = engineForward * drive.drive_output;
        foreach (GSurface s in plane.surfaces) force += s.drag + s.lift;
        foreach (GAircraft.LabeledSurfaceDesc s in plane.labeled_surfaces) force += s.drag + s.lift;
        Near(v + force / 1000 * 0.02f, plane.rigidbody.velocity, 1e-4f);

        float spin = Part("Propeller").localEulerAngles.z;
        Engine.RunFrame();
        // rpm / 60 gives turns per second, and times 0.02 s times 360 gives degrees per frame: 600
        // rpm turns 72° per frame; + 360 and % 360 keep the difference positive when the angle
        // wraps past 360.
        Assert.Equal(drive.drive_rpm / 60 * 0.02f * 360, (Part("Propeller").localEulerAngles.z - spin + 360) % 360, 0.01f);
        Hold("down", 60);
        // The elevator angle spans -20° to +20°: an output of 0.5 gives 0° and 1 gives +20°.
        Assert.Equal(-20 + 40 * plane.inputElevator_output, Signed(Part("Elevator").localEulerAngles.x), 0.01f);
        Assert.True(plane.inputElevator_output > 0.99f);

        // While z is held, the velocity stays exactly the same for five frames.
        Input.SetKey("z", true);
        v = plane.rigidbody.velocity;
        Engine.RunFrames(5);
        Assert.Equal(v, plane.rigidbody.velocity);
        Input.SetKey("z", false);

        // drag.z is negative, so "< 3 * drag" demands drag more than three times as strong: -600
        // before needs below -1800 after the 50 head wind doubles the airflow.
        float drag = wing.drag.z;
        GameObject.Find("Wind").GetComponent<GWindBasic>().wind = new Vector3(0, 0, -50);
        Engine.RunFrame();
        Assert.True(wing.drag.z < 3 * drag);
    }

    [Fact]
    public void Trails_AreDrawnBehindTheTrailPart_BelowTheHeightThreshold()
    {
        Fly(50);
        // At height 2000 the trail is switched on but draws no points; back at 100 it gains at
        // least 8 within 30 frames.
        plane.placeAt(new Vector3(0, 2000, 0), Vector3.zero, 50);
        Hold("t", 1);
        Engine.RunFrames(30);
        LineRenderer line = Part("Smoke").GetComponent<LineRenderer>();
        Assert.Equal(0, line.GetPointCount());
        plane.placeAt(new Vector3(0, 100, 0), Vector3.zero, 50);
        Engine.RunFrames(30);
        Assert.True(line.GetPointCount() >= 8);
        float z = Part("Smoke").position.z;
        // Starting from the Smoke part's own z, each point must lie further back along z than the
        // one before, so the line runs back from the part while the plane flies +z.
        for (int i = 0; i < line.GetPointCount(); i++) {
            Assert.True(line.GetPoint(i).z < z);
            z = line.GetPoint(i).z;
        }
    }

    [Fact]
    public void Pause_StopsPhysicsOrSimulation_AndBothResume()
    {
        Fly(50);
        // A physics pause makes the body kinematic, so the position stays put, and the elevator
        // stays neutral even with down held.
        plane.isPhysicsPaused = true;
        Vector3 p = plane.transform.position;
        Hold("down", 10);
        Assert.True(plane.rigidbody.isKinematic);
        Assert.Equal(p, plane.transform.position);
        Assert.Equal(0.5f, plane.inputElevator_output, 0.01f);
        plane.isPhysicsPaused = false;
        Engine.RunFrame();
        Assert.False(plane.rigidbody.isKinematic);
        Assert.NotEqual(p, plane.transform.position);

        // A simulation pause keeps the velocity unchanged and the controls neutral; after
        // resuming, velocity and speed stay within 1 of the paused values until down is held
        // again.
        plane.isSimulationPaused = true;
        Vector3 v = plane.rigidbody.velocity;
        Hold("down", 10);
        Assert.Equal(v, plane.rigidbody.velocity);
        Assert.Equal(0.5f, plane.inputElevator_output, 0.01f);
        plane.isSimulationPaused = false;
        Engine.RunFrame();
        Near(v, plane.rigidbody.velocity, 1);
        Assert.Equal(v.magnitude, plane.speed, 1f);
        Hold("down", 10);
        Assert.NotEqual(v, plane.rigidbody.velocity);
        Assert.True(plane.inputElevator_output > 0.6f);
    }

    [Fact]
    public void Crash_OnAHardStopOrUpsideDown_CutsTheThrottle()
    {
        Fly(50);
        GameObject.Find("SpeedSlider").GetComponent<UISlider>().value = 1;
        Engine.RunFrames(50);
        Assert.False(plane.isCrashed);
        // A sudden stop to zero velocity counts as a crash within two frames and cuts the throttle
        // to 0.
        plane.rigidbody.velocity = Vector3.zero;
        Engine.RunFrames(2);
        Assert.True(plane.isCrashed);
        Assert.Equal(0, plane.inputThrottle_output);

        Fly(50);
        // Rolled 180° upside down, with the hold-off restarted by the ignore call, no crash has
        // happened after 45 frames, but one has after 55.
        plane.placeAt(new Vector3(0, 100, 0), new Vector3(0, 0, 180), 50);
        plane.ignore_check_simulation_broken();
        Engine.RunFrames(45);
        Assert.False(plane.isCrashed);
        Engine.RunFrames(10);
        Assert.True(plane.isCrashed);
    }

    [Fact]
    public void PlaceAt_PlacesTurnsAndGivesSpeedAndThrottle()
    {
        Scene();
        Engine.RunFrame();
        GameObject marker = new GameObject("Marker");
        marker.transform.position = new Vector3(10, 200, 30);
        marker.transform.eulerAngles = new Vector3(0, 90, 0);
        // The marker's yaw of 90° points the nose along +x, so the speed of 40 becomes velocity
        // (40, 0, 0), and the engine drive follows the 0.6 throttle: (0.1 + 0.54) × 5000 = 3200.
        plane.placeAt(marker, 40, 0.6f);
        Assert.Equal(new Vector3(10, 200, 30), plane.transform.position);
        Near(new Vector3(40, 0, 0), plane.rigidbody.velocity, 1e-3f);
        Assert.Equal(0.6f, plane.inputThrottle_output);
        Assert.Equal((0.1f + 0.9f * 0.6f) * 5000, Part("Engine").GetComponent<GDrive>().desc.drive_output, 0.01f);

        // Given no speed, placeAt keeps the velocity as it was; a pitch of -10° reads back as
        // 350°.
        plane.placeAt(new Vector3(0, 50, 0), new Vector3(-10, 0, 0));
        Assert.Equal(new Vector3(0, 50, 0), plane.transform.position);
        Assert.Equal(350, plane.transform.eulerAngles.x, 0.01f);
        Near(new Vector3(40, 0, 0), plane.rigidbody.velocity, 1e-3f);
        // Speed 30 with no rotation gives velocity along +z; the fourth argument, 2, leaves the
        // throttle at 0.6.
        plane.placeAt(new Vector3(0, 50, 0), Vector3.zero, 30, 2);
        Near(new Vector3(0, 0, 30), plane.rigidbody.velocity, 1e-3f);
        Assert.Equal(0.6f, plane.inputThrottle_output);
    }

    [Fact]
    public void Vibration_ShakesTheAirflowForItsDuration()
    {
        Fly(50);
        GSurface wing = Part("WingL").GetComponent<GSurface>();
        // For the duration of the vibration the wing's vertical drag must swing over more than
        // 1000 across 25 frames, and after 30 more frames it must be gone.
        plane.vibrationSet(Vector3.up, 10, 1, 20);
        float min = 1e9f, max = -1e9f;
        for (int i = 0; i < 25; i++) {
            Engine.RunFrame();
            min = Mathf.Min(min, wing.drag.y);
            max = Mathf.Max(max, wing.drag.y);
        }
        Assert.True(max - min > 1000, min + " .. " + max);
        Engine.RunFrames(30);
        Assert.Equal(Vector3.zero, plane.vibrationGet());
    }

    [Fact]
    public void Touches_AndTheNguiActions_AndAddTrails()
    {
        Scene();
        plane.rigidbody.isKinematic = true;
        Engine.RunFrame();
        GameObject gear = GameObject.Find("Gear");
        // A touch over the gear makes the false form of touchButton true on its first frame only,
        // and the true form true on the frames after that.
        Input.SetTouch(0, new Vector2(10, 10));
        Engine.RunFrame();
        Assert.True(plane.touchButton(gear, false));
        Assert.False(plane.touchButton(gear, true));
        Engine.RunFrame();
        Assert.False(plane.touchButton(gear, false));
        Assert.True(plane.touchButton(gear, true));
        Assert.False(plane.touchab(gear));
        // Moving the same touch to (100, 10) makes touchab true for the gear and ends the
        // touchButton(gear, true) result.
        Input.SetTouch(0, new Vector2(100, 10));
        Engine.RunFrames(2);
        Assert.True(plane.touchab(gear));
        Assert.False(plane.touchButton(gear, true));
        Input.EndTouch(0);

        // The NGUI actions toggle gear, air brake and flaps as the keys do, with the same sounds
        // and sprites; a second air brake action turns it off.
        string log = Output(() => {
            plane.NGUIGearAction();
            plane.NGUIAirBreakAction();
            plane.NGUIFlapsAction();
            Engine.RunFrames(60);
        });
        Assert.Contains("Sound: geardown", log);
        Assert.Contains("Sound: flaps", log);
        Assert.Equal(("gear_on", "flaps_on", "airbrake_on"), (Sprite("Gear"), Sprite("Flaps"), Sprite("airBrake")));
        plane.NGUIAirBreakAction();
        Engine.RunFrame();
        Assert.Equal("airbrake_off", Sprite("airBrake"));

        Hold("t", 1);
        Engine.RunFrames(30);
        GTrail trail = Part("Smoke").GetComponent<GTrail>();
        // The trail keeps 300 slots; adding 297 rather than subtracting 3 keeps the index
        // non-negative, so linePoint 1 gives slot 298, three slots behind the write position.
        int old = (trail.linePoint + 297) % 300;
        Vector3 point = trail.linePoints[old];
        Assert.True(trail.linePointsEnabled[old]);
        // addTrails moves the stored point by the offset on the next frame and only once: a second
        // frame leaves it where it is.
        plane.addTrails(new Vector3(0, 5, 0));
        Engine.RunFrame();
        Assert.Equal(point + new Vector3(0, 5, 0), trail.linePoints[old]);
        Engine.RunFrame();
        Assert.Equal(point + new Vector3(0, 5, 0), trail.linePoints[old]);
    }

    [Fact]
    public void Stall_SteepFlowLosesTheLift()
    {
        Fly(50);
        GSurface wing = Part("WingL").GetComponent<GSurface>();
        Assert.Equal(0, plane.stall);
        Assert.True(wing.lift.magnitude > 1000);
        // The nose is pitched 45° up while the body still moves along +z, and the spin is cleared
        // so the pitch holds; the steep flow stalls the wing, zeroing lift and turning the airflow
        // into upward drag.
        plane.transform.rotation = Quaternion.Euler(-45, 0, 0);
        plane.rigidbody.angularVelocity = Vector3.zero;
        Engine.RunFrame();
        Assert.Equal(1, plane.stall);
        Assert.Equal(Vector3.zero, wing.lift);
        Assert.True(wing.drag.y > 1000);
    }

    [Fact]
    public void Pivots_SumTheirChannels_WithinTheirLimits()
    {
        Scene();
        plane.rigidbody.isKinematic = true;
        GAircraft.LabeledSurfacePivotDesc pivot = plane.labeled_surfacepivots[0];
        pivot.ch2Source = GPivot.TAxisSource.flaps;
        pivot.ch2PivotAngleWhenMax = 30;
        pivot.limitMin = -10;
        pivot.limitMax = 25;
        pivot.rotationAroundRightOffset = 5;
        plane.inputElevatorSource = plane.inputFlapsSource = GAircraft.TAxisSource.user;
        // Each row is elevator, flaps, expected angle. The elevator gives -20 + 40e and the flaps
        // add 30f. The sum is clamped to [-10, 25] and then offset by 5. 0.75 and 0 give 10 + 5 =
        // 15; 1 and 1 give 50, clamped to 25, then 30; 0 and 0 give -20, clamped to -10, then -5.
        float[,] cases = { { 0.75f, 0, 10 + 5 }, { 1, 1, 25 + 5 }, { 0, 0, -10 + 5 } };
        for (int i = 0; i < cases.GetLength(0); i++) {
            plane.inputElevator_output = cases[i, 0];
            plane.inputFlaps_output = cases[i, 1];
            Engine.RunFrame();
            Assert.Equal(cases[i, 2], Signed(Part("Elevator").localEulerAngles.x), 0.01f);
        }
    }
}
