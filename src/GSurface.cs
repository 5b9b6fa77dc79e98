using UnityEngine;

// A part of a GAircraft that meets the air: lift and drag, with the settings of a labeled surface.
public class GSurface : MonoBehaviour {
    public enum TSurfaceShapeType { flat }
    public enum TSurfaceBehaviourType { parent_behaviour }

    public GAircraft.LabeledSurfaceDesc desc = new GAircraft.LabeledSurfaceDesc();

    // the forces of the last step, world space
    [HideInInspector]
    public Vector3 drag = Vector3.zero;
    [HideInInspector]
    public Vector3 lift = Vector3.zero;
}
