/*
 * Accelerometer Y axis. GetAxis refreshes the shared sample and normalizes its y component with
 * the base class rules. InputConfig applies any new settings and reports the config.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceAccelerationY : GInputInterfaceAcceleration, GInputInterface
	{
	    public GInputInterfaceAccelerationY()
	    {
	    }
	    
	    public bool implementsInputConfig(string inputName)
	    {
	        return true;
	    }
	    public string InputConfig(string inputName, string newConfigString)
	    {
	        if (newConfigString != null)
	        {
	        	InputConfig_Acceleration_Shared(inputName, newConfigString);
	        	InputConfig_AccelerationY_Shared(inputName, newConfigString);
	        }
	        // Trims the stored config to the type, mode and enabled keys, then merges it with
	        // "type=accely" and the current mode.
	        configString = GInputHelper.configExtract(configString, "type;mode;enabled");
	        string defaultsString = "type=accely;mode=" + mode;
	        return GInputHelper.configMerge(defaultsString, configString);
	    }
	    
	    public bool implementsGetAxis(string inputName)
	    {
	        return true;
	    }
	    public float GetAxis(string inputName)
	    {
	    	readSensors();
	        return GetAxis_Clamp_Shared(GInputInterfaceAcceleration.acceleration.y);
	    }
	}
}
