/*
 * Hosts a COM ActiveX control, looked up by ProgID, in a window that the environment drives
 * through IEnvironmentWindow. AddActiveXControl creates the host on the panel and sizes the window
 * to the control. Non-modal windows are shown there, and modal ones through ShowModal. A user
 * close is held cancelled until the environment callback accepts it. An environment CloseWindow
 * sets m_closeRequested first, so the Closing handler lets that close through without calling
 * back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.ActiveX;
using OEMFDTContainer.Runtime.Callbacks;
using System.Resources;


namespace Zallanex.Electric.Unity.UnityDtmUserControlLibray
{
	/// <summary>
	/// Summary description for ActiveXHostWindow.
	/// </summary>
	public class DtmFormForHostingActiveXControl: System.Windows.Forms.Form, IEnvironmentDialog, IEnvironmentWindow
	{
		#region Members
		private System.ComponentModel.Container components = null;
		private string m_dtmID = null;
		private string m_caption = null;
		private bool m_sizable = false;
		private IEnvironmentWindowCallback m_callback = null;
		private System.Windows.Forms.Panel m_activeXPanel;
		private DTMActiveXHost m_activeXHost = null;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Set while a close is in progress. Both the Closing handler and CloseWindow return early
		/// while it is set.
		/// </summary>
		bool m_closeRequested = false;
		/// <summary>
		/// Modal windows are not shown by AddActiveXControl and are closed by setting DialogResult;
		/// others are shown there and closed with Close.
		/// </summary>
		bool m_modalDialog = false;
		#endregion  // Members

		internal class DTMActiveXHost : ActiveXHost
		{
			public DTMActiveXHost(string guid) : base(guid) {}
		}


		#region Construction and Destruction
		/// <summary>
		/// Creates a new instance of the DtmFormForHostingActiveXControl class
		/// </summary>
		/// <param name="dtmID">The ID of the DTM</param>
		/// <param name="caption">The caption of the window</param>
		/// <param name="sizable">Indicates whether the user can resize the window</param>
		/// <param name="callback">The callback to notify when the window is to close</param>
		public DtmFormForHostingActiveXControl(string dtmID, string caption, bool sizable, IEnvironmentWindowCallback callback, bool modalDialog)
		{
			m_dtmID = dtmID;
			m_caption = caption;
			m_sizable = sizable;
			m_callback = callback;
			m_modalDialog = modalDialog;

			InitializeComponent();
			this.Text = m_caption;
   		}

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the ActiveX host whether or not disposing is true.
			DisposeActiveXHost();
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DtmFormForHostingActiveXControl));
			this.m_activeXPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.m_activeXPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_activeXPanel
			// 
			this.m_activeXPanel.AutoScroll = true;
			this.m_activeXPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                         this.label1});
			this.m_activeXPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_activeXPanel.Location = new System.Drawing.Point(0, 0);
			this.m_activeXPanel.Name = "m_activeXPanel";
			this.m_activeXPanel.Size = new System.Drawing.Size(217, 108);
			this.m_activeXPanel.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(195, 88);
			this.label1.TabIndex = 0;
			this.label1.Text = "*********************************** Don\'t resize this window.  Resizing results to i" +
				"ncorrect default size of non-resizable DTM-ActiveX controls !!! ***********************************";
			this.label1.Visible = false;
			// 
			// DtmFormForHostingActiveXControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(217, 108);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                         this.m_activeXPanel});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActiveXHostWindow";
			this.ShowInTaskbar = false;
			this.Text = "frmActiveXWindow";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmActiveXWindow_Closing);
			this.m_activeXPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region Event handlers
		private void frmActiveXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_closeRequested)
				// Close has been cancelled already
				return;
			// The close stays cancelled unless CloseWindow clears it after the environment
			// accepted the request.
			e.Cancel = true;
			try
			{
				m_closeRequested = true;
				// This will close all DTMs
				CloseWindow(false,ref e);
			}
			catch (Exception ex)
			{
				// If the environment throws, the user chooses: Yes repeats the request with forced
				// set to true, and No leaves the close cancelled.
				DialogResult result = MessageBox.Show(this,
					string.Format("{0}\n{1}", ex.Message, LoadString("frmActiveX001")),
					LoadString("frmActiveX002"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Stop,
					MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					CloseWindow(true,ref e);
				}
			}
			finally
			{
				// Cleared in every outcome, so a later close attempt runs the full sequence again.
				m_closeRequested = false;
			}
		}
		#endregion

		#region IEnvironmentWindow Members

		object IEnvironmentWindow.AddActiveXControl(string progID)
		{
			SuspendLayout();
			// Space the form takes beyond the panel. For example, a form of 227x142 and a panel of
			// 217x108 give 10x34, which is added to the control's size below.
			Size sizeDiff = this.Size - m_activeXPanel.Size;

			Type ctrlType  = Type.GetTypeFromProgID(progID);
			string CtrlGuid = ctrlType.GUID.ToString();
			
			m_activeXHost = new DTMActiveXHost(CtrlGuid);
			m_activeXHost.BeginInit();
			m_activeXHost.TabIndex = 0;

			m_activeXPanel.Controls.AddRange(new Control[] { m_activeXHost });
			m_activeXHost.EndInit();

			// Read after EndInit and before docking, because Dock = Fill would replace the
			// control's own size with the panel's. A 300x200 control with a 10x34 difference gives
			// a client size of 310x234.
			Size ctrlSize = new Size( 
				m_activeXHost.Size.Width,
				m_activeXHost.Size.Height);
			m_activeXHost.Dock = DockStyle.Fill;
            this.ClientSize = ctrlSize + sizeDiff;
            SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, !m_sizable);
			this.FormBorderStyle = m_sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;

			// If the form is modal, disable maximize and minimize
			if (m_modalDialog)
			{
				MaximizeBox = false;
				MinimizeBox = false;
			}
			else
			{
				MaximizeBox = m_sizable;
				MinimizeBox = m_sizable;
			}
			ResumeLayout();

			if (!m_modalDialog)
			{
				base.Show();
		
			}
			if (m_sizable) 
			{
				// Applies the computed size again after the window is shown, only for sizable
				// windows.
				this.ClientSize = ctrlSize + sizeDiff;
			}
			return m_activeXHost.GetOcx();
		}


		void IEnvironmentWindow.CloseWindow()
		{
			if (m_closeRequested)
				// Close has been cancelled already
				return;

			m_closeRequested = true;
			if (m_modalDialog)
			{
				// Setting DialogResult ends ShowDialog, and the flag set above lets the Closing
				// handler pass the close through.
				DialogResult = System.Windows.Forms.DialogResult.OK;
			}
			else
			{
				Close();
			}
		}

		void IEnvironmentWindow.Resize(int height, int width)
		{
			// Sets the outer window size; the arguments come height first.
			this.Height = height;
			this.Width = width;
		}

		bool IEnvironmentWindow.Sizable
		{
			get
			{
				return m_sizable;
			}
			set
			{
				m_sizable = value;
			}
		}

		#endregion

		public void ShowModal()
		{
			try
			{
				this.ShowDialog(this.Owner);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message+" "+e.Source);
				throw (e);
			}
		}

		internal static string LoadString(string resId)
		{
			// Builds a new ResourceManager on each call; the user-control form reads the same
			// strings through this method.
			return new ResourceManager(typeof(DtmFormForHostingActiveXControl)).GetString(resId);
		}
		#region Internal methods
		private void CloseWindow(bool forced, ref System.ComponentModel.CancelEventArgs e)
		{
			// Call back Environment
			m_callback.CloseRequest(forced);
			// Reached only if CloseRequest returned without throwing.
			e.Cancel = false;
		
			DisposeActiveXHost();
		}

		private void DisposeActiveXHost()
		{
			if (m_activeXHost != null)
			{
				m_activeXHost.Dispose();
				m_activeXHost = null;
			}
		}
		#endregion

	}
}
