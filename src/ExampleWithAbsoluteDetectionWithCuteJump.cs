/*
 * Adds a jetpack-style body tilt to the first-person controller and supplies the ShootManager it
 * and the other example use. While Jump is held, the move inputs are low-pass filtered into pitch
 * and roll tilts that decay once Jump is released. Upward thrust also leans toward the body's
 * forward as vertical speed rises. ShootManager rate-limits shots and recycles a fixed ring of
 * instantiated projectiles.
 */
using UnityEngine;

using com.cytanor.InputManager;

public class ExampleWithAbsoluteDetectionWithCuteJump : MonoBehaviour
{
	public Rigidbody bodyRigidbody;
	public GameObject cameraGameObject;
	public Rigidbody shootRigidbody;
	public float walkForce = 10;
	public float jumpForce = 20;
	Quaternion bodyRigidbodyRotation = Quaternion.identity;
	Quaternion cameraGameObjectRotation = Quaternion.identity;
	/// <summary>
	/// This is the low-pass weight: each frame keeps 95% of the old tilt and blends in 5% of the
	/// input.
	/// </summary>
	float filterMove = 0.05f;

	float multLookX = 5;
	float multLookY = 5;

	float valueLookX, valueLookY, valueLookX2, valueLookZ2, valueMoveZ, valueMoveX;

	/// <summary>
	/// The first threshold gates blending move input into tilt. The second is the upward speed
	/// above which thrust starts leaning forward. The angle values scale the filtered tilts into
	/// degrees.
	/// </summary>
	float value2Threshold = -9999, value2Threshold2 = 1, valueLookX2Angle = 10, valueLookZ2Angle = 40, jetPackAngleMultiplier = 0.4f;

	void Update ()
	{	
		GInputManager.lockCursorManager(true);

	
		if(GInputMenu.menuOpened) { 

			bodyRigidbody.transform.rotation = bodyRigidbodyRotation;

			return;
		}
		

		if(GInputHelper.configGetValueBool(GInputManager.configInterface("Mouse X"), "absolute", false)) valueLookX = GInput.GetAxis("Mouse X") * multLookX;
		else valueLookX += GInput.GetAxis("Mouse X") * multLookX;

	

		if(GInputHelper.configGetValueBool(GInputManager.configInterface("Mouse Y"), "absolute", false)) valueLookY = -GInput.GetAxis("Mouse Y") * multLookY;
		else valueLookY += -GInput.GetAxis("Mouse Y") * multLookY;



		valueMoveZ = GInput.GetAxis("Vertical");
		valueMoveX = GInput.GetAxis("Horizontal");


		bodyRigidbody.AddForce(bodyRigidbody.transform.forward * valueMoveZ * walkForce + bodyRigidbody.transform.right * valueMoveX * walkForce);

		if (GInput.GetButton("Jump"))
		{

			// Worked example: starting at 0 and holding Horizontal at 1, valueLookZ2 goes to 0.05,
			// then 0.0975, approaching 1. Below the threshold, or when Jump is released, it only
			// decays by 5% each frame.
			if(bodyRigidbody.velocity.y > value2Threshold) { valueLookZ2 = valueLookZ2 * (1-filterMove) + valueMoveX * filterMove; valueLookX2 = valueLookX2 * (1-filterMove) + valueMoveZ * filterMove;  }
			else {valueLookZ2 = valueLookZ2 * (1-filterMove); valueLookX2 = valueLookX2 * (1-filterMove);}

			// The lean toward forward is in radians. At a vertical speed of 2, it rotates up
			// toward forward by (2-1)*0.4 = 0.4 rad.
			if(bodyRigidbody.velocity.y > value2Threshold2) bodyRigidbody.AddForce(jumpForce * Vector3.RotateTowards(bodyRigidbody.transform.up, bodyRigidbody.transform.forward, (bodyRigidbody.velocity.y - value2Threshold2) * jetPackAngleMultiplier, 0));
			else			bodyRigidbody.AddForce(jumpForce * Vector3.up);

		} else { valueLookZ2 = valueLookZ2 * (1-filterMove); valueLookX2 = valueLookX2 * (1-filterMove);}


		if (GInput.GetButton("Fire1")) ShootManager.Shoot(shootRigidbody, cameraGameObject.transform);


		// A full tilt of 1 gives 10 degrees of pitch and -40 degrees of roll, layered onto the yaw
		// from the mouse.
		bodyRigidbodyRotation.eulerAngles = new Vector3(valueLookX2 * valueLookX2Angle, valueLookX, -valueLookZ2 * valueLookZ2Angle);	
		bodyRigidbody.transform.rotation = bodyRigidbodyRotation;

		cameraGameObjectRotation.eulerAngles = new Vector3(valueLookY, 0, 0);
		cameraGameObject.transform.localRotation = cameraGameObjectRotation;
	
	}
}


/// <summary>
/// Shared static state means every caller draws from one rate limiter and one 20-slot projectile
/// pool.
/// </summary>
public class ShootManager
{
		static float shotRate = 0.09f;
		static float shotTime;

		static Rigidbody[] shots;
		static int currentShoot;

		public static void Shoot (Rigidbody shootRigidbody, Transform fromPosition) {
	
			// The timer only advances while Shoot is being called. Adding shotRate instead of
			// resetting allows at most one shot per call and keeps the rate near one shot per 0.09
			// s.
			shotTime -= Time.deltaTime;

			if(shotTime < 0) {
				shotTime += shotRate;
				
				if(shots == null) {
					shots = new Rigidbody[20];
					for(int i=0; i<shots.Length; i++) shots[i] = null;
				}
				
						// The ring wraps, so the 21st shot reuses slot 0 and teleports that
						// projectile.
						if(currentShoot >= shots.Length)
						{
								currentShoot = 0;
						}
						
						// Each slot is instantiated once and activated, then reused for later
						// shots.
						if(shots[currentShoot] == null) 
						{
							shots[currentShoot] = (Rigidbody)GameObject.Instantiate(shootRigidbody);
							shots[currentShoot].gameObject.SetActive(true);
						}
						
						// Shots spawn 0.5 units ahead of and below the camera. Their speed is 50
						// along forward, tilted slightly up by 0.1.
						shots[currentShoot].transform.position = fromPosition.position + 0.5f*fromPosition.forward - 0.5f*fromPosition.up;
						shots[currentShoot].velocity = (fromPosition.forward + fromPosition.up * 0.1f)  * 50;
					   	currentShoot++;
			}
		}
}
