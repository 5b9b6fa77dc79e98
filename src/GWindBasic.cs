/*
 * Holds one wind vector for the whole scene; windAt reads the last instance to wake, or zero if
 * none has.
 */
using UnityEngine;

// The scene's wind: one vector everywhere.
public class GWindBasic : MonoBehaviour {
    public Vector3 wind = Vector3.zero;

    static GWindBasic current;

    void Awake() {
        current = this;
    }

    public static Vector3 windAt(Vector3 position) {
        if (current == null) {
            return Vector3.zero;
        }
        return current.wind;
    }
}
