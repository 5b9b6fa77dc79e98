/*
 * Subclass of GInput named Input, adding only an empty constructor.
 */
using UnityEngine;

namespace com.cytanor.InputManager.Override
{
	public class Input : GInput 
	{	
	    public Input()
	    {
	    }
	}
}
