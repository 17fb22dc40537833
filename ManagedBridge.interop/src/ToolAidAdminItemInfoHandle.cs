/*
 * Owns a native SiSToolAidAdminItemInfo pointer and releases it through hwp and Module1.delete,
 * from Dispose or the finalizer. The marshal_context is disposed only on an explicit Dispose.
 */
namespace ManagedBridge.interop
{
	using global::System;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.ExceptionServices;
	using global::System.Runtime.InteropServices;

	internal class ToolAidAdminItemInfoHandle : context_node_base, IDisposable
	{
		private unsafe SiSToolAidAdminItemInfo* toPtr;

		private readonly marshal_context context;

		public unsafe ToolAidAdminItemInfoHandle(SiSToolAidAdminItemInfo* ptr)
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
			SiSToolAidAdminItemInfo* ptr = toPtr;
			if (ptr != null)
			{
				// The pointer is cast to SiSToolAidItemInfo* because hwp takes that type, the same
				// routine ToolAidItemInfoHandle calls. Module1.delete still receives the uncast
				// pointer.
				Module1.hwp((SiSToolAidItemInfo*)ptr);
				Module1.delete(ptr);
				toPtr = null;
			}
		}

		~ToolAidAdminItemInfoHandle()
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
