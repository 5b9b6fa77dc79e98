namespace com.cytanor.InputManager
{
	/// <summary>
	/// What every input class implements. The implements* calls tell which of the others work;
	/// implementsInputUpdate is the update interval in seconds, 0 for none.
	/// </summary>
	public interface GInputInterface
	{
		bool implementsInputConfig(string inputName);
		/// <summary>
		/// Applies newConfigString when it isn't null; returns the resulting config string.
		/// </summary>
		string InputConfig(string inputName, string newConfigString);
		bool implementsGetAxis(string inputName);
		float GetAxis(string inputName);
		bool implementsGetButton(string inputName);
		bool GetButton(string inputName);
		float implementsInputUpdate(string inputName);
		void InputUpdate(string inputName);
	}
}
