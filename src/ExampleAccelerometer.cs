/*
 * Shows the three accelerometer axis pairs from GInput as text on this object's GUIText, each
 * value rounded to two decimals, and quits when escape is pressed.
 */
using UnityEngine;

using com.cytanor.InputManager;

public class ExampleAccelerometer : MonoBehaviour
{
	/// <summary>
	/// Rounds to two decimal places by scaling, rounding and scaling back; for example, 1.2345
	/// becomes 123.45, rounds to 123, and prints as 1.23.
	/// </summary>
	protected string TwoDecimals (float val)
	{
			return (Mathf.Round(val * 100) / 100).ToString();
	}

	void Update ()
	{
		// Objects without a GUIText skip the display but still react to escape.
		if (gameObject.guiText != null)
		gameObject.guiText.text =
"ACCELEROMETER INPUT TEST\n\n" +
"Accelerometer interface 1, with mode = 0,\n" +
"when axis exits from clamp, clamp follows:\n" +
"(" + TwoDecimals(GInput.GetAxis("AccelX1")) + ", " + TwoDecimals(GInput.GetAxis("AccelY1")) + ")\n\n" +
"Accelerometer interface 2, with mode = 1,\n" +
"center follows clamp with lowpass filter:\n" +
"(" + TwoDecimals(GInput.GetAxis("AccelX2")) + ", " + TwoDecimals(GInput.GetAxis("AccelY2")) + ")\n\n" +
"Accelerometer interface 3, with mode = 2,\n" +
"center is fixed and does not follow clamp:\n" +
"(" + TwoDecimals(GInput.GetAxis("AccelX3")) + ", " + TwoDecimals(GInput.GetAxis("AccelY3")) + ")\n\n" +
"This test shows 3 different types of\n" +
"accelerometer handling. You MUST run\n" +
"THIS EXAMPLE on a device WITH\n" +
"ACCELEROMETER support. Each\n" +
"one of the axes is linked to a interface\n\n" +
"Interface 1 is the first diagram,\n" +
"on the left, interface 2 is the 2nd,\n" +
"and interface 3 is the one on the right.\n" +
"Each one with a different kind of filter.\n\n" +
"Watch each one separately to check\n" +
"what kind of filtering suits to more to you!";


	if(GInput.GetKeyDown("escape")) Application.Quit();
	}
}
