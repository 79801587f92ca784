// Stand-in for the FDT container runtime's ActiveXHost (OEMFDTContainer.Runtime.ActiveX):
// System.Windows.Forms.AxHost does the hosting of the ActiveX control named by its CLSID.
namespace OEMFDTContainer.Runtime.ActiveX
{
	/// <summary>
	/// Hosts the ActiveX control of the given CLSID.
	/// </summary>
	public class ActiveXHost : System.Windows.Forms.AxHost
	{
		public ActiveXHost(string guid) : base(guid) {}
	}
}
