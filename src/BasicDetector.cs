/*
 * Each frame forwards touch or mouse input to static Gesture callbacks, reading the mouse only
 * when no touch is present; each mouse button reports at most one of down, up or held per frame.
 */
using UnityEngine;

public class BasicDetector : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	if (Input.touchCount > 0) {
            for(int i=0;i< Input.touches.Length;i++) { 
					
						Touch temp_touch= Input.touches[i];
						if (  temp_touch.phase == TouchPhase.Began) {
								Gesture.OnTouchDown(temp_touch.position );
						}
						else if (temp_touch.phase == TouchPhase.Ended )
						{
							Gesture.OnTouchUp(temp_touch.position );
						}
						
				else
						{
							// Any phase other than Began or Ended, including Moved, Stationary and
							// Canceled, is reported as an ongoing touch.
							Gesture.OnTouch(temp_touch.position );
						}
			}
		}
		else if (Input.touchCount == 0)
		{
				//解决editor和别的设备显示不一致的情况
			if (Input.GetMouseButtonDown (0)) {
				Gesture.OnMouse1Down (Input.mousePosition);
			} else if (Input.GetMouseButtonUp (0)) {
				Gesture.OnMouse1Up (Input.mousePosition);
			} else if (Input.GetMouseButton (0)) {
				Gesture.OnMouse1 (Input.mousePosition);
			}

			// Button 1 is checked separately from button 0, so both can report in the same frame.
			if (Input.GetMouseButtonDown (1)) {
				Gesture.OnMouse2Down (Input.mousePosition);
			} else if (Input.GetMouseButtonUp (1)) {
				Gesture.OnMouse2Up (Input.mousePosition);
			} else if (Input.GetMouseButton (1)) {
				Gesture.OnMouse2 (Input.mousePosition);
			}
		}
	}
}
