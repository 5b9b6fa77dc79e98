/*
 * Gyroscope interface types: a base class and W, X, Y and Z subclasses. Each adds only a
 * constructor to what it inherits.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceGyro: GInputInterfaceBase, GInputInterface
	{
		public GInputInterfaceGyro() {}
	}

	public class GInputInterfaceGyroW: GInputInterfaceGyro, GInputInterface
	{
		public GInputInterfaceGyroW() {}
	}

	public class GInputInterfaceGyroX: GInputInterfaceGyro, GInputInterface
	{
		public GInputInterfaceGyroX() {}
	}

	public class GInputInterfaceGyroY: GInputInterfaceGyro, GInputInterface
	{
		public GInputInterfaceGyroY() {}
	}

	public class GInputInterfaceGyroZ: GInputInterfaceGyro, GInputInterface
	{
		public GInputInterfaceGyroZ() {}
	}
}
