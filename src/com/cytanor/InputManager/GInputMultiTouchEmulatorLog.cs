/*
 * Writes a per-frame text dump of the current touches to this object's GUIText. It reads either
 * the emulator's static list or Unity's real Input touches, depending on useEmulator. Each touch
 * line lists the id, phase name, position, tap count, delta position and delta time. Optionally,
 * the text is pinned to the top-left corner.
 */
using UnityEngine;

namespace com.cytanor.InputManager {
public class GInputMultiTouchEmulatorLog : MonoBehaviour
{
	void Start() {
		// Adds a GUIText if one is missing, so the guiText assignment in Update has a target.
		if(!gameObject.GetComponent("GUIText")) gameObject.AddComponent("GUIText");
	}

	public bool useEmulator = true;
	public bool placeAtLeftTopCorner = true;

	void Update() {
		string str;


		if(useEmulator) {
			str = string.Empty;

			str += "Multi-Touch Enabled: "+GInputMultiTouchEmulator.multiTouchEnabled+", Touch Count: "+GInputMultiTouchEmulator.touchCount+"\n";
			if(GInputMultiTouchEmulator.touchCount == 0) str += "(no touches in list)\n";
			
			// Loops up to touchCount, which is the size of the touches array, so GetTouch returns
			// an entry for every index here.
			for(int i=0; i<GInputMultiTouchEmulator.touchCount; i++) {
				GInputMultiTouchEmulatorTouch touch = GInputMultiTouchEmulator.GetTouch(i);
				str += "Touch #"+i+": id: "+touch.fingerId+", phase: "+System.Enum.GetName(typeof(TouchPhase), touch.phase)+", position: "+touch.position+", tapCount: "+touch.tapCount+", deltaPosition: "+touch.deltaPosition+", deltaTime: "+touch.deltaTime+"\n";
			}
			
			str += "\n";
		}else{
			str = string.Empty;
			
			str += "Multi-Touch Enabled: "+Input.multiTouchEnabled+", Touch Count: "+Input.touchCount+"\n";
			if(Input.touchCount == 0) str += "(no touches in list)\n";
			
			for(int i=0; i<Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				str += "Touch #"+i+": id: "+touch.fingerId+", phase: "+System.Enum.GetName(typeof(TouchPhase), touch.phase)+", position: "+touch.position+", tapCount: "+touch.tapCount+", deltaPosition: "+touch.deltaPosition+", deltaTime: "+touch.deltaTime+"\n";
			}
			
			str += "\n";
		}

		gameObject.guiText.text = str;

		// Viewport (0, 1) is the top-left corner. Reapplying it each frame undoes any move made
		// elsewhere.
		if(placeAtLeftTopCorner) gameObject.transform.position = new Vector3(0, 1, 0);
	}
}
}
