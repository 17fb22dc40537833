/*
 * Wraps a native SiSBagelItemInfo pointer in the dispose pattern. An explicit Dispose releases the
 * pointer and the marshal_context, while the finalizer releases only the pointer.
 */
namespace ManagedBridge.interop
{
	using global::System;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.ExceptionServices;
	using global::System.Runtime.InteropServices;

	internal class BagelItemInfoHandle : context_node_base, IDisposable
	{
		private unsafe SiSBagelItemInfo* toPtr;

		private readonly marshal_context context;

		public unsafe BagelItemInfoHandle(SiSBagelItemInfo* ptr)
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
			SiSBagelItemInfo* ptr = toPtr;
			if (ptr != null)
			{
				// kde is called on the pointer before Module1.delete receives it. toPtr is nulled
				// only after both, so a repeated call finds null and returns.
				Module1.kde(ptr);
				Module1.delete(ptr);
				toPtr = null;
			}
		}

		~BagelItemInfoHandle()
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
