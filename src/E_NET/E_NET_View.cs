/*
 * Drives a native viewer from managed code by casting the inherited mView pointer to EView* for
 * every native call. Command methods route a numeric command to the viewer's window with
 * PostMessageW, or with SendMessageW where the caller must wait. The query methods return the
 * native bool unchanged. Every method ends with GC.KeepAlive, and Dispose always finishes in the
 * base class's Dispose.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Permissions;


namespace E_NET
{
	/// <summary>
	/// Wraps a native viewer. Each command is sent to the viewer's window handle, and each query
	/// goes to the native object that EHw_View_GetGraphicsView returns.
	/// </summary>
	public class E_NET_View : E_NET_View_Base
	{
		public unsafe E_NET_View(EI_View* view) : base(view)
		{
		}

		private void ReleaseManaged()
		{
		}

		/// <summary>
		/// Attaches the viewer to a window of the given size under the parent window handle, and
		/// returns the viewer's window handle.
		/// </summary>
		public override unsafe IntPtr CreateWindowAndAttach(ValueType hwnd, int width, int height)
		{
			// hwnd arrives boxed as a ValueType and is unboxed to IntPtr, so passing anything
			// other than a boxed IntPtr throws InvalidCastException.
			IntPtr result = (IntPtr)Module1.EHw_View_CreateWindowAndAttach((EView*)mView, (IntPtr)hwnd, width, height);
			// Keeps this wrapper reachable until the native call returns, so it cannot be
			// collected while mView is in use.
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void SendAs()
		{
			// PostMessageW queues the message and returns at once. The command runs later on the
			// window's thread, and this method neither waits for it nor reports whether it
			// succeeded.
			Module1.PostMessageW(Module1.EHw_View_GetWindow((EView*)mView), 273U, 32771UL, 0L);
			GC.KeepAlive(this);
		}

		public unsafe void PrintFile()
		{
			Module1.PostMessageW(Module1.EHw_View_GetWindow((EView*)mView), 273U, 57607UL, 0L);
			GC.KeepAlive(this);
		}

		public unsafe void ShowPageSetup()
		{
			Module1.PostMessageW(Module1.EHw_View_GetWindow((EView*)mView), 273U, 57606UL, 0L);
			GC.KeepAlive(this);
		}

		public unsafe void FileSave()
		{
			Module1.PostMessageW(Module1.EHw_View_GetWindow((EView*)mView), 273U, 57603UL, 0L);
			GC.KeepAlive(this);
		}

		public unsafe void FileSaveAs()
		{
			Module1.PostMessageW(Module1.EHw_View_GetWindow((EView*)mView), 273U, 57604UL, 0L);
			GC.KeepAlive(this);
		}

		public unsafe void FilePassword()
		{
			Module1.PostMessageW(Module1.EHw_View_GetWindow((EView*)mView), 273U, 32803UL, 0L);
			GC.KeepAlive(this);
		}

		public unsafe void OnSize()
		{
			// Uses the same path as the command methods, but with a different message number and
			// zero for both parameters.
			Module1.PostMessageW(Module1.EHw_View_GetWindow((EView*)mView), 5U, 0UL, 0L);
			GC.KeepAlive(this);
		}

		public override unsafe void FileSaveSynchronous()
		{
			// SendMessageW blocks until the window has handled the message. FileSave posts the
			// same command value and returns immediately.
			Module1.SendMessageW(Module1.EHw_View_GetWindow((EView*)mView), 273U, 57603UL, 0L);
			GC.KeepAlive(this);
		}

		public unsafe void NotifyTabSwitchToHoopsView()
		{
			Module1.EHw_View_NotifyTabSwitch(Module1.EHw_View_GetGraphicsView((EView*)mView));
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool RotationsAllowed()
		{
			bool result = Module1.EHw_View_GetRotationsAllowed(Module1.EHw_View_GetGraphicsView((EView*)mView));
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool DisplayStyleControlAllowed()
		{
			bool result = Module1.EHw_View_GetDisplayStyleControlAllowed(Module1.EHw_View_GetGraphicsView((EView*)mView));
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// The try/finally makes base.Dispose(true) run even if ReleaseManaged throws. The return
		/// inside the try skips the base.Dispose(false) call below, so the base is disposed exactly
		/// once on either path.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseManaged();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
