/*
 * Owns one native SiSImplantInfo pointer that Dispose or the finalizer releases; only Dispose also
 * disposes the marshal_context.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class ImplantHandle : context_node_base, IDisposable
   {
      private unsafe SiSImplantInfo* toPtr;
      private readonly marshal_context context;

      public unsafe ImplantHandle(SiSImplantInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      /// <summary>
      /// Reads toPtr into a local, releases it with a single Module1.lbs call passing 1u, then
      /// nulls the field so a later call after a successful release does nothing.
      /// </summary>
      private unsafe void ReleaseTarget() {
        SiSImplantInfo* target = toPtr;
        if (target != null) {
          Module1.lbs(target, 1u);
          toPtr = null;
        }
      }

      ~ImplantHandle() {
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
