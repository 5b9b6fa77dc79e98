namespace com.cytanor.InputManager
{
	/// <summary>
	/// The source types that the axis and button inputs read: another GInput input, a Unity axis
	/// or button, or a key.
	/// </summary>
	public class InputSource
	{
		public const int SOURCE_TYPE_GINPUT = 0;
		public const int SOURCE_TYPE_UNITY = 1;
		public const int SOURCE_TYPE_KEY = 2;
	}
}
