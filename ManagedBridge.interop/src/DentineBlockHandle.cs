/*
 * Owns one native SiSDentineBlockInfo pointer, released with Module1.kfe and Module1.delete on
 * Dispose or finalization; the marshal_context is disposed only on Dispose.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class DentineBlockHandle : context_node_base, IDisposable
   {
      private unsafe SiSDentineBlockInfo* toPtr;
      private readonly marshal_context context;

      public unsafe DentineBlockHandle(SiSDentineBlockInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSDentineBlockInfo* target = toPtr;
        if (target != null) {
          Module1.kfe(target);
          Module1.delete(target);
          toPtr = null;
        }
      }

      /// <summary>
      /// Reached only when Dispose was not called or threw before GC.SuppressFinalize; it releases
      /// the native target and leaves the context alone.
      /// </summary>
      ~DentineBlockHandle() {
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
