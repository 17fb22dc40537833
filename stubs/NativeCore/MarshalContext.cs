// Stand-in for the C++/CLI marshalling support classes (msclr's context_node_base and
// marshal_context). The real marshal_context owns what its marshal_as conversions allocate and
// frees it on Dispose; nothing in the bridge converts through it yet, so it owns nothing here.
// Disposed tells a caller that the context was released.
namespace ManagedBridge.interop
{
	using global::System;

	public abstract class context_node_base
	{
	}

	public sealed class marshal_context : IDisposable
	{
		public event EventHandler Disposed;

		public void Dispose()
		{
			Disposed?.Invoke(this, EventArgs.Empty);
		}
	}
}
