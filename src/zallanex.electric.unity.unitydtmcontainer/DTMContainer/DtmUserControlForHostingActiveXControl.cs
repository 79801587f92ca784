using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.ActiveX;
using OEMFDTContainer.Runtime.Callbacks;

namespace Zallanex.Electric.Unity.UnityDtmUserControlLibray
{
	/// <summary>
	/// Summary description for DtmUserControlForHostingActiveXControl.
	/// </summary>
	public class DtmUserControlForHostingActiveXControl : System.Windows.Forms.UserControl
	{
		// Make class usable for generic, non DTM-specific ActiveX controls;
		// the class to use to host DTM-ActiveX-TypeLibraries (which we link as Assembly)
		// must always be derived from ActiveXHost; so we must reference ActiveXHost in here
		// which -again- means that this assembly has a reference to the ActiveX-TypeLibrary
		#region Local classes

		internal class DTMActiveXHost : OEMFDTContainer.Runtime.ActiveX.ActiveXHost
		{
			public DTMActiveXHost(string guid) : base(guid) {}
		}
		#endregion  // Local classes

		#region Members
		private DTMActiveXHost				m_activeXHost = null;
		private System.Drawing.Size			m_initialSizeOfactiveXControl;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel m_activeXPanel;
		#endregion  // Members

		#region Construction and Destruction
		/// <summary>
		/// Constructor
		/// </summary>
		public DtmUserControlForHostingActiveXControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The host is disposed first, even when disposing is false. A second call does
			// nothing.
			DisposeActiveXHost();

			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Methods
        /// <summary>
        /// Creates an ActiveXHost-derived wrapper-class for the DTM's ActiveX-object
        /// and places this wrapper-object as a child-control onto this control's panel,
        /// docked to fill it, so that the DTM-ActiveX-object is embedded in this control.
        /// The initial size of the ActiveX-object (plus the space around the panel)
        /// is remembered and can be queried with GetInitialActiveXControlSize().
        /// </summary>
        /// <param name="progID">The ProgID of the ActiveX control to host.</param>
        /// <returns>The ActiveX-object embedded in this control.</returns>
		public object AddActiveXControl(string progID)
		{
			SuspendLayout();
            // Size of this control = size of ActiveXHost; size of ActiveXHost = size of panel; size of panel = size of control
            // We need to remember the size of the ActiveX-Control, including all that it has implemented on 'top' of us - so
            // that it immediately paints 'right' again once size-changes are being asked for.
            // --> the sizes of all has to be the same
			Size sizeDiff = this.Size - m_activeXPanel.Size;

			// Create the ActiveXHost
			Type ctrlType  = Type.GetTypeFromProgID(progID);
			// Hier muss die GUID der derived - Klasse
			string CtrlGuid = ctrlType.GUID.ToString();
			
			m_activeXHost = new DTMActiveXHost(CtrlGuid);
			// The TabIndex and the panel insertion happen between BeginInit and EndInit, so the
			// ActiveX object is created with the host already parented.
			m_activeXHost.BeginInit();
			m_activeXHost.TabIndex = 0;

			m_activeXPanel.Controls.AddRange(new Control[] { m_activeXHost });
			m_activeXHost.EndInit();

			// We must remember & honour (cf. ResizeActiveXControl()) the original size of the DTM-ActiveX-
			// control itself - such that it can paint correctly when it gets unhidden.
			m_initialSizeOfactiveXControl = new Size( 
				m_activeXHost.Size.Width,
				m_activeXHost.Size.Height);
			m_activeXHost.Dock = DockStyle.Fill;

            // After this, the remembered size is the size this whole control needs, not just the
            // ActiveX object.
            m_initialSizeOfactiveXControl += sizeDiff;
			ResumeLayout();
			return m_activeXHost.GetOcx();
            
		}

		/// <summary>
		/// Disposes the hosted ActiveX control.
		/// </summary>
		public void CloseWindowRequested()
		{
			DisposeActiveXHost();
		}

		/// <summary>
		/// Queries the size, as we want the wrapper-window to appear, its size
		/// as requested by the ActiveX
		/// </summary>
		public void GetInitialActiveXControlSize(out int lHeight, out int lWidth)
		{
			// Returns 0 and 0 until AddActiveXControl has run.
			lHeight = m_initialSizeOfactiveXControl.Height;
			lWidth	= m_initialSizeOfactiveXControl.Width;
		}

		/// <summary>
		/// Sets the new size for the container - when some event
		/// causes the window to get resized : s it will get painted
		/// correctly.
		/// 
		/// Does NOT really resize the ActiveX-Control -
		///        its native size is predefined by the DTM itself and may
		///        not be changed at runtime. 
		///        THIS method resizes the panel of this control.
		///        Due to the "DOCK"-instantiation (DockStyle.Fill) the
		///        embedded ActiveX-Control is resized automatically to fill
		///        the panel.
		/// </summary>
		/// <param name="iHeight">iHeight/iWidth name the NEW SIZE OF THE PANEL</param>
		/// <param name="iWidth"></param>
		public void ResizeActiveXControl(int iHeight, int iWidth)
		{
            // Use '=' rather than '+=' -- ParentForm must correctly save the old size.
			m_activeXPanel.Height = iHeight;
			// Only the panel is sized. The host follows it through DockStyle.Fill. Note that
			// height comes before width.
			m_activeXPanel.Width = iWidth;
		}

		/// <summary>
		/// Returns the ActiveX-OCX
		/// </summary>
		public object GetActiveXControl()
		{
			// Null before AddActiveXControl and after CloseWindowRequested or Dispose.
			if (m_activeXHost == null)
				return null;
			else
				return m_activeXHost.GetOcx();
		}

		/// <summary>
		/// Not required for activeXHost - test purposes
		/// </summary>
		public void Test()
		{
			if (m_activeXHost == null)
				return;
			m_activeXHost.Focus();
			m_activeXHost.GetOcx();
		}
		#endregion

		#region Internal methods

		private void DisposeActiveXHost()
		{
			if (m_activeXHost != null)
			{
				m_activeXHost.Dispose();
				m_activeXHost = null;
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_activeXPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// m_activeXPanel
			// 
			this.m_activeXPanel.AutoScroll = true;
			this.m_activeXPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_activeXPanel.Location = new System.Drawing.Point(0, 0);
			this.m_activeXPanel.Name = "m_activeXPanel";
			this.m_activeXPanel.Size = new System.Drawing.Size(150, 150);
			this.m_activeXPanel.TabIndex = 0;
			// 
			// DtmUserControlForHostingActiveXControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_activeXPanel);
			this.Name = "DtmUserControlForHostingActiveXControl";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
