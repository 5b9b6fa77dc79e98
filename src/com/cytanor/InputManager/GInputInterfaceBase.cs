namespace com.cytanor.InputManager
{
	/// <summary>
	/// Answers "not implemented" to every call; each input class re-implements GInputInterface
	/// with its own public members.
	/// </summary>
	public class GInputInterfaceBase : GInputInterface
	{
		public bool implementsInputConfig(string inputName) { return false; }
		public string InputConfig(string inputName, string newConfigString) { return null; }
		public bool implementsGetAxis(string inputName) { return false; }
		public float GetAxis(string inputName) { return 0; }
		public bool implementsGetButton(string inputName) { return false; }
		public bool GetButton(string inputName) { return false; }
		public float implementsInputUpdate(string inputName) { return 0; }
		public void InputUpdate(string inputName) {}
	}
}
