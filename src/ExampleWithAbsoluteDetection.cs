/*
 * Drives a first-person rigidbody from GInput each frame. The mouse axes turn the body around Y
 * and pitch the camera locally. The movement axes push the body along its own forward and right
 * directions, Jump pushes it up, and Fire1 hands the shot prefab and the camera transform to
 * ShootManager. While the GInput menu is open, the last rotation is held and no input is read.
 */
using UnityEngine;

using com.cytanor.InputManager;

public class ExampleWithAbsoluteDetection : MonoBehaviour
{
	public Rigidbody bodyRigidbody;
	public GameObject cameraGameObject;
	public Rigidbody shootRigidbody;
	public float walkForce = 10;
	public float jumpForce = 20;
	Quaternion bodyRigidbodyRotation = Quaternion.identity;
	Quaternion cameraGameObjectRotation = Quaternion.identity;

	float multLookX = 5;
	float multLookY = 5;

	float valueLookX, valueLookY;

	void Update ()
	{	
		GInputManager.lockCursorManager(true);

	
		// Reapplying the stored rotation keeps physics from turning the body while the menu is
		// open, and the look values stay frozen.
		if(GInputMenu.menuOpened) { 

			bodyRigidbody.transform.rotation = bodyRigidbodyRotation;

			return;
		}


			// If the Mouse X interface's config has "absolute" set (default false), the axis value
			// becomes the yaw directly. Otherwise it accumulates as a delta: 0.2 per frame times 5
			// adds one degree each frame.
			if(GInputHelper.configGetValueBool(GInputManager.configInterface("Mouse X"), "absolute", false)) valueLookX = GInput.GetAxis("Mouse X") * multLookX;
			else valueLookX += GInput.GetAxis("Mouse X") * multLookX;

	

			// The Y axis is negated so that moving up gives a negative X rotation, which pitches
			// the camera upward.
			if(GInputHelper.configGetValueBool(GInputManager.configInterface("Mouse Y"), "absolute", false)) valueLookY = -GInput.GetAxis("Mouse Y") * multLookY;
			else valueLookY += -GInput.GetAxis("Mouse Y") * multLookY;
	



		bodyRigidbodyRotation.eulerAngles = new Vector3(0, valueLookX, 0);	
		bodyRigidbody.transform.rotation = bodyRigidbodyRotation;

		cameraGameObjectRotation.eulerAngles = new Vector3(valueLookY, 0, 0);
		cameraGameObject.transform.localRotation = cameraGameObjectRotation;


		bodyRigidbody.AddForce(bodyRigidbody.transform.forward * GInput.GetAxis("Vertical") * walkForce + bodyRigidbody.transform.right * GInput.GetAxis("Horizontal") * walkForce);

		if (GInput.GetButton("Jump")) bodyRigidbody.AddForce(jumpForce * Vector3.up);

		if (GInput.GetButton("Fire1")) ShootManager.Shoot(shootRigidbody, cameraGameObject.transform);
	}
}
