// A stand-in for NGUI (a Unity add-on), written for this project: the two widgets the scripts read and set.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}
