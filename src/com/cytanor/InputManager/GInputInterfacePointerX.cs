namespace com.cytanor.InputManager
{
	using UnityEngine;

	/// <summary>
	/// Input interface class that enables translating horizontal pointer-based
	/// input (touch/mouse) to an absolute 'pointerx' input that tops between
	/// inputMin and inputMax (first config parameter) and is set to zero when
	/// the pointer is idle. The idle state is dependent on timeThreshold (second
	/// config parameter) that represents the time in seconds for the idle state
	/// to trigger.
	/// WARNING: This class only works when used along the vertical counterpart
	/// GInputInterfacePointerY. 'pointerx' and 'pointery' type inputs cannot be
	/// fullfilled on their own.
	/// WARNING: Is recommended not to add more than one 'pointerx' and one
	/// 'pointery' inputs bound to the same physical pointer input axis by adding
	/// same couple of interfaces of the same types to different GInput inputs.
	/// It' better to define one 'pointer' and let the GInputInterfacePointerX
	/// and GInputInterfacePointerY add many 'pointerx' and 'pointery' inputs that
	/// are derived from the configuration of the first 'pointer'.
	/// </summary>
	public class GInputInterfacePointerX : GInputInterfacePointer, GInputInterface
	{
		/// <summary>
		/// Cache of all class instances to enable activate/deactivate.
		/// </summary>
		protected static GInputInterfacePointerX[] instances;
		/// <summary>
		/// Unique ID of this instance.
		/// </summary>
		protected int id = -1;
		/// <summary>
		/// Last ID handed out to a registered instance.
		/// </summary>
		protected static int instancesCount = -1;
		/// <summary>
		/// Maximum number of instances that can be registered.
		/// </summary>
		protected static int maxInstances = 50;
		/// <summary>
		/// ID of the currently active instance.
		/// </summary>
		protected static int activeId = -1;
		/// <summary>
		/// Priority of the currently active instance.
		/// </summary>
		protected static int activeIdPriority = LOWEST_PRIORITY;

		/// <summary>
		/// Check if a new instance has been created and add it to instances.
		/// </summary>
		/// <returns><c>true</c> if instance has been registered, <c>false</c>.</returns>
		/// <param name="inputName">Input name.</param>
		private bool registerInstance(string inputName)
		{
			// An instance that already holds an id is never registered again, even when its id was
			// past maxInstances.
			if (id >= 0) {
				return false;
			}

			if (instances == null) {
				instances = new GInputInterfacePointerX[maxInstances];
			}

			// The counter advances even past maxInstances. Such an id is kept but never stored, so
			// another instance cannot reach this one through instances to take the pointer from
			// it.
			id = instancesCount = instancesCount + 1;
			if (id < maxInstances) {
				instances[id] = this;
			} else {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Implements <see cref="GInputInterface#implementsInputConfig"/>.
		/// </summary>
		public bool implementsInputConfig(string inputName)
		{
			return true;
		}

		/// <summary>
		/// Implements <see cref="GInputInterface#InputConfig"/>.
		/// </summary>
		public string InputConfig(string inputName, string newConfigString)
		{
			if (newConfigString != null) {
				InputConfig_Pointer_Shared(inputName, newConfigString);
				InputConfig_PointerX_Shared(inputName, newConfigString);
			}

			configString = GInputHelper.configExtract(configString, "type;mode;enabled");
			string myConfigString = "type=pointerx;mode=" + mode;
			return GInputHelper.configMerge(myConfigString, configString);
		}

		/// <summary>
		/// Implements <see cref="GInputInterface#implementsGetAxis"/>.
		/// </summary>
		public bool implementsGetAxis(string inputName)
		{
			return true;
		}

		/// <summary>
		/// Implements <see cref="GInputInterface#GetAxis"/>.
		/// </summary>
		public float GetAxis(string inputName)
		{
			// The pointer is read at most once per timeThreshold seconds. In between, the cached
			// lastPos is returned without registering, reading input or clamping. Time.time stops
			// while Time.timeScale is 0, so the value freezes during a pause.
			if (Time.time - lastTime > timeThreshold) {
				lastTime = Time.time;
			} else {
				return lastPos * lastPosMultiplier;
			}

			// register this class instance
			registerInstance(inputName);
			// handle activation state changes
			shared_setActiveState();

			// set lastPos to current input axis data only if isActive
			if (isActive) {
				// Maps the pointer's x from 0..Screen.width onto inputMin..inputMax. For example,
				// inputMin -1, inputMax 1, width 800 and x 200 give -1 + 2 * 200 / 800 = -0.5. A
				// pointer off screen gives values outside the range until clamped.
				float currentPos = inputMin + (inputMax - inputMin) *
									Input.mousePosition.x / Screen.width;

				// redefine reference pos only once when switching isActive = false to isActive = true
				if (!wasActive) {
					// begin
					setBegin(currentPos, true);
				}

				if (startedInsideArea) {
					shared_setMove(currentPos, true);
				} else {
					// end
					setEnd();
				}

				// Set even after a rejected start, so setBegin is not run again mid-drag. A drag
				// that began outside the area or lost on priority stays ignored until release.
				wasActive = true;

			} else {
				// end
				setEnd();
			}

			// performs clamping - important to be done outside isActive state
			shared_applyClamp();

			return lastPos * lastPosMultiplier;
		}

		/// <summary>
		/// Set lastRefencePos and make active only if this is the input state with the
		/// hightest priority.
		/// </summary>
		/// <param name="pos">Position on the input axis.</param>
		/// <param name="horizontal">A flag that indicates if the pointer position selected is the 'x' or 'y' coordinate.</param>
		protected void setBegin(float pos, bool horizontal)
		{
			lastReferencePos = pos;

			startedInsideArea = true;

			if (horizontal) {
				if (inputAreaMinMax) {
					// Area bounds are screen fractions, 0 at the left or bottom and 1 at the right
					// or top. The Other bounds test the cross axis.
					startedInsideArea = startedInsideArea &&
						(Input.mousePosition.x / Screen.width >= inputAreaMin
						&& Input.mousePosition.x / Screen.width <= inputAreaMax);
				}
				if (inputAreaMinMaxOther) {
					startedInsideArea = startedInsideArea &&
						(Input.mousePosition.y / Screen.height >= inputAreaMinOther
						&& Input.mousePosition.y / Screen.height <= inputAreaMaxOther);
				}
			} else {
				if (inputAreaMinMax) {
					startedInsideArea = startedInsideArea &&
						(Input.mousePosition.y / Screen.height >= inputAreaMin
						&& Input.mousePosition.y / Screen.height <= inputAreaMax);
				}
				if (inputAreaMinMaxOther) {
					startedInsideArea = startedInsideArea &&
						(Input.mousePosition.x / Screen.width >= inputAreaMinOther
						&& Input.mousePosition.x / Screen.width <= inputAreaMaxOther);
				}
			}

			if (startedInsideArea) {
				// The test is strictly greater, so on equal priority the current owner keeps the
				// pointer. Ownership is static per class, so X and Y instances compete separately.
				if (priority > activeIdPriority) {
					// release previously active instance
					if ((instances != null) && (activeId >= 0)
						&& (activeId < maxInstances) && (instances[activeId] != null)) {
						// The displaced owner sees startedInsideArea false on its next sample and
						// ends its drag.
						instances[activeId].startedInsideArea = false;
					}

					activeIdPriority = priority;
					activeId = id;
				} else {
					// does not have a high enough priority
					startedInsideArea = false;
				}
			}
		}

		/// <summary>
		/// Zero lastPos if zeroWhenReleased is set and deactivate current instace
		/// if currently active.
		/// </summary>
		protected void setEnd()
		{
			if (zeroWhenReleased) {
				lastPos = 0f;
			}

			wasActive = false;

			// Only the owner clears ownership, so an instance that ends does not free a pointer it
			// never held.
			if (activeId == id) {
				activeId = -1;
				activeIdPriority = LOWEST_PRIORITY;
			}
		}
	}
}
