using System;
using System.Windows.Forms;
using OEMFDTContainer.Runtime.Callbacks;
using Zallanex.Electric.Unity.UnityDtmUserControlLibray;

namespace DtmContainerExample
{
	/// <summary>
	/// The frame's callback: writes each close request to the console.
	/// </summary>
	class ConsoleCallback : IEnvironmentWindowCallback
	{
		public void CloseRequest(bool forced)
		{
			Console.WriteLine("CloseRequest(forced: {0})", forced);
		}
	}

	/// <summary>
	/// Shows a DTM's window as a frame and the runtime do: a .NET user control,
	/// or the ActiveX control of the ProgID given as argument.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// ActiveX controls and Windows Forms need a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			ConsoleCallback callback = new ConsoleCallback();
			Form window;
			// With no argument a .NET user control is hosted; otherwise args[0] is taken as the
			// ProgID of an ActiveX control.
			if (args.Length == 0)
			{
				DtmFormForHostingUserControl userControlWindow = new DtmFormForHostingUserControl("ExampleDtm", "Example DTM", true, callback);
				((IEnvironmentWindowEx)userControlWindow).AddControl(new DtmUserControlForHostingUserControl());
				window = userControlWindow;
			}
			else
			{
				DtmFormForHostingActiveXControl activeXWindow = new DtmFormForHostingActiveXControl("ExampleDtm", "Example DTM", true, callback, false);
				((IEnvironmentWindow)activeXWindow).AddActiveXControl(args[0]);
				window = activeXWindow;
			}
			// Returns only once the window has closed.
			Application.Run(window);
		}
	}
}
