using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OEMFDTContainer.Runtime.Callbacks;
using Xunit;
using Zallanex.Electric.Unity.UnityDtmUserControlLibray;

namespace DtmContainer.Tests
{
	/// <summary>
	/// The frame's callback: records each close request; refuses unforced ones when asked to.
	/// </summary>
	public class RecordingCallback : IEnvironmentWindowCallback
	{
		public List<bool> Requests = new List<bool>();
		public bool Refuse;

		public void CloseRequest(bool forced)
		{
			Requests.Add(forced);
			// Throwing is how the callback refuses; a forced request is never refused, so a forced
			// close always gets through.
			if (Refuse && !forced)
				throw new InvalidOperationException("DTM busy");
		}
	}

	public class DtmContainerTests
	{
		private static Form[] Windows(RecordingCallback callback)
		{
			return new Form[] {
				new DtmFormForHostingUserControl("dtm", "User control window", true, callback),
				new DtmFormForHostingActiveXControl("dtm", "ActiveX window", true, callback, false) };
		}

		[Fact]
		public void AddControlDocksTheControlAndShowsTheWindowWithTheBorderOfSizable()
		{
			foreach (bool sizable in new bool[] { true, false })
			{
				DtmFormForHostingUserControl window = new DtmFormForHostingUserControl("dtm", "Device", sizable, new RecordingCallback());
				DtmUserControlForHostingUserControl control = new DtmUserControlForHostingUserControl();
				// Taken before AddControl, because docking with Fill resizes the control to the
				// window.
				System.Drawing.Size controlSize = control.Size;
				((IEnvironmentWindowEx)window).AddControl(control);

				Assert.Equal("Dtm User Control", control.Controls[0].Text);
				Assert.Same(window, control.FindForm());
				Assert.Equal(DockStyle.Fill, control.Dock);
				Assert.True(window.Visible);
				Assert.Equal(sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle, window.FormBorderStyle);
				Assert.Equal(sizable, window.MaximizeBox);
				Assert.Equal(sizable, window.MinimizeBox);
				if (sizable)
					Assert.Equal(controlSize, window.ClientSize);
				window.Dispose();
			}
		}

		[Fact]
		public void RuntimeResizesAndClosesWindowsWithoutCallingBack()
		{
			RecordingCallback callback = new RecordingCallback();
			foreach (Form window in Windows(callback))
			{
				window.Show();
				IEnvironmentWindow environmentWindow = (IEnvironmentWindow)window;
				environmentWindow.Resize(300, 400);
				Assert.Equal(300, window.Height);
				Assert.Equal(400, window.Width);

				environmentWindow.CloseWindow();
				Assert.True(window.IsDisposed);
			}
			// Closes and resizes started by the runtime must never reach the callback, for either
			// kind of window.
			Assert.Empty(callback.Requests);
		}

		[Fact]
		public void UserClosingAWindowRequestsCloseAndDisposesTheHostedControl()
		{
			RecordingCallback callback = new RecordingCallback();
			Form[] windows = Windows(callback);
			DtmUserControlForHostingUserControl control = new DtmUserControlForHostingUserControl();
			((IEnvironmentWindowEx)windows[0]).AddControl(control);
			bool disposedOnClose = false;
			// Read at FormClosed, so this proves the control is disposed by the time the window
			// has closed.
			windows[0].FormClosed += delegate { disposedOnClose = control.IsDisposed; };
			// AddControl has already shown windows[0], as the first test asserts, so only the
			// ActiveX window needs Show.
			windows[1].Show();
			foreach (Form window in windows)
			{
				window.Close();
				Assert.True(window.IsDisposed);
			}
			Assert.True(disposedOnClose);
			// One unforced request per window, in order.
			Assert.Equal(new bool[] { false, false }, callback.Requests);
		}

		/// <summary>
		/// Closes the window as the user does and gives the answer to the message box that comes up.
		/// </summary>
		/// <returns>The caption of the message box, null when none came up</returns>
		private static string CloseAndAnswer(Form window, DialogResult answer)
		{
			string caption = null;
			Timer timer = new Timer();
			timer.Interval = 50;
			// This WinForms timer ticks on the UI thread, inside the modal loop that Close enters
			// while the box is open.
			timer.Tick += delegate
			{
				Form box = Application.OpenForms[Application.OpenForms.Count - 1];
				// The box has not come up yet, so wait for a later tick.
				if (box == window)
					return;
				timer.Stop();
				caption = box.Text;
				// Setting DialogResult closes the modal box with this answer.
				box.DialogResult = answer;
			};
			timer.Start();
			window.Close();
			timer.Dispose();
			return caption;
		}

		[Fact]
		public void RefusedCloseAsksWhetherToForceIt()
		{
			RecordingCallback callback = new RecordingCallback();
			callback.Refuse = true;
			foreach (Form window in Windows(callback))
			{
				window.Show();
				// The callback is shared by both windows, so the requests are cleared for each
				// one.
				callback.Requests.Clear();
				Assert.Equal("DTM refuses to close", CloseAndAnswer(window, DialogResult.No));
				Assert.False(window.IsDisposed);
				Assert.Equal(new bool[] { false }, callback.Requests);

				CloseAndAnswer(window, DialogResult.Yes);
				Assert.True(window.IsDisposed);
				// The second Close gives one more refused unforced request, then the forced one
				// that follows Yes.
				Assert.Equal(new bool[] { false, false, true }, callback.Requests);
			}
		}

		[Fact]
		public void ModalDialogIsShownOnceUntilTheRuntimeClosesIt()
		{
			DtmFormForHostingActiveXControl dialog = new DtmFormForHostingActiveXControl("dtm", "Dialog", false, new RecordingCallback(), true);
			int shown = 0, ticks = 0;
			dialog.VisibleChanged += delegate { if (dialog.Visible) shown++; };
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// The first tick closes the dialog as the runtime does. Later ticks close it only
				// if it came up again, and shown being 1 proves it never did.
				if (ticks++ == 0)
					((IEnvironmentWindow)dialog).CloseWindow();
				else if (dialog.Visible)
					dialog.Close();
			};
			timer.Start();
			((IEnvironmentDialog)dialog).ShowModal();
			timer.Dispose();
			Assert.Equal(1, shown);
			Assert.Equal(DialogResult.OK, dialog.DialogResult);
			dialog.Dispose();
		}

		[Fact]
		public void UserControlForActiveXGivesNoControlWhileNoneIsHosted()
		{
			DtmUserControlForHostingActiveXControl control = new DtmUserControlForHostingActiveXControl();
			Assert.Null(control.GetActiveXControl());
			control.Test();
		}
	}
}
