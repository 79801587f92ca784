// Stand-in for the FDT container runtime's callback interfaces (OEMFDTContainer.Runtime.Callbacks):
// only the members that the DTM container library calls or implements.
namespace OEMFDTContainer.Runtime.Callbacks
{
	/// <summary>
	/// A window of the frame that the runtime drives.
	/// </summary>
	public interface IEnvironmentWindow
	{
		object AddActiveXControl(string progID);
		void CloseWindow();
		void Resize(int height, int width);
		bool Sizable { get; set; }
	}

	/// <summary>
	/// A window of the frame that hosts a DTM's .NET user control.
	/// </summary>
	public interface IEnvironmentWindowEx
	{
		void AddControl(object control);
	}

	/// <summary>
	/// A modal dialog of the frame.
	/// </summary>
	public interface IEnvironmentDialog
	{
		void ShowModal();
	}

	/// <summary>
	/// Told by a window when the user closes it; handed in by the frame.
	/// </summary>
	public interface IEnvironmentWindowCallback
	{
		void CloseRequest(bool forced);
	}
}
