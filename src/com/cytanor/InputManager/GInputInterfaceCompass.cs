/*
 * A compass interface that adds only a constructor to its base class.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceCompass: GInputInterfaceBase, GInputInterface
	{
		public GInputInterfaceCompass() {}
	}
}
