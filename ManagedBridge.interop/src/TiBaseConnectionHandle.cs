/*
 * Owns one native SiSTiBaseConnectionInfo pointer, released by one Module1.lcb call with 1u;
 * explicit Dispose also disposes the marshal_context.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class TiBaseConnectionHandle : context_node_base, IDisposable
   {
      private unsafe SiSTiBaseConnectionInfo* toPtr;
      private readonly marshal_context context;

      public unsafe TiBaseConnectionHandle(SiSTiBaseConnectionInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSTiBaseConnectionInfo* target = toPtr;
        if (target != null) {
          Module1.lcb(target, 1u);
          toPtr = null;
        }
      }

      /// <summary>
      /// Runs only if Dispose did not reach GC.SuppressFinalize; it releases the native pointer
      /// through ReleaseTarget but does not dispose the context, which is another managed object.
      /// </summary>
      ~TiBaseConnectionHandle() {
        Dispose(false);
      }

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
