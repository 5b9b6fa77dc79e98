/*
 * Emulates multi-touch in the editor using marker objects placed in viewport coordinates. Each
 * marker registers into a shared static array. Every instance's Update calls the shared
 * ProcessTouches, but a time gate runs it at most once per ~1/30 s for all markers. Left mouse
 * drags a marker under the cursor, or turns on the first free marker at the cursor; right or
 * middle mouse toggles the marker under the cursor. Enabled markers then receive the lowest free
 * fingerId, and the public touches array is rebuilt in fingerId order.
 */
using UnityEngine;

namespace com.cytanor.InputManager {
public class GInputMultiTouchEmulator : MonoBehaviour
{
	/// <summary>
	/// Caps registration. Markers beyond 32 get -1 and are never processed.
	/// </summary>
	static int 							maxTouches = 32;
	static 			GInputMultiTouchEmulator[] 	touchesInstances = null;
	int 			touchId = -1;
	public	bool	touchEnabled = false;
	/// <summary>
	/// This is the side length, in pixels, of the square hit area centred on the marker.
	/// </summary>
	public 	int		touchArea = 64;
	TouchPhase 		phase = TouchPhase.Canceled;
	Vector2			position = Vector2.zero;
	int			xmin, xmax, ymin, ymax;

	/// <summary>
	/// Returns the slot index used. lastTouch tracks the highest filled slot, so the processing
	/// loops run from 0 to lastTouch.
	/// </summary>
	static int RegisterTouch(GInputMultiTouchEmulator touch) {
		if(touchesInstances == null) touchesInstances = new GInputMultiTouchEmulator[maxTouches];
		if(lastTouch < touchesInstances.Length-1) 
		{
			touchesInstances[++lastTouch] = touch;
			return lastTouch;
		}
		return -1;
	}

	static int lastTouch = -1;

	public static bool							multiTouchEnabled = true;
	public static int							touchCount = 0;
	public static 	GInputMultiTouchEmulatorTouch[] touches = new GInputMultiTouchEmulatorTouch[0];

	/// <summary>
	/// Returns null for indices at or past touchCount, matching the size of the current touches
	/// array.
	/// </summary>
	public static GInputMultiTouchEmulatorTouch GetTouch(int index) {
		if(touches == null) return null;
		if(index >= touchCount) return null;
		return touches[index];
	}

	/// <summary>
	/// These values are static, so whichever marker updates first after the lapse processes all
	/// markers for that interval.
	/// </summary>
	static float eventProcessLapse = 0.033333333f, eventProcessTime = 0;

	static int touchDragActive = -1;
	static bool touchDragActiveTemporal = false;
	static bool ProcessTouches_smb = false;

	static void ProcessTouches() {

		float elapsed = Time.time - eventProcessTime;

		// The elapsed time is also reported as each touch's deltaTime.
		if(elapsed <= eventProcessLapse) return;

		eventProcessTime = Time.time;

		float mouseX = Input.mousePosition.x, mouseY = Input.mousePosition.y;



		bool auxTouch_alternative = false;

		// Edge detection: auxTouch_alternative is true only on the pass where right or middle goes
		// down. Holding the button does not toggle again.
		if(ProcessTouches_smb) 	{ if(!Input.GetKey("mouse 1") && !Input.GetKey("mouse 2")) ProcessTouches_smb = false; } 
		else 					{ if(Input.GetKey("mouse 1") || Input.GetKey("mouse 2")) {ProcessTouches_smb = true; auxTouch_alternative = true;} }


		// While dragging, the marker follows the mouse in viewport units; on release, a marker
		// that this drag created reports Ended once, then is disabled again.
		if(touchDragActive >= 0) { // TOUCH DRAG, USER MOUSE MOVING A TOUCH
			if(Input.GetKey("mouse 0")) {
				touchesInstances[touchDragActive].gameObject.transform.position = new Vector3(mouseX / Screen.width, mouseY / Screen.height, touchesInstances[touchDragActive].gameObject.transform.position.z);
				touchesInstances[touchDragActive].phase = TouchPhase.Stationary;
			}else{
				if(touchDragActiveTemporal) {
					// at end, disable temporal activity once the touch is listed as ended
					touchDragActiveTemporal = false;
					touchesInstances[touchDragActive].phase = TouchPhase.Ended;
				}

				// touch drag ended
				touchesInstances[touchDragActive].ChangeAspect(touchesInstances[touchDragActive].touchEnabled, false);
				touchDragActive = -1;
			}
		} else {
			touchCount = 0;
		
			for(int i = 0; i <= lastTouch; i++) { 
				// Hit test in pixels against the bounds from UpdateBounds.
				if(mouseX >= touchesInstances[i].xmin && mouseX <= touchesInstances[i].xmax && mouseY >= touchesInstances[i].ymin && mouseY <= touchesInstances[i].ymax) {
					touchCount++;
					if(Input.GetKey("mouse 0")) { // TOUCH DRAG, USER MOUSE CLICKS A TOUCH, STORS THE TOUCH FOR SYSIDE RECOVERING
						touchDragActive = i;

						touchesInstances[touchDragActive].ChangeAspect(touchesInstances[touchDragActive].touchEnabled, true);

						break;
					}else if(auxTouch_alternative) { // ALTERNATIVE TOUCH ENABLING DISABLING FOR KEYS/BUTTONS THAT ARE NOT LEFT MOUSE BUTTON
						touchesInstances[i].touchEnabled = !touchesInstances[i].touchEnabled;
						touchesInstances[i].ChangeAspect(touchesInstances[i].touchEnabled, false);
						touchDragActive = -1;
						if(touchesInstances[i].touchEnabled) touchesInstances[i].phase = TouchPhase.Began;
						break;
					}else if(touchesInstances[i].touchEnabled) {
						touchesInstances[i].phase = TouchPhase.Stationary;
					}
				}
			}

			// The new marker is moved to the cursor. touchDragActiveTemporal marks it as created
			// by this drag, so releasing the button reports Ended and disables it.
			if(touchCount == 0 && Input.GetKey("mouse 0")) { // NEW TOUCH,  TOUCH DRAG, USER MOUSE CLICKS IN A NEW UNSED TOUCH, STORS THE TOUCH FOR SYSIDE RECOVERING
				for(int i = 0; i <= lastTouch; i++) {
					if(!touchesInstances[i].touchEnabled) {
						touchesInstances[i].touchEnabled = true;
						touchesInstances[i].phase = TouchPhase.Began;
						touchDragActive = i;

						touchesInstances[touchDragActive].gameObject.transform.position = new Vector3(mouseX / Screen.width, mouseY / Screen.height, touchesInstances[touchDragActive].gameObject.transform.position.z);
						touchesInstances[touchDragActive].ChangeAspect(touchesInstances[touchDragActive].touchEnabled, true);

						touchDragActiveTemporal = true;

						break;
					}
				}
			}
		}



		touchCount = 0;

		for(int i = 0; i <= lastTouch; i++) { 
			if(touchesInstances[i].touchEnabled) {
				touchCount++;
				// Assigns the lowest id not held by another enabled marker. For example, if ids 0
				// and 2 are in use, this marker gets 1.
				if(touchesInstances[i].touchId < 0) {

					bool indexUsed = false;
					for(int i2 = 0; i2 <= lastTouch; i2++) {
						indexUsed = false;
						for(int i3 = 0; i3 <= lastTouch; i3++) { 
						    if(touchesInstances[i3].touchEnabled && touchesInstances[i3].touchId == i2) {
								indexUsed = true;
								break;
							}
						}
						if(!indexUsed) {
							touchesInstances[i].touchId = i2;
							break;
						}
					}
				}
			}
			else touchesInstances[i].touchId = -1;
		}

			
		// The array is reallocated only when the count changes. Otherwise the slots are
		// overwritten below.
		if(touches == null)					touches = new GInputMultiTouchEmulatorTouch[touchCount];
		if(touches.Length != touchCount) 			touches = new GInputMultiTouchEmulatorTouch[touchCount];
		
		touchCount = 0;

		Vector2 position;

		// The outer loop walks ids, so the touches array is ordered by fingerId and not by
		// registration slot.
		for(int i = 0; i <= lastTouch; i++) {
			for(int i2 = 0; i2 <= lastTouch; i2++) { 
				if(touchesInstances[i2].touchEnabled && touchesInstances[i2].touchId == i) {
					touches[touchCount] = new GInputMultiTouchEmulatorTouch();

					touches[touchCount].fingerId = touchesInstances[i2].touchId;

					// The marker position is a viewport fraction. At x = 0.5 on an 800-pixel-wide
					// screen, it becomes pixel 400.
					position = new Vector2(Mathf.RoundToInt(touchesInstances[i2].transform.position.x * Screen.width), Mathf.RoundToInt(touchesInstances[i2].transform.position.y * Screen.height));

					// The delta is measured from the pixel position stored on the previous pass.
					touches[touchCount].deltaPosition = position - touchesInstances[i2].position;
					touches[touchCount].position 	= touchesInstances[i2].position = position;
					touches[touchCount].deltaTime 	= elapsed;
					
					touches[touchCount].tapCount 	= 0;
					touches[touchCount].phase 	= touchesInstances[i2].phase;

					// A marker set to Stationary that actually moved is reported as Moved.
					if(touches[touchCount].phase == TouchPhase.Stationary && touches[touchCount].deltaPosition.magnitude > 0.001f)
						touches[touchCount].phase = TouchPhase.Moved;

					// An Ended touch is listed once, then disabled so it drops out of the next
					// pass.
					if(touches[touchCount].phase == TouchPhase.Ended) {
						touchesInstances[i2].touchEnabled = false;
						touchesInstances[i2].ChangeAspect(false, false);
					}

					touchCount++;
				}
			}
		}
	}

	/// <summary>
	/// Enabled markers are drawn at 64 pixels whether or not they are dragged. Disabled markers
	/// shrink to 16 pixels.
	/// </summary>
	void ChangeAspect(bool enabled, bool dragged) {

		if(enabled) {
			if(dragged) {
				guiTexture.pixelInset = new Rect(-32,-32,64,64);
			}else{
				guiTexture.pixelInset = new Rect(-32,-32,64,64);
			}
		}else{
			guiTexture.pixelInset = new Rect(-8,-8,16,16);
		}
					
	}

	void UpdateBounds() {
		// Example: x = 0.5, width 800 and touchArea 64 give xmin 368 and xmax 432.
		xmin = Mathf.RoundToInt(gameObject.transform.position.x*Screen.width - touchArea/2f);
		xmax = Mathf.RoundToInt(gameObject.transform.position.x*Screen.width + touchArea/2f);
		ymin = Mathf.RoundToInt(gameObject.transform.position.y*Screen.height - touchArea/2f);
		ymax = Mathf.RoundToInt(gameObject.transform.position.y*Screen.height + touchArea/2f);
	}

	void Start() {
		// Outside the editor, the marker deactivates itself before registering, so it never
		// contributes touches.
		if(!Application.isEditor) { gameObject.SetActive(false); return; }


		UpdateBounds();
		RegisterTouch(this);
		ChangeAspect(touchEnabled, false);
		ProcessTouches();
	}

	void Update() {
		UpdateBounds();
		ProcessTouches();
	}
}
}
