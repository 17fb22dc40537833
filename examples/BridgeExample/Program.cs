/*
 * Exercises the native-handle bridge by hand. Each handle wraps a record allocated on the
 * unmanaged heap, and the Called hook prints every native call it triggers. The output shows which
 * calls each handle kind makes on Dispose, on a second Dispose and from the finalizer.
 */
namespace BridgeExample
{
	using global::System;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ManagedBridge.interop;

	/// <summary>
	/// Creates handles of several kinds over records allocated here, disposes them (one twice),
	/// leaves one to the finalizer and prints each call the native core receives.
	/// </summary>
	internal static unsafe class Program
	{
		private static T* Allocate<T>() where T : unmanaged
		{
			IntPtr record = Marshal.AllocHGlobal(Math.Max(sizeof(T), 1));
			Console.WriteLine($"  allocated {typeof(T).Name} at 0x{record.ToInt64():x}");
			return (T*)record;
		}

		/// <summary>
		/// NoInlining keeps the handle's only reference inside this frame, so once Abandon returns
		/// nothing roots it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void Abandon()
		{
			new MaterialInfoHandle(Allocate<SiSMaterial>());
		}

		private static void Main()
		{
			Module1.Called += (name, record) => Console.WriteLine($"  native core: {name}(0x{record.ToInt64():x})");

			Console.WriteLine("AcqAreaInfoHandle (flagged call), disposed twice:");
			var acqArea = new AcqAreaInfoHandle(Allocate<SiSAcqAreaInfo>());
			acqArea.Dispose();
			Console.WriteLine(" second Dispose:");
			acqArea.Dispose();

			Console.WriteLine("ThumbnailInfoHandle (release call and delete):");
			new ThumbnailInfoHandle(Allocate<SiSThumbnailInfo>()).Dispose();

			Console.WriteLine("MatrixNativeHandle (delete only):");
			new MatrixNativeHandle(Allocate<ym>()).Dispose();

			Console.WriteLine("MaterialInfoHandle, never disposed, left to the finalizer:");
			Abandon();
			// Collect queues the abandoned handle's finalizer, and WaitForPendingFinalizers blocks
			// until it has run, so its native calls print before "done".
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Console.WriteLine("done");
		}
	}
}
