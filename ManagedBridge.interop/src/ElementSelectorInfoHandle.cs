/*
 * Wraps a native SiSRestorationElementSelectorInfo pointer and releases it with keg and
 * Module1.delete, from either Dispose or the finalizer. Its marshal_context is disposed only on
 * the Dispose path.
 */
namespace ManagedBridge.interop
{
	using global::System;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.ExceptionServices;
	using global::System.Runtime.InteropServices;

	internal class ElementSelectorInfoHandle : context_node_base, IDisposable
	{
		private unsafe SiSRestorationElementSelectorInfo* toPtr;

		private readonly marshal_context context;

		/// <summary>
		/// The handle becomes responsible for releasing ptr. Releasing it elsewhere as well would
		/// hand the same address to keg and delete twice.
		/// </summary>
		public unsafe ElementSelectorInfoHandle(SiSRestorationElementSelectorInfo* ptr)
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
			SiSRestorationElementSelectorInfo* ptr = toPtr;
			if (ptr != null)
			{
				Module1.keg(ptr);
				Module1.delete(ptr);
				toPtr = null;
			}
		}

		~ElementSelectorInfoHandle()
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
