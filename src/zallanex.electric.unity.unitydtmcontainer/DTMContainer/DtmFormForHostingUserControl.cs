/*
 * Hosts a UserControl passed in by the environment inside a window. AddControl docks the control
 * into the panel, sizes the window around it and shows it at once. The ActiveX entry point of
 * IEnvironmentWindow always throws here. A user close waits for the environment callback. An
 * environment CloseWindow sets m_closeRequested, so the Closing handler lets that close through
 * without calling back.
 */
namespace Zallanex.Electric.Unity.UnityDtmUserControlLibray {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using OEMFDTContainer.Runtime;
	using OEMFDTContainer.Runtime.ActiveX;
	using OEMFDTContainer.Runtime.Callbacks;
	using System.Resources;
	
	/// <summary>
	/// Summary description for DtmFormForHostingUserControl.
	/// </summary>
	public class DtmFormForHostingUserControl : System.Windows.Forms.Form, IEnvironmentWindowEx, IEnvironmentWindow {
		
		private System.ComponentModel.Container components = null;
		private string m_dtmID;
		private string m_caption;
		private bool m_sizable;
		private IEnvironmentWindowCallback m_callback;
		private System.Windows.Forms.Panel m_activeXPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.UserControl m_userControl;
		/// <summary>
		/// Set during a close, so re-entrant Closing events and environment-initiated closes skip
		/// the callback.
		/// </summary>
		private bool m_closeRequested = false;
		
		public DtmFormForHostingUserControl(string dtmID, string caption, bool sizable, IEnvironmentWindowCallback callback) {
			m_dtmID = dtmID;
			m_caption = caption;
			m_sizable = sizable;
			m_callback = callback;
			InitializeComponent();
			this.Text = m_caption;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DtmFormForHostingUserControl));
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
			this.m_activeXPanel.Size = new System.Drawing.Size(204, 102);
			this.m_activeXPanel.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(183, 83);
			this.label1.TabIndex = 0;
			this.label1.Text = "*********************************** Don\'t resize this window.  Resizing results to i" +
				"ncorrect default size of non-resizable DTM-ActiveX controls !!! ***********************************";
			this.label1.Visible = false;
			// 
			// DtmFormForHostingUserControl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(204, 102);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.m_activeXPanel});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DtmFormForHostingUserControl";
			this.Text = "frmActiveXWindow";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmActiveXWindow_Closing);
			this.m_activeXPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
#endregion
		void OEMFDTContainer.Runtime.Callbacks.IEnvironmentWindowEx.AddControl(object control) {
		    this.m_activeXPanel.SuspendLayout(); this.SuspendLayout();
		    // Outer form size minus panel size, added below to the control's size to give the new
		    // outer size. For example, 10x34 and a 300x200 control give 310x234.
		    System.Drawing.Size sizeDiff = this.Size - this.m_activeXPanel.Size;
		    // The argument must be a UserControl; any other object makes this cast throw.
		    this.m_userControl = ((System.Windows.Forms.UserControl) control);
		    // Taken before Dock = Fill, which would stretch the control to the panel.
		    System.Drawing.Size ctrlSize = new System.Drawing.Size(this.m_userControl.Size.Width, this.m_userControl.Size.Height);
			this.m_userControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SetStyle(System.Windows.Forms.ControlStyles.FixedWidth | System.Windows.Forms.ControlStyles.FixedHeight, !this.m_sizable);
			this.FormBorderStyle = (this.m_sizable ? System.Windows.Forms.FormBorderStyle.Sizable : System.Windows.Forms.FormBorderStyle.FixedSingle);
			// Maximize and minimize are offered only for sizable windows, since this form has no
			// modal mode.
			this.MaximizeBox = this.m_sizable;
			this.MinimizeBox = this.m_sizable;
			this.m_activeXPanel.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_userControl});
			this.Size = (ctrlSize + sizeDiff);
			this.m_activeXPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.Show();
			if (m_sizable) {
			    // Sizable windows get the computed size applied again after Show.
			    this.Size = ctrlSize + sizeDiff;
			}
		}
		object OEMFDTContainer.Runtime.Callbacks.IEnvironmentWindow.AddActiveXControl(string progID) {
			// In order to make this function here we need to map Com-Objects to Controls by moving this code to the OEMFDTDTMEditor.
			throw new System.InvalidOperationException("SHOULD NOT BE USED");   
		}
		void OEMFDTContainer.Runtime.Callbacks.IEnvironmentWindow.CloseWindow() {
			if (m_closeRequested)
				// Close has been cancelled already
				return;
			m_closeRequested = true;
			// Close raises the Closing handler, which returns at once because the flag is already
			// set.
			Close();
		}
		void OEMFDTContainer.Runtime.Callbacks.IEnvironmentWindow.Resize(int height, int width) {
			this.Height = height;
			this.Width = width;
		}
		bool OEMFDTContainer.Runtime.Callbacks.IEnvironmentWindow.Sizable {
			get {
				return m_sizable;
			}
			set {
				m_sizable = value;
			}
		}
		private void frmActiveXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if (m_closeRequested) {
				// Close has been cancelled already
				return;
			}
			e.Cancel = true;
			try {
				m_closeRequested = true;
				// This will close all DTMs
				this.m_callback.CloseRequest(false);
				// Reached only if the environment accepted the close; the hosted control is then
				// disposed and released.
				e.Cancel = false;
				if (this.m_userControl != null) {
					this.m_userControl.Dispose();
					this.m_userControl = null;
				}
			}
			catch (Exception ex) {
				System.Text.StringBuilder message = new System.Text.StringBuilder(ex.Message).Append("\n").Append(LoadString("frmActiveX001"));
				// Yes forces the close and disposes the control, and No leaves the close
				// cancelled.
				DialogResult result = MessageBox.Show(this, message.ToString(), LoadString("frmActiveX002"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes) {
					this.m_callback.CloseRequest(true);
					e.Cancel = false;
					if (this.m_userControl != null) {
						this.m_userControl.Dispose();
						this.m_userControl = null;
					}
				}
			}
			finally {
				// Cleared in every outcome, so the next close attempt goes through the full
				// sequence.
				m_closeRequested = false;
			}
		}
		internal static string LoadString(string resId) {
			// Shares the ActiveX form's resource strings.
			return DtmFormForHostingActiveXControl.LoadString(resId);
		}
	}
}
