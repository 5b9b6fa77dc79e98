/*
 * Shared base for accelerometer axis inputs. It reads mode, center, span, threshold, filter and
 * deadzone from a config string. It maps a raw acceleration component to -1..1 around a center
 * that, depending on mode, jumps to follow the reading, drifts toward it, or stays fixed. The
 * acceleration sample is static, so the X, Y and Z subclasses share one reading, refreshed by
 * readSensors at most every 1/60 s.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceAcceleration : GInputInterfaceBase, GInputInterface
	{
	    protected int mode;
		protected float center;
		
		protected string configString = string.Empty;
		
		protected float span = 0.25f;
		protected float threshold = 0.1f;
		protected float filter = 0.0025f;
		protected float deadzone = 0.01f;
	    
	    protected static Vector3 acceleration = Vector3.zero;
	    protected static float readSensorsLapse = 1 / 60f, readSensorsLastTime = 0;
		
		protected void InputConfig_Acceleration_Shared(string inputName, string newConfigString)
	    {
	    	if (newConfigString != null)
	    	{
		    	configString = newConfigString;
		    	// Each current value is passed as the fallback for its key.
		    	mode = GInputHelper.configGetValueInt(newConfigString, "mode", mode);
		    	center = GInputHelper.configGetValueFloat(newConfigString, "center", center);
		    	span = GInputHelper.configGetValueFloat(newConfigString, "span", span);
		    	threshold = GInputHelper.configGetValueFloat(newConfigString, "threshold", threshold);
		    	filter = GInputHelper.configGetValueFloat(newConfigString, "filter", filter);
		    	deadzone = GInputHelper.configGetValueFloat(newConfigString, "deadzone", deadzone);
		    }
	    }

		protected void InputConfig_AccelerationX_Shared(string inputName, string newConfigString)
	    {
	    	if (newConfigString != null)
	    	{
	    	}
	    }

		protected void InputConfig_AccelerationY_Shared(string inputName, string newConfigString)
	    {
	    	if (newConfigString != null)
	    	{
	    	}
	    }

		protected void InputConfig_AccelerationZ_Shared(string inputName, string newConfigString)
	    {
	    	if (newConfigString != null)
	    	{
	    	}
	    }

		protected float GetAxis_Clamp_Shared(float value)
	    {
			switch(mode)
    		{
    			// Unknown modes fall through to mode 0.
    			default:
    			case 0: // fixed center
    				if (value > center + span + threshold)
			    	{
			    		// Example with center 0, span 0.25, threshold 0.1: a reading of 0.5
			    		// exceeds 0.35, so center becomes 0.25 and the result is 1.
			    		center = value - span;
			    	}
			    	if (value < center - span - threshold)
			    	{
			    		center = value + span;
			    	}
			    	value = (value - center) / span;
			    	if (value > 1)
			    	{
			    		return 1;
			    	}
			    	if (value < -1)
			    	{
			    		return -1;
			    	}
	    		break;
	    		case 1: // slow moving center
	    			// Moves the center 0.25% of the gap toward each reading with the default
	    			// filter.
	    			center = center * (1 - filter) + value * filter;
	    			value = (value - center) / span;
			    	if (value > 1)
			    	{
			    		return 1;
			    	}
			    	if (value < -1)
			    	{
			    		return -1;
			    	}
	    		break;
	    		case 2: // static center
	    			value = (value - center) / span;
			    	if (value > 1)
			    	{
			    		return 1;
			    	}
			    	if (value < -1)
			    	{
			    		return -1;
			    	}
	    		break;
	    	}
	    	// Results within ±0.01 (the default deadzone) become 0.
	    	if (value < deadzone && value > -deadzone)
	    	{
	    		value = 0;
	    	}
 			return value; 
 		}
 		
 		protected void readSensors()
	    {
	    	// Time.time is used, so the sample is not refreshed while time is scaled to 0.
	    	if (Time.time - readSensorsLastTime > readSensorsLapse)
	    	{
	    		readSensorsLastTime = Time.time;
	        	acceleration = Input.acceleration;
	        }
	    }
	}
}
