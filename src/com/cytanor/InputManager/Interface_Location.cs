/*
 * Location interface types: a base class plus altitude, latitude and longitude subclasses. Each
 * adds only a constructor to the base.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceLocation: GInputInterfaceBase, GInputInterface
	{
		public GInputInterfaceLocation() {}
	}

	public class GInputInterfaceLocationAltitude: GInputInterfaceLocation, GInputInterface
	{
		public GInputInterfaceLocationAltitude() {}
	}

	public class GInputInterfaceLocationLatitude: GInputInterfaceLocation, GInputInterface
	{
		public GInputInterfaceLocationLatitude() {}
	}
	
	public class GInputInterfaceLongitude: GInputInterfaceLocation, GInputInterface
	{
		public GInputInterfaceLongitude() {}
	}
}
