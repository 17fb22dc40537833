/*
 * Owns a native SiSAcqAreaInfo pointer and releases it at most once, through either Dispose or the
 * finalizer. Both routes end in ReleaseNative, and only Dispose also disposes the marshal_context.
 */
namespace ManagedBridge.interop
{
	using global::System;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.ExceptionServices;
	using global::System.Runtime.InteropServices;

	internal class AcqAreaInfoHandle : context_node_base, IDisposable
	{
		private unsafe SiSAcqAreaInfo* toPtr;

		private readonly marshal_context context;

		public unsafe AcqAreaInfoHandle(SiSAcqAreaInfo* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private void Destroy()
		{
			ReleaseNative();
		}

		private unsafe void ReleaseNative()
		{
			SiSAcqAreaInfo* ptr = toPtr;
			if (ptr != null)
			{
				// Only kwr receives the pointer, along with 1u, and no Module1.delete follows.
				// Clearing toPtr afterwards turns any later call into a no-op.
				Module1.kwr(ptr, 1u);
				toPtr = null;
			}
		}

		~AcqAreaInfoHandle()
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
					// Runs in finally, so the context is disposed even if the native release
					// throws.
					context.Dispose();
				}
			}
			else
			{
				// Finalizer path: only the native pointer is released, because other managed
				// objects such as context may already have been finalized.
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
