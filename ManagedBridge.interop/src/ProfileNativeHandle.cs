/*
 * Holds a FixedBlock32_50 pointer whose cleanup, ReleaseNative, runs when the handle is disposed
 * or finalized. Only explicit disposal also disposes the marshal_context and calls
 * GC.SuppressFinalize.
 */
namespace ManagedBridge.interop
{
	using global::System;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.ExceptionServices;
	using global::System.Runtime.InteropServices;

	internal partial class ProfileNativeHandle : context_node_base, IDisposable
	{
		private unsafe FixedBlock32_50* toPtr;

		private readonly marshal_context context;

		private void Destroy()
		{
			ReleaseNative();
		}

		~ProfileNativeHandle()
		{
			Dispose(false);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseNative();
				}
				finally
				{
					// Placed in finally so a throwing ReleaseNative cannot skip disposing the
					// context.
					context.Dispose();
				}
			}
			else
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
