/*
 * Holds one emulated touch, with fields shaped like Unity's Touch, filled in by
 * GInputMultiTouchEmulator.
 */
using UnityEngine;

namespace com.cytanor.InputManager {
public class GInputMultiTouchEmulatorTouch : Object
{
	public	int 		fingerId;
	public	Vector2 	position;
	public	Vector2 	deltaPosition;
	public	float 		deltaTime;
	public	int			tapCount; // ignored
	public	TouchPhase	phase;
}
}
