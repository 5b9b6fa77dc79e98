using UnityEngine;

// A propeller, jet or rotor of a GAircraft, with the settings of a labeled drive.
public class GDrive : MonoBehaviour {
    public enum TDriveType { propeller, rotor }
    public enum TDrivePowerControlBy { throttle, elevator, ailerons, rudder }

    public GAircraft.LabeledSurfaceDriveDesc desc = new GAircraft.LabeledSurfaceDriveDesc();
}
