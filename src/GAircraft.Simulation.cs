/*
 * Holds GAircraft's part descriptors and its per-step simulation. Start collects the parts under
 * the aircraft with FindNodes, derives the body's extent and radius, and caches the surfaces'
 * areas and the pivots' rest rotations with FindNodes2ndPass, then seeds the kinetics. Each
 * FixedUpdate, unless paused, runs kinetics, input, drives, lift and drag, pivots and trails in
 * that order, then checks for a crash. GAircraftDropPointVelocity is raised by warm-up frames,
 * placeAt and missed steps; while it is set, a step takes no velocity from positions, and it is
 * cleared at the end of the step. Pausing makes the rigidbody kinematic.
 */
using System;
using UnityEngine;
using com.cytanor.InputManager;

public partial class GAircraft : MonoBehaviour {

	/// <summary>
	/// One surface described by data: FindNodes sets gameObject from a child whose name equals id,
	/// FindNodesCache fills the cached scales and areas, and ProcessLiftnDragOfElement reads the
	/// coefficients and writes drag and lift each step. A GSurface carries one of these as desc.
	/// </summary>
	[Serializable]
	public class LabeledSurfaceDesc {
		[HideInInspector]
		public GameObject gameObject;
		public bool surfaceEnableXPositive;
		public bool surfaceEnableYPositive;
		public bool surfaceEnableZPositive;
		public bool surfaceEnableXNegative;
		public bool surfaceEnableYNegative;
		public bool surfaceEnableZNegative;
		public GSurface.TSurfaceShapeType shapeXPositive;
		public GSurface.TSurfaceShapeType shapeYPositive;
		public GSurface.TSurfaceShapeType shapeZPositive;
		public GSurface.TSurfaceShapeType shapeXNegative;
		public GSurface.TSurfaceShapeType shapeYNegative;
		public GSurface.TSurfaceShapeType shapeZNegative;
		public float coefficientXLiftWhenYPositiveFlow;
		public float coefficientXLiftWhenYNegativeFlow;
		public float coefficientXLiftWhenZPositiveFlow;
		public float coefficientXLiftWhenZNegativeFlow;
		public float coefficientYLiftWhenXPositiveFlow;
		public float coefficientYLiftWhenXNegativeFlow;
		public float coefficientYLiftWhenZPositiveFlow;
		public float coefficientZLiftWhenXPositiveFlow;
		public float coefficientZLiftWhenXNegativeFlow;
		public float coefficientZLiftWhenYPositiveFlow;
		public float coefficientZLiftWhenYNegativeFlow;
		[HideInInspector]
		public LineRenderer lineRenderer;
		public bool surfaceDebug;
		/// <summary>
		/// Matched against child object names, and only below the aircraft's root; an entry whose
		/// id matches no child is removed by FindNodes.
		/// </summary>
		public string id = string.Empty;

		// cached stuff
		[HideInInspector]
		public Vector3 lastPosition = Vector3.zero;

		// manual drag
		[HideInInspector]
		public Vector3 drag = Vector3.zero;

		// manual lift
		[HideInInspector]
		public Vector3 lift = Vector3.zero;

		public bool surfaceEnable = true;
		public bool surfaceEnableThin = true;
		public bool surfaceEnablePositive = true;
		public bool surfaceEnableNegative = true;

		// standard shape for the surface part
		public string shapeXPositiveParameter = string.Empty;
		public string shapeYPositiveParameter = string.Empty;
		public string shapeZPositiveParameter = string.Empty;
		public string shapeXNegativeParameter = string.Empty;
		public string shapeYNegativeParameter = string.Empty;
		public string shapeZNegativeParameter = string.Empty;
		public GSurface.TSurfaceBehaviourType behaviourXPositive = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourYPositive = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourZPositive = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourXNegative = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourYNegative = GSurface.TSurfaceBehaviourType.parent_behaviour;
		public GSurface.TSurfaceBehaviourType behaviourZNegative = GSurface.TSurfaceBehaviourType.parent_behaviour;
		[HideInInspector]
		public float cachedXScale = 1F;
		[HideInInspector]
		public float cachedYScale = 1F;
		[HideInInspector]
		public float cachedZScale = 1F;
		/// <summary>
		/// The area facing each axis is the product of the other two scales; it stays 1 until
		/// FindNodesCache runs.
		/// </summary>
		[HideInInspector]
		public float cachedXSurface = 1F;
		[HideInInspector]
		public float cachedYSurface = 1F;
		[HideInInspector]
		public float cachedZSurface = 1F;

		/// <summary>
		/// Drag coefficients per axis and per flow direction, all 1 by default, so drag is the same
		/// in both directions.
		/// </summary>
		public float coefficientXDragWhenXPositiveFlow = 1F;
		public float coefficientYDragWhenYPositiveFlow = 1F;
		public float coefficientZDragWhenZPositiveFlow = 1F;
		public float coefficientXDragWhenXNegativeFlow = 1F;
		public float coefficientYDragWhenYNegativeFlow = 1F;
		public float coefficientZDragWhenZNegativeFlow = 1F;

		/// <summary>
		/// The only lift coefficient with a default above zero: forward motion gives flow along -Z,
		/// which then makes lift along Y.
		/// </summary>
		public float coefficientYLiftWhenZNegativeFlow = 0.1F;

		public float propWashFactor = 1F;

		/// <summary>
		/// Force grows with |flow| raised to this power; at 10 m/s the default 2 gives a factor of
		/// 100.
		/// </summary>
		public float coefficientExponent = 2F;
	}

	/// <summary>
	/// A pivot's rotation is the sum of three channels, clamped to limitMin..limitMax and added to
	/// the rest rotation cached in localEulerAngles.
	/// </summary>
	[Serializable]
	public class LabeledSurfacePivotDesc {

		public GameObject gameObject;
		public string id = string.Empty;
		public float rotationAroundForwardOffset;
		public float rotationAroundRightOffset;
		public float rotationAroundUpOffset;
		/// <summary>
		/// The pivot turns about local right unless set to up; any other value turns it about
		/// forward.
		/// </summary>
		public GPivot.TAxisOrientation rotationPivotAxis = GPivot.TAxisOrientation.right;

		// standard source for ch1,2,3
		public GPivot.TAxisSource ch1Source;
		public string ch1SourceName = "none";
		/// <summary>
		/// Read only when the channel's source is a drive; ProcessPivot then turns turnsPerUnit x
		/// 360 degrees per shaft turn.
		/// </summary>
		public float ch1PivotTurnsPerUnit = 1F;
		public float ch1PivotAngleWhenMin;
		public float ch1PivotAngleWhenMax;
		public GPivot.TAxisSource ch2Source;
		public string ch2SourceName = "none";
		public float ch2PivotTurnsPerUnit = 1F;
		public float ch2PivotAngleWhenMin;
		public float ch2PivotAngleWhenMax;
		public GPivot.TAxisSource ch3Source;
		public string ch3SourceName = "none";
		public float ch3PivotTurnsPerUnit = 1F;
		public float ch3PivotAngleWhenMin;
		public float ch3PivotAngleWhenMax;

		// cached stuff
		public Vector3 localEulerAngles = Vector3.zero;
		/// <summary>
		/// Wide enough that the clamp in ProcessPivot has no effect unless narrowed.
		/// </summary>
		public float limitMin = -1000000000F;
		public float limitMax = 1000000000F;
	}

	/// <summary>
	/// Extra labeled parts; SortCameras puts those marked cameraPosition first.
	/// </summary>
	[Serializable]
	public class LabeledSurfaceMiscDesc {
		public GameObject gameObject;
		public bool lospeed;
		public bool hispeed;
		public bool cameraPosition;
		public bool cameraCanRotate = true;
		public string pivotId = string.Empty;
		public float rpmThreshold = 360F; // rpm of this.pivotId to set lospeed and hispeed
	}

	[Serializable]
	public partial class LabeledSurfaceDriveDesc {
		/// <summary>
		/// FindNodes sets this only for GDrive components; labeled drive entries must already hold
		/// an object, or they are dropped.
		/// </summary>
		public GameObject gameObject;
		public GDrive.TDriveType type;
		[HideInInspector]
		public float drive_rpm;
		/// <summary>
		/// Shaft turns accumulated by ProcessDrive (rpm / 60 x step); a drive-sourced pivot reads
		/// it.
		/// </summary>
		[HideInInspector]
		public float drive_shaft;
		[HideInInspector]
		public float drive_output;
		public float poweredFactor;
		public GDrive.TDrivePowerControlBy powerControlBy;
		public GDrive.TDrivePowerControlBy powerCollectiveControlBy;
		public GDrive.TDrivePowerControlBy powerCyclicForwardControlBy;
		public GDrive.TDrivePowerControlBy powerCyclicSideControlBy;
		/// <summary>
		/// The power fraction at zero control: power runs from throttleIdle at control 0 up to 1 at
		/// control 1.
		/// </summary>
		public float throttleIdle;
		public float throttleLeftRightOffset;
		[HideInInspector]
		public float bladeWashSpeed;
		public float overspeedYawFactorOffsetSpeed;
		[HideInInspector]
		public LineRenderer lineRenderer;
	}

	public partial class LabeledSurfaceDriveDesc {
		public bool bladeWashEnabled;
		public float bladeWashRadiusTangent = 1F;
	}

	/// <summary>
	/// A trail keeps a ring of positions; linePoint is the newest slot, and the flags mark which
	/// slots hold a point.
	/// </summary>
	[Serializable]
	public class LabeledSurfaceTrailDesc {
		[HideInInspector]
		public GameObject gameObject;
		public string id = string.Empty;
		public GTrail.TTrailMode mode = GTrail.TTrailMode.standard;
		public float heightThreshold = 1000F;
		[HideInInspector]
		public int linePoint;
		[HideInInspector]
		public Vector3[] linePoints;
		[HideInInspector]
		public bool[] linePointsEnabled;
		[HideInInspector]
		public LineRenderer lineRenderer;
	}

	// add more trails
	public bool addTrails(Vector3 delta){
		// The offset builds up until the next ProcessTrails moves every trail point but the newest
		// by it, then resets to zero; the call always returns true.
		addTrails_value += delta;
		return true;
	}

	// trails
	void ProcessTrails () {
		bool trailEnabled = false;
		bool timetomove = false;

		// timetomove time!
		if (--this.surfacetrails_interval_count <= 0) {
			this.surfacetrails_interval_count = 3;
			timetomove = true;
		}

		// my wind
		this.neg_windspeed = GWindBasic.windAt (this.gameObject.transform.position) * Time.fixedDeltaTime;

		int pointCount, point, firstPoint, vertexCount;

		// for each surface trail
		for (int i = 0; i < this.surfacetrails_count; i++) {
			// add the current position to the array
			this.tmp_transform = this.surfacetrails[i].gameObject.transform;

			// timetomove!
			if (timetomove) {
				// The head wraps to slot 0 after surfacetrails_points - 1.
				this.surfacetrails[i].linePoint++;
				if (surfacetrails[i].linePoint >= surfacetrails_points) {
					this.surfacetrails[i].linePoint = 0;
				}
			}

			// check if the trails are enabled to this surfacetrail
			switch (this.surfacetrails[i].mode) {
				case GTrail.TTrailMode.standard:
					// Standard trails follow the trails input, throttle trails the throttle; both
					// need output above 0.1 and an altitude (y + height) under the threshold, 1000
					// by default.
					trailEnabled = this.inputTrails_output > 0.1F && (this.gameObject.transform.position.y + this.height) < this.surfacetrails[i].heightThreshold;
					break;

				case GTrail.TTrailMode.throttle:
					trailEnabled = this.inputThrottle_output > 0.1F && (this.gameObject.transform.position.y + this.height) < this.surfacetrails[i].heightThreshold;
					break;
			}

			// check if the surface trail is disabled
			if (!this.surfacetrails[i].trailEnabled) {
				trailEnabled = false;
			}

			// enable/disable		
			if (trailEnabled) {
				// The head slot takes the part's position, or it becomes a gap that ends the drawn
				// line.
				this.surfacetrails[i].linePoints[this.surfacetrails[i].linePoint] = this.tmp_transform.position;
				this.surfacetrails[i].linePointsEnabled[this.surfacetrails[i].linePoint] = true;
			}
			else {
				this.surfacetrails[i].linePoints[this.surfacetrails[i].linePoint] = Vector3.zero;
				this.surfacetrails[i].linePointsEnabled[this.surfacetrails[i].linePoint] = false;
			}

			// the line renderer
			this.tmp_lineRenderer = this.surfacetrails[i].lineRenderer;

			// grab all the points and update the line renderer
			pointCount = 0;
			// The walk goes from the head towards older slots, skipping gaps until the first
			// point, then stopping at the next gap. If the head and four older slots hold points
			// and the fifth is a gap, pointCount is 5, firstPoint is the slot just older than the
			// head, and four vertices are drawn from there.
			point = this.surfacetrails[i].linePoint;
			firstPoint = point - 1;
			for (int j = 0; j < this.surfacetrails_points; j++) {
				if (!this.surfacetrails[i].linePointsEnabled[point]) {
					if (pointCount > 0) {
						break;
					}
					else {
						firstPoint = point - 1;
					}
				}
				else {
					pointCount++;
					// Each stored point drifts with this step's wind, and all but the head also
					// move by the addTrails offset.
					this.surfacetrails[i].linePoints[point] += this.neg_windspeed + (point != this.surfacetrails[i].linePoint ? this.addTrails_value : Vector3.zero);
					if (j > 0) {
						this.tmp_v1 = Vector3.zero;
						for (int d = 0; d < this.labeled_surfacedrives_count; d++) {
							// A point within the drive's radius (times the simulation scale) moves
							// back along the aircraft's forward axis by speed x step x (1 -
							// d/r)^2. With a scale of 1, r 1, d 0.5, a wash of 30 and a 0.02 s
							// step, that is 0.15 m.
							if (this.labeled_surfacedrives[d].bladeWashEnabled) {
								this.tmp_v = this.surfacetrails[i].linePoints[point] - this.labeled_surfacedrives[d].gameObject.transform.position;
								if (this.tmp_v.magnitude < (this.labeled_surfacedrives[d].bladeWashRadiusTangent * this.globalSimulationScale)) {
									this.kineticsPropwash_internal = this.labeled_surfacedrives[d].bladeWashSpeed * this.globalSimulationScale;
									this.surfacetrails[i].linePoints[point] -= this.kineticsPropwash_internal * Time.fixedDeltaTime * (this.labeled_surfacedrives[d].bladeWashRadiusTangent - this.tmp_v.magnitude) * (this.labeled_surfacedrives[d].bladeWashRadiusTangent -this.tmp_v.magnitude) / this.labeled_surfacedrives[d].bladeWashRadiusTangent / this.labeled_surfacedrives[d].bladeWashRadiusTangent * this.gameObject.transform.forward;
								}
							}
						}
						this.surfacetrails[i].linePoints[point] -= this.tmp_v1 * Time.fixedDeltaTime;
					}
				}
				point--;
				if (point < 0) {
					point = 299;
				}
			}				
			// Fewer than two points clears the line, since it draws pointCount - 1 vertices.
			if (pointCount >= 2) {
				vertexCount = pointCount - 1;
				if (this.tmp_lineRenderer != null) {
					this.tmp_lineRenderer.SetVertexCount(vertexCount);
				}

				point = firstPoint;
				if (point < 0) {
					point = 299;
				}
				for (int j = 0; j < vertexCount; j++) {
					if (this.tmp_lineRenderer != null) {
						this.tmp_lineRenderer.SetPosition(j, this.surfacetrails[i].linePoints[point]);
					}
					point--;
					if (point < 0) {
						point = 299;
					}
				}
			}
			else {															
				if (this.tmp_lineRenderer != null) {
					this.tmp_lineRenderer.SetVertexCount(0);
				}
			}

		}
		// The labeled trails go through the same steps, without the per-trail enable check.
		for (int i = 0; i < this.labeled_surfacetrails_count; i++) {
			// add the current position to the array
			this.tmp_transform = this.labeled_surfacetrails[i].gameObject.transform;

			// timetomove!
			if (timetomove) {
				this.labeled_surfacetrails[i].linePoint++;
				if (labeled_surfacetrails[i].linePoint >= surfacetrails_points) {
					this.labeled_surfacetrails[i].linePoint = 0;
				}
			}

			// check if the trails are enabled to this surfacetrail
			switch (this.labeled_surfacetrails[i].mode) {
				case GTrail.TTrailMode.standard:
					trailEnabled = this.inputTrails_output > 0.1F && (this.gameObject.transform.position.y + this.height) < this.labeled_surfacetrails[i].heightThreshold;
					break;

				case GTrail.TTrailMode.throttle:
					trailEnabled = this.inputThrottle_output > 0.1F && (this.gameObject.transform.position.y + this.height) < this.labeled_surfacetrails[i].heightThreshold;
					break;
			}

			// enable/disable		
			if (trailEnabled) {
				this.labeled_surfacetrails[i].linePoints[this.labeled_surfacetrails[i].linePoint] = this.tmp_transform.position;
				this.labeled_surfacetrails[i].linePointsEnabled[this.labeled_surfacetrails[i].linePoint] = true;
			}
			else {
				this.labeled_surfacetrails[i].linePoints[this.labeled_surfacetrails[i].linePoint] = Vector3.zero;
				this.labeled_surfacetrails[i].linePointsEnabled[this.labeled_surfacetrails[i].linePoint] = false;
			}

			// the line renderer
			this.tmp_lineRenderer = this.labeled_surfacetrails[i].lineRenderer;

			// grab all the points and update the line renderer
			pointCount = 0;
			point = this.labeled_surfacetrails[i].linePoint;
			firstPoint = point - 1;
			for (int j = 0; j < this.surfacetrails_points; j++) {
				if (!this.labeled_surfacetrails[i].linePointsEnabled[point]) {
					if (pointCount > 0) {
						break;
					}
					else {
						firstPoint = point - 1;
					}
				}
				else {
					pointCount++;
					this.labeled_surfacetrails[i].linePoints[point] += this.neg_windspeed + (point != this.labeled_surfacetrails[i].linePoint ? this.addTrails_value : Vector3.zero);
					if (j > 0) {
						this.tmp_v1 = Vector3.zero;
						for (int d = 0; d < this.labeled_surfacedrives_count; d++) {
							if (this.labeled_surfacedrives[d].bladeWashEnabled) {
								this.tmp_v = this.labeled_surfacetrails[i].linePoints[point] - this.labeled_surfacedrives[d].gameObject.transform.position;
								if (this.tmp_v.magnitude < (this.labeled_surfacedrives[d].bladeWashRadiusTangent * this.globalSimulationScale)) {
									this.kineticsPropwash_internal = this.labeled_surfacedrives[d].bladeWashSpeed * this.globalSimulationScale;
									this.labeled_surfacetrails[i].linePoints[point] -= this.kineticsPropwash_internal * Time.fixedDeltaTime * (this.labeled_surfacedrives[d].bladeWashRadiusTangent - this.tmp_v.magnitude) * (this.labeled_surfacedrives[d].bladeWashRadiusTangent - this.tmp_v.magnitude) / this.labeled_surfacedrives[d].bladeWashRadiusTangent / this.labeled_surfacedrives[d].bladeWashRadiusTangent * this.gameObject.transform.forward;
								}
							}
						}
						this.labeled_surfacetrails[i].linePoints[point] -= this.tmp_v1 * Time.fixedDeltaTime;
					}
				}
				point--;
				if (point < 0) {
					point = 299;
				}
			}				
			if (pointCount >= 2) {
				vertexCount = pointCount - 1;
				if (this.tmp_lineRenderer != null) {
					this.tmp_lineRenderer.SetVertexCount(vertexCount);
				}

				point = firstPoint;
				if (point < 0) {
					point = 299;
				}
				for (int j = 0; j < vertexCount; j++) {
					if (this.tmp_lineRenderer != null) {
						this.tmp_lineRenderer.SetPosition(j, this.labeled_surfacetrails[i].linePoints[point]);
					}
					point--;
					if (point < 0) {
						point = 299;
					}
				}
			}
			else {															
				if (this.tmp_lineRenderer != null) {
					this.tmp_lineRenderer.SetVertexCount(0);
				}
			}

		}
		// reset the added trail offset
		addTrails_value = Vector3.zero;
	}

	// load all nodes for this aircraft and wing prefabs
	void Start() {
		// Without a rigidbody Start stops here, so nothing is collected and all counts stay at
		// their defaults.
		if (this.gameObject.rigidbody == null) {
			UnityEngine.Debug.LogError ("GAircraft needs to be attached to a RigidBody!");
			return;
		}

		// The first GAircraft to start becomes the singleton; later ones leave it as it is.
		if (GAircraft.singleton == null) {
			GAircraft.singleton = this;
		}

		if (GameObject.Find (this.inputThrottleNitroSoundGameObjectName) && GameObject.Find (this.inputThrottleNitroSoundGameObjectName).GetComponent("AudioSource")) {
			this.inputThrottleNitroSoundAudioSource = (AudioSource)GameObject.Find (this.inputThrottleNitroSoundGameObjectName).GetComponent("AudioSource");
		}

		// trail line material
		this.tmp_lineRenderer_material = new Material(Shader.Find("Particles/Additive")); 
		
		// The centre of mass is the point from which ProcessLiftnDrag probes down for the ground.
		this.center = base.gameObject.rigidbody.centerOfMass;

		this.speed_lastPosition = this.gameObject.transform.position;
		// The extents start inverted, so the first FindNodesWiden call sets both the min and the
		// max on each axis.
		this.body_min_x  = 1E9F;
		this.body_max_x = -1E9F;
		this.body_min_y  = 1E9F;
		this.body_max_y = -1E9F;
		this.body_min_z  = 1E9F;
		this.body_max_z = -1E9F;

		this.log ("GAircraft: looking for the airplane parts...");
		this.FindNodes (this.gameObject, 0);
		this.SortCameras ();

		if (this.surfaces_count + this.labeled_surfaces_count < 1) {
			this.body_min_x = 0F;
			this.body_max_x = 0F;
			this.body_min_y = 0F;
			this.body_max_y = 0F;
			this.body_min_z = 0F;
			this.body_max_z = 0F;
		}

		// A span below 0.0001 is widened to 0.0001, so a flat or single surface still gives a
		// nonzero radius.
		if (Mathf.Abs(body_max_x - body_min_x) < 0.0001F) {
			body_max_x = body_min_x + 0.0001F;
		}

		if (Mathf.Abs(body_max_y - body_min_y) < 0.0001F) {
			body_max_y = body_min_y + 0.0001F;
		}
		
		if (Mathf.Abs(body_max_z - body_min_z) < 0.0001F) {
			body_max_z = body_min_z + 0.0001F;
		}

		// The radius is half the largest span. In the aircraft scene the wings at x ±3, Fin at (0,
		// 1, -5) and Elevator at (0, 0, -6) give spans 6, 1 and 6, so the radius is 3 and ground
		// effect starts 6 m from the ground.
		this.body_center.Set ( (this.body_min_x + this.body_max_x) / 2F, (this.body_min_y + this.body_max_y) / 2F, (this.body_min_z + this.body_max_z) / 2F);
		this.body_radius = 0F;
		if (((this.body_max_x - this.body_min_x) / 2F) > this.body_radius) {
			this.body_radius = (this.body_max_x - this.body_min_x) / 2F;
		}
		if (((this.body_max_y - this.body_min_y) / 2F) > this.body_radius) {
			this.body_radius = (this.body_max_y - this.body_min_y) / 2F;
		}
		if (((this.body_max_z - this.body_min_z) / 2F) > this.body_radius) {
			this.body_radius = (this.body_max_z - this.body_min_z) / 2F;
		}
		
		// Run after FindNodes, which has linked every labeled entry to its object and dropped the
		// entries without one.
		this.FindNodes2ndPass (this.gameObject, 0);

		this.log ("GAircraft: found " + (this.surfaces_count + this.labeled_surfaces_count).ToString () + " surfaces, " + (this.surfacepivots_count + this.labeled_surfacepivots_count).ToString () + " pivots and " + (this.surfacedrives_count + this.labeled_surfacedrives_count).ToString () + " drives.");

		// Seeds the filters and the last position from the rigidbody, so the first measured speed
		// does not start from zero.
		this.StartKinetics ();
	}

	// executed every update
	private bool checkPausedStatus(){
		// wasPaused records that this code made the body kinematic; the body goes back to dynamic
		// only once isPhysicsPaused clears.
		if (this.wasPaused) {
			// was paused?
			if (!this.isPhysicsPaused && this.rigidbody != null) {
				this.rigidbody.isKinematic = false;
				this.wasPaused = false;
			}
		} 
		else {
			// physics just paused
			if (this.isPhysicsPaused && this.rigidbody != null) {
				this.rigidbody.isKinematic = true;
				this.wasPaused = true;
				this.ignoreCrashUntil = Time.realtimeSinceStartup;
			}

			// pause physics
			if (this.isPhysicsPaused && this.rigidbody != null) {
				this.rigidbody.isKinematic = true;
			}
		}

		// True for the whole physics pause, otherwise true only while isSimulationPaused; Update
		// and FixedUpdate both skip their work then.
		if (wasPaused) {
			return true;
		} 
		else {
			// ignore crashing until next
			if (this.isSimulationPaused) {
				this.ignoreCrashUntil = Time.realtimeSinceStartup;
			}

			// ignore crashing until next
			if (this.isPhysicsPaused) {
				this.ignoreCrashUntil = Time.realtimeSinceStartup;
			}
			
			// simulation is paused
			return this.isSimulationPaused;
		}
	}

	// game's update
	void Update() {
		// supress execution if paused
		if (checkPausedStatus()) {
			// The angular-velocity filter only runs when not paused.
			return;
		}

		// forces
        ProcessLiftnDrag_in_update();
    }

	// game's fixed update
	void FixedUpdate() {
		// supress execution if paused
		if (checkPausedStatus()) {
			// supress nitro sound
			if (this.inputThrottleNitroSoundAudioSource != null){
				this.inputThrottleNitroSoundAudioSource.volume = 0F;
			}

			return;
		}

		// nitro sound volume
		if (this.inputThrottleNitroSoundAudioSource != null){
			// The nitro volume is the multiplier above 1: at 1 it is silent, at 1.5 it is 0.5.
			this.inputThrottleNitroSoundAudioSource.volume = this.kThrottle_ntr_multiplier - 1F;
		}

		// refresh it warmup now!
		if (this.simulationFirstFrames > 0) {
			// Each warm-up step drops point velocity; forces become active only once the count
			// reaches zero.
			this.simulationFirstFrames--;
			this.GAircraftDropPointVelocity = true;
		} 
		else {
			this.simulationFirstFrames_complete = true;
		}

		// check if it's a proper airplane (has rigidbody)
		if (this.gameObject.rigidbody != null) {
			// save the rigidbody velocity
			if (this.GAircraftDropPointVelocity) {
				// Zeroing both velocities on a dropped step makes the crash check see zero
				// acceleration instead of the jump.
				this.rigidbodyVelocity = Vector3.zero;
			} 
			else {
				this.rigidbodyVelocity = this.gameObject.rigidbody.velocity;
			}

			// reset the value
			if (this.GAircraftDropPointVelocity) {
				this.rigidbodyVelocity_lastValue = Vector3.zero;
			}
			
			// the simulation forces
			this.simulationForcesActive = this.simulationFirstFrames_complete && !(this.isCrashed && this.crashType == TCrashType.helicopter);

            // ProcessKinetics comes first, as it may raise the drop flag that later steps read.
            ProcessKinetics();

            ProcessInput();

            // Drives run before pivots, because a drive-sourced pivot reads the shaft turns that
            // ProcessDrive adds this step.
            ProcessDrives();

            ProcessLiftnDrag();

            ProcessPivots();

            ProcessTrails();
			
			// check broken
			this.checkBreakOnFixedUpdate();

			// reset the flag
			this.GAircraftDropPointVelocity = false;

			// save it
			this.rigidbodyVelocity_lastValue = this.rigidbodyVelocity;
		}
	}

	// in order to call values from outside and return the motor's vibration value
	public Vector3 vibrationGet() {

		// get the world time
		float time = Time.realtimeSinceStartup;

		// The vibration is updated at most once per fixed step: amplitude = peak x (time left /
		// duration) x cos(time left / duration x frequency). With peak 2, duration 1, 0.5 s left
		// and frequency 0, it gives 1.
		if (time > this.vibrationLastTime + Time.fixedDeltaTime) {
			if (this.vibrationTime > 0F) {
				// subtract the time
				this.vibrationTime -= (time - this.vibrationLastTime); 
				
				// calculate cos
				this.vibrationAmplitude = this.vibrationAmplitudePeak * (this.vibrationTime / this.vibrationDuration) * (Mathf.Cos (this.vibrationTime/this.vibrationDuration * this.vibrationFrequency));
			} 
			else {
				// zero it
				this.vibrationAmplitude = 0F;
			}
			
			// save the time
			this.vibrationLastTime = time;
		}
		
		// calculate vibration
		return vibrationAmplitude * vibrationDirection;
	}

	// call this to set up the vibration
	public bool vibrationSet(Vector3 vibrationDirection, float vibrationAmplitude, float vibrationDuration, float vibrationFrequency ) {

		this.vibrationDirection = vibrationDirection;
		// The countdown starts at the full duration and the full amplitude.
		this.vibrationAmplitudePeak = this.vibrationAmplitude = vibrationAmplitude;
		this.vibrationDuration = this.vibrationTime = vibrationDuration;
		this.vibrationFrequency = vibrationFrequency;
		this.vibrationLastTime = Time.realtimeSinceStartup;

		return true;
	}

	/// <summary>
	/// A teleport: the drop flag keeps the next step from reading the jump as speed or as crash
	/// acceleration.
	/// </summary>
	public bool placeAt(Vector3 position, Vector3 eulerAngles, bool applySpeed, float newSpeed, bool applyThrottle, float startThrottle) {

		this.gameObject.transform.position = position;
		this.GAircraftDropPointVelocity = true;
		this.gameObject.transform.rotation = Quaternion.Euler(eulerAngles);
		if (applySpeed) {
			// The body is made dynamic before its velocity is set, so the new speed along forward
			// takes effect.
			if (this.gameObject.rigidbody.isKinematic) {
				this.gameObject.rigidbody.isKinematic = false;
			}
			this.gameObject.rigidbody.velocity = this.gameObject.transform.forward * newSpeed;
			this.gameObject.rigidbody.angularVelocity = Vector3.zero;
		}

		if (applyThrottle) {
			// Both stored throttle values and every drive are set at once through SetDrives.
			this.SetDrives(this.inputThrottle_internal = this.inputThrottle_internal2 = startThrottle);
		}

		return true;
	}

	public bool placeAt(GameObject reference, bool applySpeed, float newSpeed, bool applyThrottle, float startThrottle) {
		// The GameObject overloads take the reference's position and Euler angles and otherwise
		// match their Vector3 forms.
		return this.placeAt(reference.transform.position, reference.transform.eulerAngles, applySpeed, newSpeed, applyThrottle, startThrottle);
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles, bool applySpeed, float newSpeed) {
		return this.placeAt (position, eulerAngles, applySpeed, newSpeed, false, 0F);
	}

	public bool placeAt(GameObject reference, bool applySpeed, float newSpeed) {
		return this.placeAt (reference.transform.position, reference.transform.eulerAngles, applySpeed, newSpeed, false, 0F);
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles, bool applySpeed, float newSpeed, bool applyThrottle) {
		return this.placeAt (position, eulerAngles, applySpeed, newSpeed, applyThrottle, 0F);
	}

	public bool placeAt(GameObject reference, bool applySpeed, float newSpeed, bool applyThrottle) {
		return this.placeAt (reference.transform.position, reference.transform.eulerAngles, applySpeed, newSpeed, applyThrottle, 0F);
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles, bool applySpeed, bool applyThrottle, float startThrottle) {
		return this.placeAt(position, eulerAngles, applySpeed, 0F, applyThrottle, startThrottle);
	}

	public bool placeAt(GameObject reference, bool applySpeed, bool applyThrottle, float startThrottle) {
		return this.placeAt(reference.transform.position, reference.transform.eulerAngles, applySpeed, 0F, applyThrottle, startThrottle);
	}


	/// <summary>
	/// A startThrottle in 0..1 applies the throttle, and a speed above 0.01 in magnitude applies
	/// the speed; (pos, angles, 0, 2) applies neither.
	/// </summary>
	public bool placeAt(Vector3 position, Vector3 eulerAngles, float newSpeed, float startThrottle) {
		if (startThrottle >= 0F && startThrottle <= 1F) {
			if (Mathf.Abs(newSpeed) > 0.01F) {
				return this.placeAt(position, eulerAngles, true, newSpeed, true, startThrottle);
			} 
			else {
				return this.placeAt(position, eulerAngles, false, newSpeed, true, startThrottle);
			}
		}
		else {
			if (Mathf.Abs(newSpeed) > 0.01F) {
				return this.placeAt(position, eulerAngles, true, newSpeed, false, 0F);
			} 
			else {
				return this.placeAt(position, eulerAngles, false, newSpeed, false, 0F);
			}
		}
	}

	public bool placeAt(GameObject reference, float newSpeed, float startThrottle) {
		if (startThrottle >= 0F && startThrottle <= 1F) {
			if (Mathf.Abs(newSpeed) > 0.01F) {
				return this.placeAt(reference.transform.position, reference.transform.eulerAngles, true, newSpeed, true, startThrottle);
			} 
			else {
				return this.placeAt(reference.transform.position, reference.transform.eulerAngles, false, newSpeed, true, startThrottle);
			}
		}
		else {
			if (Mathf.Abs(newSpeed) > 0.01F) {
				return this.placeAt(reference.transform.position, reference.transform.eulerAngles, true, newSpeed, false, 0F);
			} 
			else {
				return this.placeAt(reference.transform.position, reference.transform.eulerAngles, false, newSpeed, false, 0F);
			}
		}
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles, float newSpeed) {
		if (Mathf.Abs(newSpeed) > 0.01F) {
			return this.placeAt(position, eulerAngles, true, newSpeed, false, 0F);
		} 
		else {
			return this.placeAt(position, eulerAngles, false, newSpeed, false, 0F);
		}
	}

	public bool placeAt(GameObject reference, float newSpeed) {
		if (Mathf.Abs(newSpeed) > 0.01F) {
			return this.placeAt(reference.transform.position, reference.transform.eulerAngles, true, newSpeed, false, 0F);
		} 
		else {
			return this.placeAt(reference.transform.position, reference.transform.eulerAngles, false, newSpeed, false, 0F);
		}
	}

	public bool placeAt(Vector3 position, Vector3 eulerAngles) {
		return this.placeAt(position, eulerAngles, false, 0F, false, 0F);
	}

	public bool placeAt(GameObject reference) {
		return this.placeAt(reference.transform.position, reference.transform.eulerAngles, false, 0F, false, 0F);
	}

	// check for a crash (in fixedupdate)
	private void checkBreakOnFixedUpdate() {
		// Crash checks run only with a crash type set and once realtimeSinceStartup has passed
		// ignoreCrashUntil.
		if (this.crashType != TCrashType.none && Time.realtimeSinceStartup > this.ignoreCrashUntil) {
			// calculate the acceleration
			float acceleration = (this.rigidbodyVelocity - this.rigidbodyVelocity_lastValue).magnitude;

			// if not broken yet
			if (!this.isCrashed) {

				// add another fixedupdate time
				this.crashAcceleration1HoldTime_count += Time.fixedDeltaTime;
				// The hold times grow each step until a crash, then reset to zero.
				this.crashAcceleration2HoldTime_count += Time.fixedDeltaTime;
			}
			else {

				// reset
				this.crashAcceleration1HoldTime_count = 0F;
				this.crashAcceleration2HoldTime_count = 0F;
			}

			// check acceleration1
			if (acceleration > this.crashAcceleration1Threshold) {
				// A crash needs the acceleration above the threshold on consecutive steps for
				// longer than the hold time: with a hold of 0.05 and a 0.02 s step, the third step
				// (0.06) crashes.
				if (this.crashAcceleration1HoldTime_count > this.crashAcceleration1HoldTime) {
					this.isCrashed = true;
				}
			}
			else {
				this.crashAcceleration1HoldTime_count = 0F;
			}

			// check acceleration2
			if (acceleration > this.crashAcceleration2Threshold) {
				if (this.crashAcceleration2HoldTime_count > this.crashAcceleration2HoldTime) {
					this.isCrashed = true;
				}
			}
			else {
				this.crashAcceleration2HoldTime_count = 0F;
			}

			// if flipped upside down!
			if (acceleration < this.crashAccelerationFlippedThreshold) {
				// A low acceleration with local up pointing down, such as resting upside down,
				// also counts as a crash.
				if (this.transform.up.y < 0F) {
					this.isCrashed = true;
				}
			}
		}
	}

    // ignore crash for 1 second
    public void ignore_check_simulation_broken()
    {
        // Pushes the crash checks back by one second of real time.
        ignoreCrashUntil = Time.realtimeSinceStartup + 1F;
    }

	// general touch button function
	public bool touchButton(GameObject guibutton, bool sureklibasma) {
		// Only the first touch counts: sureklibasma false needs the Began phase, true needs
		// Stationary, and both need a hit on the button's GUITexture.
		if (GInput.touchCount > 0) {
			this.touch1 = GInput.touches[0];
			if (!sureklibasma) {
				if (this.touch1.phase == TouchPhase.Began && guibutton.guiTexture.HitTest(this.touch1.position)) {
					return true;
				}
			}
			else if (sureklibasma == true) {
				if (this.touch1.phase == TouchPhase.Stationary && guibutton.guiTexture.HitTest(this.touch1.position)) {
					return true;
				}
			}
		}
		return false;
	}

	public bool touchab(GameObject gib){
		if (GInput.touchCount > 0) {
			Touch firstTouch = GInput.GetTouch(0);
			if(firstTouch.phase == TouchPhase.Stationary){
				// The stationary first touch becomes a world point through the main camera and is
				// cast there with a zero-length 2D ray.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(firstTouch.position), Vector2.zero);
				
				if (hit) {
					if(hit.collider.name == "airBrake") {
						return true;
					}
				}
			}
		}
		return false;
	}

	// NGUI button actions
	public void NGUIGearAction(){
		this.gearislem = true;
	}
	
	public void NGUIAirBreakAction(){
		// The air brake toggles on each call, while the gear and flaps actions only set their
		// flags.
		this.airBreakaction = !airBreakaction;
	}
	
	public void NGUIFlapsAction(){
		this.flapsaction = true;
		this.audio.PlayOneShot(soundFlaps);
	}

	// collect the parts: components on the object and its children, labeled parts by their child's name
	void FindNodes(GameObject node, int depth) {
		// Component parts are collected at every depth, the root included, and each desc is
		// pointed at its object.
		foreach (GSurface s in node.GetComponents<GSurface>()) {
			s.desc.gameObject = node;
			this.surfaces = this.FindNodesAdd(this.surfaces, s);
		}
		foreach (GPivot p in node.GetComponents<GPivot>()) {
			p.desc.gameObject = node;
			this.surfacepivots = this.FindNodesAdd(this.surfacepivots, p);
		}
		foreach (GDrive d in node.GetComponents<GDrive>()) {
			d.desc.gameObject = node;
			this.surfacedrives = this.FindNodesAdd(this.surfacedrives, d);
		}
		foreach (GTrail t in node.GetComponents<GTrail>()) {
			this.surfacetrails = this.FindNodesAdd(this.surfacetrails, t);
		}
		// Labeled entries match only below the root; if several children share a name, the last
		// one in depth-first order wins. Labeled drives and misc entries are not matched here.
		if (depth > 0) {
			foreach (LabeledSurfaceDesc d in this.labeled_surfaces) {
				if (d.id == node.name) d.gameObject = node;
			}
			foreach (LabeledSurfacePivotDesc d in this.labeled_surfacepivots) {
				if (d.id == node.name) d.gameObject = node;
			}
			foreach (LabeledSurfaceTrailDesc d in this.labeled_surfacetrails) {
				if (d.id == node.name) d.gameObject = node;
			}
		}
		for (int i = 0; i < node.transform.childCount; i++) {
			this.FindNodes(node.transform.GetChild(i).gameObject, depth + 1);
		}
		// Only the root call goes on to filter, count and size; the recursive calls return here.
		if (depth > 0) {
			return;
		}

		// keep the labeled parts that have an object
		this.labeled_surfaces = Array.FindAll(this.labeled_surfaces, d => d.gameObject != null);
		this.labeled_surfacepivots = Array.FindAll(this.labeled_surfacepivots, d => d.gameObject != null);
		this.labeled_surfacedrives = Array.FindAll(this.labeled_surfacedrives, d => d.gameObject != null);
		this.labeled_surfacetrails = Array.FindAll(this.labeled_surfacetrails, d => d.gameObject != null);
		this.labeled_surfacemisc = Array.FindAll(this.labeled_surfacemisc, d => d.gameObject != null);
		// The per-step loops use these counts, taken after the filtering above.
		this.surfaces_count = this.surfaces.Length;
		this.surfacepivots_count = this.surfacepivots.Length;
		this.surfacedrives_count = this.surfacedrives.Length;
		this.surfacetrails_count = this.surfacetrails.Length;
		this.labeled_surfaces_count = this.labeled_surfaces.Length;
		this.labeled_surfacepivots_count = this.labeled_surfacepivots.Length;
		this.labeled_surfacedrives_count = this.labeled_surfacedrives.Length;
		this.labeled_surfacetrails_count = this.labeled_surfacetrails.Length;

		// the body's extent: the surfaces' positions in the aircraft's space
		for (int i = 0; i < this.surfaces_count; i++) {
			// The extents come from surface positions in the aircraft's own space, so they do not
			// depend on where the aircraft is placed.
			this.FindNodesWiden(this.surfaces[i].transform.position);
		}
		for (int i = 0; i < this.labeled_surfaces_count; i++) {
			this.FindNodesWiden(this.labeled_surfaces[i].gameObject.transform.position);
		}

		// the trails' points and lines
		for (int i = 0; i < this.surfacetrails_count; i++) {
			// Ring buffers of surfacetrails_points slots. The line material used here must already
			// exist, which is why Start creates it before FindNodes.
			this.surfacetrails[i].linePoints = new Vector3[this.surfacetrails_points];
			this.surfacetrails[i].linePointsEnabled = new bool[this.surfacetrails_points];
			this.surfacetrails[i].lineRenderer = this.FindNodesLine(this.surfacetrails[i].gameObject);
		}
		for (int i = 0; i < this.labeled_surfacetrails_count; i++) {
			this.labeled_surfacetrails[i].linePoints = new Vector3[this.surfacetrails_points];
			this.labeled_surfacetrails[i].linePointsEnabled = new bool[this.surfacetrails_points];
			this.labeled_surfacetrails[i].lineRenderer = this.FindNodesLine(this.labeled_surfacetrails[i].gameObject);
		}
	}

	T[] FindNodesAdd<T>(T[] list, T item) {
		// Each added item grows the array by one.
		Array.Resize(ref list, list.Length + 1);
		list[list.Length - 1] = item;
		return list;
	}

	void FindNodesWiden(Vector3 position) {
		Vector3 p = this.transform.InverseTransformPoint(position);
		this.body_min_x = Mathf.Min(this.body_min_x, p.x);
		this.body_max_x = Mathf.Max(this.body_max_x, p.x);
		this.body_min_y = Mathf.Min(this.body_min_y, p.y);
		this.body_max_y = Mathf.Max(this.body_max_y, p.y);
		this.body_min_z = Mathf.Min(this.body_min_z, p.z);
		this.body_max_z = Mathf.Max(this.body_max_z, p.z);
	}

	LineRenderer FindNodesLine(GameObject node) {
		LineRenderer line = node.AddComponent<LineRenderer>();
		line.material = this.tmp_lineRenderer_material;
		return line;
	}

	// cache what the parts found by FindNodes start with: the surfaces' sizes and positions, the pivots' rotations
	void FindNodes2ndPass(GameObject node, int depth) {
		for (int i = 0; i < this.surfaces_count; i++) {
			this.FindNodesCache(this.surfaces[i].desc);
		}
		for (int i = 0; i < this.labeled_surfaces_count; i++) {
			this.FindNodesCache(this.labeled_surfaces[i]);
		}
		for (int i = 0; i < this.surfacepivots_count; i++) {
			// The rest rotation is cached here so that ProcessPivot sets rest plus angle each step
			// instead of adding to the last angle.
			this.surfacepivots[i].desc.localEulerAngles = this.surfacepivots[i].transform.localEulerAngles;
		}
		for (int i = 0; i < this.labeled_surfacepivots_count; i++) {
			this.labeled_surfacepivots[i].localEulerAngles = this.labeled_surfacepivots[i].gameObject.transform.localEulerAngles;
		}
	}

	void FindNodesCache(LabeledSurfaceDesc d) {
		Transform part = d.gameObject.transform;
		d.cachedXScale = part.localScale.x;
		d.cachedYScale = part.localScale.y;
		d.cachedZScale = part.localScale.z;
		// Example: a 5 x 0.1 x 2 part gives areas of 0.2 (X), 10 (Y) and 0.5 (Z).
		d.cachedXSurface = d.cachedYScale * d.cachedZScale;
		d.cachedYSurface = d.cachedXScale * d.cachedZScale;
		d.cachedZSurface = d.cachedXScale * d.cachedYScale;
		d.lastPosition = part.position;
	}

	// the camera positions first, by name
	void SortCameras() {
		// Camera positions come first, then ordinal order of object names, so "B" sorts before
		// "a".
		Array.Sort(this.labeled_surfacemisc, delegate(LabeledSurfaceMiscDesc a, LabeledSurfaceMiscDesc b) {
			if (a.cameraPosition != b.cameraPosition) {
				return a.cameraPosition ? -1 : 1;
			}
			return string.CompareOrdinal(a.gameObject.name, b.gameObject.name);
		});
	}

	// drives: power from their control input, thrust at the part
	void ProcessDrives() {
		for (int i = 0; i < this.surfacedrives_count; i++) {
			// Each drive reads the control selected by powerControlBy, and its thrust is applied.
			this.ProcessDrive(this.surfacedrives[i].desc, this.DriveControl(this.surfacedrives[i].desc.powerControlBy), true);
		}
		for (int i = 0; i < this.labeled_surfacedrives_count; i++) {
			this.ProcessDrive(this.labeled_surfacedrives[i], this.DriveControl(this.labeled_surfacedrives[i].powerControlBy), true);
		}
	}

	// every drive at this throttle at once
	void SetDrives(float throttle) {
		// Sets the throttle output and recomputes every drive's outputs without turning shafts or
		// applying force.
		this.inputThrottle_output = throttle;
		for (int i = 0; i < this.surfacedrives_count; i++) {
			this.ProcessDrive(this.surfacedrives[i].desc, throttle, false);
		}
		for (int i = 0; i < this.labeled_surfacedrives_count; i++) {
			this.ProcessDrive(this.labeled_surfacedrives[i], throttle, false);
		}
	}

	float DriveControl(GDrive.TDrivePowerControlBy by) {
		switch (by) {
			case GDrive.TDrivePowerControlBy.elevator:
				return this.inputElevator_output;
			case GDrive.TDrivePowerControlBy.ailerons:
				return this.inputAilerons_output;
			case GDrive.TDrivePowerControlBy.rudder:
				return this.inputRudder_output;
			default:
				return this.inputThrottle_output;
		}
	}

	void ProcessDrive(LabeledSurfaceDriveDesc d, float control, bool push) {
		Transform part = d.gameObject.transform;
		// Example: idle 0.1, control 0.5 and multiplier 1 give power 0.55, so 550 rpm and a wash
		// of 16.5 m/s.
		float power = (d.throttleIdle + (1F - d.throttleIdle) * control) * this.kThrottle_ntr_multiplier;
		d.drive_output = power * d.poweredFactor;
		d.drive_rpm = power * 1000F;        // 1000 rpm at full power
		d.bladeWashSpeed = power * 30F;     // 30 m/s of wash at full power
		Vector3 direction = part.forward;
		if (d.type == GDrive.TDriveType.rotor) {
			// A rotor pushes along up, tilted forward and sideways by how far the cyclic controls
			// sit from 0.5, and collective scales its output.
			direction = (part.up + part.forward * (this.DriveControl(d.powerCyclicForwardControlBy) - 0.5F) +
				part.right * (this.DriveControl(d.powerCyclicSideControlBy) - 0.5F)).normalized;
			d.drive_output *= this.DriveControl(d.powerCollectiveControlBy);
		}
		if (!push) {
			return;
		}
		// Example: 1000 rpm over a 0.02 s step adds one third of a turn.
		d.drive_shaft += d.drive_rpm / 60F * Time.fixedDeltaTime;
		// Thrust is applied only while forces are active, global application is on, and the Z key
		// is not held.
		if (this.simulationForcesActive && this.globalApplyForceVectors && !GInput.GetKey(KeyCode.Z)) {
			this.rigidbody.AddForceAtPosition(direction * d.drive_output * this.globalSimulationScale, part.position);
		}
	}

	// pivots: each turns by the sum of its three channels
	void ProcessPivots() {
		for (int i = 0; i < this.surfacepivots_count; i++) {
			this.ProcessPivot(this.surfacepivots[i].desc);
		}
		for (int i = 0; i < this.labeled_surfacepivots_count; i++) {
			this.ProcessPivot(this.labeled_surfacepivots[i]);
		}
	}

	void ProcessPivot(LabeledSurfacePivotDesc p) {
		float angle = this.PivotChannel(p.ch1Source, p.ch1SourceName, p.ch1PivotTurnsPerUnit, p.ch1PivotAngleWhenMin, p.ch1PivotAngleWhenMax) +
			this.PivotChannel(p.ch2Source, p.ch2SourceName, p.ch2PivotTurnsPerUnit, p.ch2PivotAngleWhenMin, p.ch2PivotAngleWhenMax) +
			this.PivotChannel(p.ch3Source, p.ch3SourceName, p.ch3PivotTurnsPerUnit, p.ch3PivotAngleWhenMin, p.ch3PivotAngleWhenMax);
		// The sum of the three channels is clamped before it is used.
		angle = Mathf.Clamp(angle, p.limitMin, p.limitMax);
		Vector3 axis = Vector3.forward;
		if (p.rotationPivotAxis == GPivot.TAxisOrientation.right) {
			axis = Vector3.right;
		}
		else if (p.rotationPivotAxis == GPivot.TAxisOrientation.up) {
			axis = Vector3.up;
		}
		// The offsets land as (right, up, forward) on x, y and z, next to the channel angle on the
		// chosen axis.
		p.gameObject.transform.localEulerAngles = p.localEulerAngles + axis * angle +
			new Vector3(p.rotationAroundRightOffset, p.rotationAroundUpOffset, p.rotationAroundForwardOffset);
	}

	// a control output (0..1) onto min..max, or turns per unit of a drive's rpm (the drive named sourceName)
	float PivotChannel(GPivot.TAxisSource source, string sourceName, float turnsPerUnit, float min, float max) {
		switch (source) {
			case GPivot.TAxisSource.elevator:
				// Example: elevator 0.25 over -20..20 gives -20 + 40 x 0.25 = -10 degrees.
				return min + (max - min) * this.inputElevator_output;
			case GPivot.TAxisSource.ailerons:
				return min + (max - min) * this.inputAilerons_output;
			case GPivot.TAxisSource.rudder:
				return min + (max - min) * this.inputRudder_output;
			case GPivot.TAxisSource.flaps:
				return min + (max - min) * this.inputFlaps_output;
			case GPivot.TAxisSource.gears:
				return min + (max - min) * this.inputGears_output;
			case GPivot.TAxisSource.brakes:
				return min + (max - min) * this.inputBrakes_output;
			case GPivot.TAxisSource.throttle:
				return min + (max - min) * this.inputThrottle_output;
			case GPivot.TAxisSource.drive:
				// GDrive components are matched by name before labeled drives, and the first match
				// wins; with no match the channel adds 0.
				for (int i = 0; i < this.surfacedrives_count; i++) {
					if (this.surfacedrives[i].name == sourceName) return turnsPerUnit * 360F * this.surfacedrives[i].desc.drive_shaft;
				}
				for (int i = 0; i < this.labeled_surfacedrives_count; i++) {
					if (this.labeled_surfacedrives[i].gameObject.name == sourceName) return turnsPerUnit * 360F * this.labeled_surfacedrives[i].drive_shaft;
				}
				return 0F;
			default:
				return 0F;
		}
	}
}
