/*
 * A vertical multi-touch axis. It mirrors the horizontal class but maps the bound finger's y
 * across the screen height onto inputMin..inputMax, and InputConfig reports type touchy. GetAxis
 * still runs at most once per timeThreshold, registers the instance with horizontal set to false
 * and runs the shared touch pass first.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceMultiTouchY: GInputInterfaceMultiTouch, GInputInterface
	{
		public GInputInterfaceMultiTouchY() {}
		
		public bool implementsInputConfig (string inputName)
		{
			return true;
		}
		
		public string InputConfig (string inputName, string newConfigString)
		{
			if (newConfigString!=null)
			{
				InputConfig_Pointer_Shared(inputName, newConfigString);
				InputConfig_PointerY_Shared(inputName, newConfigString);
				
				InputConfig_MultiTouch_Shared(inputName, newConfigString);
				InputConfig_MultiTouchY_Shared(inputName, newConfigString);
			}
			
			// configuration extraction (to avoid losing user data)
			configString = GInputHelper.configExtract(configString, "type;mode;enabled");
			
			// set our own extracted configuration string
			string finalConfigString = "type=touchy;mode=" + mode;
			
			return GInputHelper.configMerge (finalConfigString, configString);
		}
		
		public bool implementsGetAxis (string inputName)
		{
			return true;
		}
		
		public float GetAxis (string inputName)
		{
			// lock on timeThreshold
			if (Time.time-lastTime > timeThreshold)
				{ lastTime = Time.time; }
			else
				{ return lastPos * lastPosMultiplier; }
			
			registerInstance(inputName, false);
			GInputInterfaceMultiTouch.analyzeInputTouches();
			
			
			if (isActive)
			{
				// Example: with inputMin 0 and inputMax 10, y=270 on a screen 1080 high gives 10 *
				// 0.25 = 2.5.
				float pos = inputMin + (inputMax-inputMin) * fingerPosition.y / Screen.height;
				// Sets the reference position only on the first active call after a release.
				if (!wasActive)
				{
					setBegin(pos, false);
				}
				if (startedInsideArea)
				{
					shared_setMove(pos, false);
				}
				else
				{
					setEnd();
				}
				
				wasActive = true;
			}
			else
			{
				setEnd();
			}
			
			shared_applyClamp();		// we always need the clamping
			
			return lastPos * lastPosMultiplier;
		}
		
		protected void setBegin(float pos, bool horizontal)
		{
			lastReferencePos = pos;
			startedInsideArea = true;
		}
		
		protected void setEnd()
		{
			// When zeroWhenReleased is off, the axis keeps its last value after the finger lifts.
			if (zeroWhenReleased)
			{
				lastPos = 0.0f;
			}
			wasActive = false;
		}
	}
}
