/*
 * Assigns touch fingers to registered multi-touch axis interfaces through shared static tables. An
 * instance registers on its first GetAxis call and takes an id into a fixed 50-slot array.
 * analyzeInputTouches, limited to one pass per 1/60 s of Time.time, walks the current touches: it
 * reads GInputMultiTouchEmulator in the editor and Input otherwise. Each new finger is bound to
 * the highest-priority inactive instance whose area contains the finger's start point, and its
 * later positions are forwarded to that instance. Fingers missing from a pass are released, which
 * deactivates their instance; a named pair instance mirrors the same activation, finger id and
 * position.
 */
using UnityEngine;
using System;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceMultiTouch: GInputInterfacePointer, GInputInterface
	{
		/// <summary>
		/// Chosen once, when the class initialises, from Application.isEditor.
		/// </summary>
		static protected bool useEmulatorInternal = Application.isEditor;
		
		/// <summary>
		/// Starts at -1, so the first registered id is 0; every registration increments it,
		/// including registrations beyond capacity.
		/// </summary>
		static protected int instancesCount = -1;
		static protected GInputInterfaceMultiTouch[] instances = null;
		/// <summary>
		/// Sizes the instance array and both finger tables, so finger ids index arrays of this
		/// length too.
		/// </summary>
		static protected int maxInstances = 50;
		static protected float analyzeInputLapse = 1.0f/60.0f;
		/// <summary>
		/// The Time.time of the last analysis pass; it is compared with analyzeInputLapse to skip
		/// passes that come too soon.
		/// </summary>
		static protected float analyzeInputLastTime = 0.0f;
		/// <summary>
		/// Maps a finger id to an instance index. A value of -1 means the finger is unbound. A
		/// value of -2 means the finger touched but no instance matched, and it stays -2 until
		/// release, so that finger is never bound later even if it moves into an area.
		/// </summary>
		static protected int[] inputFingerIds = null;
		/// <summary>
		/// Records the pass time at which each finger was last seen; an older stamp marks the
		/// finger as released.
		/// </summary>
		static protected float[] inputFingerIdsLastUpdate = null;
		/// <summary>
		/// The highest finger id seen so far; it bounds the release loop.
		/// </summary>
		static protected int maxFingerId = -1;
		
		/// <summary>
		/// Stays -1 until registerInstance runs, and is then kept for the instance's lifetime.
		/// </summary>
		protected int id = -1;
		protected string touchName;
		protected bool isHorizontal = true;
		protected int fingerId = -1;
		protected Vector2 fingerPosition = Vector2.zero;
		
		protected string touchPairName;
		protected string lastPairName;
		protected GInputInterfaceMultiTouch touchPair;
		
		public GInputInterfaceMultiTouch() {}
		
		/// <summary>
		/// Runs on every start, move and release. If the pair name changed since the last call, it
		/// deactivates and drops the old pair. If no pair is set, it looks one up by name, so a
		/// pair that registers later is found on a later call.
		/// </summary>
		protected void rebindPair ()
		{
			// check if the name changed
			if (lastPairName != null)
			{
				if (!lastPairName.Equals(touchPairName) && touchPair != null)
				{
					touchPair.isActive = false;
					touchPair = null;
				}
			}
			
			if (touchPairName == null) { touchPair = null; }
			if ((touchPair == null) && (touchPairName != null))
			{
				// go look for a name
				touchPair = getInstanceByName(touchPairName);
			}
			
			lastPairName = touchPairName;
		}
		
		/// InputConfig_MultiTouch_Shared() receives the config string with type=multitouch
		protected void InputConfig_MultiTouch_Shared (string inputName, string newConfigString)
		{
			if (newConfigString!=null)
			{
				configString = newConfigString;
				
				// A missing pair key keeps the current name, and an empty value clears the
				// pairing.
				touchPairName = GInputHelper.configGetValueString(newConfigString, "pair", touchPairName);
				if ((touchPairName != null) && (touchPairName.Length == 0)) { touchPairName = null; }
				
				rebindPair();
			}
		}
		
		/// InputConfig_MultiTouchX_Shared() receives the config string with type=multitouchx
		protected void InputConfig_MultiTouchX_Shared (string inputName, string newConfigString)
		{
			if (newConfigString!=null)
			{
			}
		}
		
		/// InputConfig_MultiTouchY_Shared() receives the config string with type=multitouchy
		protected void InputConfig_MultiTouchY_Shared (string inputName, string newConfigString)
		{
			if (newConfigString!=null)
			{
			}
		}
		
		
		
		/// <summary>
		/// Returns false if the instance is already registered or no slot is left. An instance
		/// whose id reaches maxInstances keeps that id but never gets a slot, so it is never bound
		/// to a finger, and the id check stops it retrying.
		/// </summary>
		protected bool registerInstance (string inputName, bool horizontal)
		{
			if (id>=0) { return false; }	// already registered
			
			if (instances==null)
			{
				instances = new GInputInterfaceMultiTouch[maxInstances];
			}
			
			id = ++instancesCount;
			
			touchName = inputName;
			isHorizontal = horizontal;
			
			if (id<maxInstances)
			{
				instances[id] = this;
			}
			else
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// A linear search returning the first registered instance whose touchName equals the given
		/// name; a pair is found only after its partner has registered.
		/// </summary>
		protected static GInputInterfaceMultiTouch getInstanceByName (string instanceName)
		{
			// sanity
			if (instances==null) { return null; }
			if (instanceName==null) { return null; }
			
			for (int i=0; i<instances.Length; i++)
			{
				if (instances[i]!=null)
				{
					if (instanceName.Equals(instances[i].touchName))
					{
						return instances[i];
					}
				}
			}
			return null;
		}
		
		
		/// <summary>
		/// Picks the inactive instance with the highest priority whose area contains the point. The
		/// comparison is strict, so on equal priority the lowest index wins, and an instance at
		/// LOWEST_PRIORITY is never picked. Example: free instances 0 and 1 with priorities 1 and 3
		/// both contain the point, so 1 is returned; when nothing matches, the result is -2.
		/// </summary>
		protected static int findFreeInterfaceByPos (Vector2 position)
		{
			int bestPriority = LOWEST_PRIORITY;
			int retval = -2;
			for (int i=0; (i<=instancesCount) && (i<maxInstances); i++) {
				if (instances[i] != null) {
					if (!instances[i].isActive && instances[i].isPositionInside (position) && instances[i].priority > bestPriority) {
						bestPriority = instances[i].priority;
						retval = i;
					}
			
				}
			}
			return retval;
		}
		
		/// <summary>
		/// Normalises pixel coordinates by the screen size. The main axis is x when the instance is
		/// horizontal and y otherwise, and the other axis is checked only if its limits are set.
		/// Example: x=300 on a screen 1200 wide gives 0.25, which is inside when inputAreaMin &lt;=
		/// 0.25 &lt;= inputAreaMax.
		/// </summary>
		protected bool isPositionInside (Vector2 position)
		{
			bool retval = true;
			if (isHorizontal)
			{
				if (inputAreaMinMax) { retval &= ((position.x / Screen.width) >= inputAreaMin) && ((position.x / Screen.width) <= inputAreaMax); }
				if (inputAreaMinMaxOther) { retval &= ((position.y / Screen.height) >= inputAreaMinOther) && ((position.y / Screen.height) <= inputAreaMaxOther); }
			}
			else
			{
				if (inputAreaMinMax) { retval &= ((position.y / Screen.height) >= inputAreaMin) && ((position.y / Screen.height) <= inputAreaMax); }
				if (inputAreaMinMaxOther) { retval &= ((position.x / Screen.width) >= inputAreaMinOther) && ((position.x / Screen.width) <= inputAreaMaxOther); }
			}
			return retval;
		}
		
		
		/// <summary>
		/// Returns true only when a pass actually ran; a call within analyzeInputLapse of the last
		/// pass changes nothing.
		/// </summary>
		protected static bool analyzeInputTouches ()
		{
			if (Time.time - analyzeInputLastTime > analyzeInputLapse)
			{
				analyzeInputLastTime = Time.time;
				
				// init interfaces data
				if (inputFingerIds == null) { analyzeInputTouches_init(); }
				
				int fingerId;
				
				if (useEmulatorInternal)
				{
					for (int i=0; i<GInputMultiTouchEmulator.touchCount; i++)
					{
						GInputMultiTouchEmulatorTouch touchRef = GInputMultiTouchEmulator.GetTouch(i);
						fingerId = touchRef.fingerId;
						
						// The start step runs before the move step, so a new finger gets its
						// position in the same pass; if the start step sets -2, the move step is
						// skipped.
						if (inputFingerIds[fingerId] == -1) { analyzeInputTouches_start (fingerId, touchRef.position); }
						if (inputFingerIds[fingerId] >= 0) { analyzeInputTouches_move (fingerId, touchRef.position); }
						
						// Stamps the finger with this pass's time so the release loop below keeps
						// it bound.
						inputFingerIdsLastUpdate[fingerId] = analyzeInputLastTime;
					}
				}
				else
				{
					for (int i=0; i<Input.touchCount; i++)
					{
						Touch touchRef = Input.GetTouch(i);
						fingerId = touchRef.fingerId;
						
						if (inputFingerIds[fingerId] == -1) { analyzeInputTouches_start (fingerId, touchRef.position); }
						if (inputFingerIds[fingerId] >= 0) { analyzeInputTouches_move (fingerId, touchRef.position); }
						
						inputFingerIdsLastUpdate[fingerId] = analyzeInputLastTime;
					}
				}
				
				// Any bound or unmatched finger whose stamp is older than this pass has lifted.
				for (int i=0; i<=maxFingerId; i++)
				{
					if ((inputFingerIds[i] != -1) && (inputFingerIdsLastUpdate[i] < analyzeInputLastTime))
					{
						// finger has been released
						if ((inputFingerIds[i] >= 0) && (instances[inputFingerIds[i]] != null))
						{
							analyzeInputTouches_del(i);
						}
						// Resetting -2 as well lets a finger id that returns be matched again on
						// its next start.
						inputFingerIds[i] = -1;     // deactivate the finger id
					}
				}
				
				return true;
			}
			return false;
		}
		
		protected static void analyzeInputTouches_init()
		{
			inputFingerIds = new int[maxInstances];
			inputFingerIdsLastUpdate = new float[maxInstances];
			
			for (int i=0; i<maxInstances; i++) { inputFingerIds[i] = -1; }
			for (int i=0; i<maxInstances; i++) { inputFingerIdsLastUpdate[i] = 0.0f; }
		}
		
		/// <summary>
		/// Raises maxFingerId first so the release loop will later visit this finger. The pair is
		/// marked active with the same finger id.
		/// </summary>
		protected static void analyzeInputTouches_start(int fingerId, Vector2 position)
		{
			if (fingerId > maxFingerId) { maxFingerId = fingerId; }
			inputFingerIds[fingerId] = findFreeInterfaceByPos (position);
			if ((inputFingerIds[fingerId] >= 0) && (instances[inputFingerIds[fingerId]] != null))
			{
				instances[inputFingerIds[fingerId]].isActive = true;
				instances[inputFingerIds[fingerId]].fingerId = fingerId;
				
				// also apply the action to the pair
				instances[inputFingerIds[fingerId]].rebindPair();
				if (instances[inputFingerIds[fingerId]].touchPair != null)
				{
					instances[inputFingerIds[fingerId]].touchPair.isActive = true;
					instances[inputFingerIds[fingerId]].touchPair.fingerId = fingerId;
				}
			}
		}
		
		/// <summary>
		/// Copies the finger position to the bound instance and to its pair.
		/// </summary>
		protected static void analyzeInputTouches_move(int fingerId, Vector2 position)
		{
			if (instances[inputFingerIds[fingerId]] != null)
			{
				instances[inputFingerIds[fingerId]].fingerPosition = position;
				
				// also apply the action to the pair
				instances[inputFingerIds[fingerId]].rebindPair();
				if (instances[inputFingerIds[fingerId]].touchPair != null)
				{
					instances[inputFingerIds[fingerId]].touchPair.fingerPosition = position;
				}
			}
		}
		
		/// <summary>
		/// Only called for a finger with a valid instance index; it clears both the instance and
		/// its pair.
		/// </summary>
		protected static void analyzeInputTouches_del(int fingerId)
		{
			instances[inputFingerIds[fingerId]].isActive = false;
			instances[inputFingerIds[fingerId]].fingerId = -1;
			
			// also apply the action to the pair
			instances[inputFingerIds[fingerId]].rebindPair();
			if (instances[inputFingerIds[fingerId]].touchPair != null)
			{
				instances[inputFingerIds[fingerId]].touchPair.isActive = false;
				instances[inputFingerIds[fingerId]].touchPair.fingerId = -1;
			}
		}
	}
}
