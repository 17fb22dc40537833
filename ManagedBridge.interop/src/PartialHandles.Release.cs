/*
 * Gives 23 more partial handle classes their constructor and release step. Each class holds one
 * native object in toPtr, typed per class, together with a marshal_context of its own.
 * ReleaseNative is the only member here that frees the object, and it does so through
 * Module1.delete.
 */
namespace ManagedBridge.interop
{
	// The other part of each partial handle whose Dispose stands in a file of its own
	// (BlockNativeHandle.cs, ...): the constructor over the record it owns, and ReleaseNative, which
	// gives the record back through Module1.delete once and clears toPtr, so that Dispose and the
	// finalizer may both call it.

	internal partial class BlockNativeHandle
	{
		/// <summary>
		/// Takes ownership of ptr: the handle deletes it later, so the caller must not, and one
		/// pointer must not back two handles. A null ptr gives a handle with nothing to release.
		/// </summary>
		public unsafe BlockNativeHandle(FixedBlock32_17* ptr)
		{
			toPtr = ptr;
			// Creates a fresh marshal_context for each handle; no two handles share one.
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			// Copied to a local so that the delete acts on exactly the value just checked.
			FixedBlock32_17* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				// With toPtr reset, a second call finds null and returns, so the object is deleted
				// only once.
				toPtr = null;
			}
		}
	}

	internal partial class BufferNativeHandle
	{
		/// <summary>
		/// Takes over ptr under the same single-owner rule as BlockNativeHandle.
		/// </summary>
		public unsafe BufferNativeHandle(FixedBlock32_65* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_65* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				// Cleared so a later call leaves the freed object alone.
				toPtr = null;
			}
		}
	}

	internal partial class ChannelNativeHandle
	{
		/// <summary>
		/// The handle owns ptr from here on; a null ptr is allowed.
		/// </summary>
		public unsafe ChannelNativeHandle(FixedBlock32_75* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			// A null toPtr means the object was never set or is already released.
			FixedBlock32_75* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class CursorNativeHandle
	{
		/// <summary>
		/// Takes over ptr; the caller must not delete it.
		/// </summary>
		public unsafe CursorNativeHandle(FixedBlock32_09* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_09* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class FrameNativeHandle
	{
		/// <summary>
		/// Takes over ptr; one handle per pointer.
		/// </summary>
		public unsafe FrameNativeHandle(FixedBlock32_97* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_97* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				// Reset after the delete keeps release to a single delete.
				toPtr = null;
			}
		}
	}

	internal partial class GraphNativeHandle
	{
		/// <summary>
		/// Takes over ptr.
		/// </summary>
		public unsafe GraphNativeHandle(FixedBlock32_88* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_88* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class HubNativeHandle
	{
		/// <summary>
		/// Takes over ptr; do not pass it to a second handle.
		/// </summary>
		public unsafe HubNativeHandle(FixedBlock32_15* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_15* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class IndexNativeHandle
	{
		/// <summary>
		/// Takes over ptr.
		/// </summary>
		public unsafe IndexNativeHandle(FixedBlock32_96* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_96* ptr = toPtr;
			if (ptr != null)
			{
				// Deletes only while toPtr is still set.
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class JointNativeHandle
	{
		/// <summary>
		/// Takes over ptr.
		/// </summary>
		public unsafe JointNativeHandle(FixedBlock32_98* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_98* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class LinkNativeHandle
	{
		/// <summary>
		/// Takes over ptr; a null ptr gives an empty handle.
		/// </summary>
		public unsafe LinkNativeHandle(FixedBlock32_81* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_81* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class MarkerNativeHandle
	{
		/// <summary>
		/// Takes over ptr.
		/// </summary>
		public unsafe MarkerNativeHandle(FixedBlock32_51* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_51* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class MatrixNativeHandle
	{
		/// <summary>
		/// Takes over the ym pointer on the same terms as the other handles.
		/// </summary>
		public unsafe MatrixNativeHandle(ym* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			// Same single-delete steps as above, for the ym pointer.
			ym* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class MillModeInfoHandle
	{
		/// <summary>
		/// Takes over the SiSMillModeInfo record.
		/// </summary>
		public unsafe MillModeInfoHandle(SiSMillModeInfo* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			SiSMillModeInfo* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class ProfileNativeHandle
	{
		/// <summary>
		/// Takes over ptr.
		/// </summary>
		public unsafe ProfileNativeHandle(FixedBlock32_50* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_50* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class RestorationTypeInfoHandle
	{
		/// <summary>
		/// Takes over the SiSRestorationTypeInfo record.
		/// </summary>
		public unsafe RestorationTypeInfoHandle(SiSRestorationTypeInfo* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			SiSRestorationTypeInfo* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				// Cleared so the record is deleted at most once.
				toPtr = null;
			}
		}
	}

	internal partial class SettingsNativeHandle
	{
		/// <summary>
		/// Takes over ptr.
		/// </summary>
		public unsafe SettingsNativeHandle(FixedBlock32_45* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_45* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class SymbolNativeHandle
	{
		/// <summary>
		/// Takes over ptr.
		/// </summary>
		public unsafe SymbolNativeHandle(FixedBlock32_20* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_20* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class TableNativeHandle
	{
		/// <summary>
		/// Takes over the ut pointer.
		/// </summary>
		public unsafe TableNativeHandle(ut* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			ut* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class ToothInfoHandle
	{
		/// <summary>
		/// Takes over the SiSToothInfo record.
		/// </summary>
		public unsafe ToothInfoHandle(SiSToothInfo* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			SiSToothInfo* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				// Cleared so the record is deleted at most once.
				toPtr = null;
			}
		}
	}

	internal partial class VaNativeHandle
	{
		/// <summary>
		/// Takes over ptr.
		/// </summary>
		public unsafe VaNativeHandle(FixedBlock32_38* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_38* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class ViewNativeHandle
	{
		/// <summary>
		/// Takes over ptr; the caller must not free it.
		/// </summary>
		public unsafe ViewNativeHandle(FixedBlock32_104* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_104* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class WindowNativeHandle
	{
		/// <summary>
		/// Takes over the zw pointer.
		/// </summary>
		public unsafe WindowNativeHandle(zw* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			zw* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				toPtr = null;
			}
		}
	}

	internal partial class ZzNativeHandle
	{
		/// <summary>
		/// Takes over ptr.
		/// </summary>
		public unsafe ZzNativeHandle(FixedBlock32_74* ptr)
		{
			toPtr = ptr;
			context = new marshal_context();
		}

		private unsafe void ReleaseNative()
		{
			FixedBlock32_74* ptr = toPtr;
			if (ptr != null)
			{
				Module1.delete(ptr);
				// Last reset: after it, a repeated ReleaseNative on this handle returns at once.
				toPtr = null;
			}
		}
	}
}
