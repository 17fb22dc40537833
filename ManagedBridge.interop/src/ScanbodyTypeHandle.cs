/*
 * Holds the disposal members of the partial ScanbodyTypeHandle: Dispose() runs Dispose(true) and
 * suppresses finalization, and Dispose(true) calls ReleaseTarget, then disposes the
 * marshal_context in a finally; with false only ReleaseTarget runs.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal partial class ScanbodyTypeHandle : context_node_base, IDisposable
   {
      private unsafe SiSScanbodyTypeInfo* toPtr;
      private readonly marshal_context context;

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose(bool disposing) {
        if (disposing) {
          try {
            ReleaseTarget();
          } finally {
            context.Dispose();
          }
        }
        else
          ReleaseTarget();
      }

      public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
   }
}
