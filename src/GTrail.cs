using UnityEngine;

// A part of a GAircraft that leaves a trail (smoke) behind it.
public class GTrail : MonoBehaviour {
    public enum TTrailMode { standard, throttle }

    public TTrailMode mode = TTrailMode.standard;
    public float heightThreshold = 1000F;
    public bool trailEnabled = true;
    [HideInInspector]
    public int linePoint;
    [HideInInspector]
    public Vector3[] linePoints;
    [HideInInspector]
    public bool[] linePointsEnabled;
    [HideInInspector]
    public LineRenderer lineRenderer;
}
