using UnityEngine;

// A part of a GAircraft that turns with its controls or a drive, with the settings of a labeled pivot.
public class GPivot : MonoBehaviour {
    public enum TAxisOrientation { forward, right, up }
    public enum TAxisSource { none, elevator, ailerons, rudder, flaps, gears, brakes, throttle, drive }

    public GAircraft.LabeledSurfacePivotDesc desc = new GAircraft.LabeledSurfacePivotDesc();
}
