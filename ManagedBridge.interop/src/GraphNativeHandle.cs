/*
 * Releases a FixedBlock32_88 pointer through ReleaseNative when the handle is disposed or
 * finalized. Explicit disposal also disposes the marshal_context and stops the finalizer from
 * running later.
 */
namespace ManagedBridge.interop
{
	using global::System;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.ExceptionServices;
	using global::System.Runtime.InteropServices;

	internal partial class GraphNativeHandle : context_node_base, IDisposable
	{
		private unsafe FixedBlock32_88* toPtr;

		private readonly marshal_context context;

		private void Destroy()
		{
			ReleaseNative();
		}

		~GraphNativeHandle()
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
					// Disposed in finally so the context is freed even if ReleaseNative throws.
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
