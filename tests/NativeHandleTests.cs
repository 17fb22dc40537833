namespace ClientApps.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Threading;
	using ManagedBridge.interop;
	using Xunit;

	public unsafe class NativeHandleTests
	{
		/// <summary>
		/// Reads the private field named context; a handle type without it fails here with a
		/// NullReferenceException.
		/// </summary>
		private static marshal_context ContextOf(object handle) =>
			(marshal_context)handle.GetType().GetField("context", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(handle);

		/// <summary>
		/// Runs the action and returns the native calls made on the given record.
		/// </summary>
		private static List<string> CallsOn(IntPtr record, Action action)
		{
			var calls = new List<string>();
			// Only calls on this record are kept, and the lock guards the list because a finalizer
			// thread can raise Called at the same time.
			Action<string, IntPtr> log = (name, target) => { if (target == record) lock (calls) calls.Add(name); };
			Module1.Called += log;
			try
			{
				action();
			}
			finally
			{
				// Unsubscribing in finally keeps the static event from feeding this list during
				// later tests, even when the action throws.
				Module1.Called -= log;
			}
			return calls;
		}

		private static List<string> DisposeTwice(IntPtr record, IDisposable handle, out int contextDisposals)
		{
			int count = 0;
			ContextOf(handle).Disposed += (sender, e) => count++;
			var calls = CallsOn(record, () =>
			{
				handle.Dispose();
				// Checked between the two calls, so the first Dispose must already dispose the
				// context.
				Assert.True(count > 0);
				handle.Dispose();
			});
			contextDisposals = count;
			return calls;
		}

		[Fact]
		public void EveryHandleFreesItsRecordOnceAndDisposesItsContext()
		{
			var handleTypes = typeof(AcqAreaInfoHandle).Assembly.GetTypes().Where(t => typeof(context_node_base).IsAssignableFrom(t)).ToList();
			// The count pins how many handle types reflection finds, so adding or removing one
			// fails here until it is updated.
			Assert.Equal(74, handleTypes.Count);
			foreach (var type in handleTypes)
			{
				IntPtr record = Marshal.AllocHGlobal(16);
				var constructor = type.GetConstructors().Single();
				var handle = (IDisposable)constructor.Invoke(new object[] { record });
				var calls = DisposeTwice(record, handle, out int contextDisposals);
				// Exactly one delete across both Dispose calls: zero would leave the record
				// allocated, two would free it twice.
				Assert.True(calls.Count(c => c == "delete") == 1, type.Name + ": " + string.Join(",", calls));
				Assert.True(contextDisposals > 0, type.Name);
			}
		}

		[Fact]
		public void FlaggedCallFreesTheRecordWithoutASeparateDelete()
		{
			IntPtr record = Marshal.AllocHGlobal(16);
			var calls = DisposeTwice(record, new AcqAreaInfoHandle((SiSAcqAreaInfo*)record), out _);
			// kwr with flag 1u frees the record itself; the stand-in reports that free as delete.
			Assert.Equal(new[] { "kwr", "delete" }, calls);
		}

		[Fact]
		public void ReleaseCallRunsBeforeDelete()
		{
			IntPtr record = Marshal.AllocHGlobal(16);
			var calls = DisposeTwice(record, new ToolAidAdminItemInfoHandle((SiSToolAidAdminItemInfo*)record), out _);
			Assert.Equal(new[] { "hwp", "delete" }, calls);
		}

		[Fact]
		public void RecordWithoutReleaseCallIsOnlyDeleted()
		{
			IntPtr record = Marshal.AllocHGlobal(16);
			var calls = DisposeTwice(record, new NativeRecordHandle((NativeRecord*)record), out _);
			Assert.Equal(new[] { "delete" }, calls);
		}

		/// <summary>
		/// NoInlining keeps the handle's only reference in this frame; after return only its
		/// context stays reachable, so the handle can be finalized.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static marshal_context Abandon(IntPtr record) => ContextOf(new ModelAnalysisItemHandle((SiSModelAnalysisItemInfo*)record));

		[Fact]
		public void FinalizerFreesTheRecordButLeavesTheContext()
		{
			IntPtr record = Marshal.AllocHGlobal(16);
			bool contextDisposed = false;
			var calls = CallsOn(record, () =>
			{
				// The handle is created on a thread that has ended, so no stack slot of the test
				// thread can keep it alive through GC.Collect.
				var thread = new Thread(() => Abandon(record).Disposed += (sender, e) => contextDisposed = true);
				thread.Start();
				thread.Join();
				GC.Collect();
				GC.WaitForPendingFinalizers();
			});
			Assert.Equal(new[] { "kfd", "delete" }, calls);
			Assert.False(contextDisposed);
		}
	}
}
