/*
 * Owns one native SiSMultiUnitAbutmentInfo pointer, released by a single Module1.lbv call with 1u
 * from Dispose or the finalizer.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class MultiUnitAbutmentHandle : context_node_base, IDisposable
   {
      /// <summary>
      /// Null once released or when constructed with null; ReleaseTarget tests it first, so a
      /// second release after a successful one does not pass the same pointer to lbv again.
      /// </summary>
      private unsafe SiSMultiUnitAbutmentInfo* toPtr;
      private readonly marshal_context context;

      public unsafe MultiUnitAbutmentHandle(SiSMultiUnitAbutmentInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSMultiUnitAbutmentInfo* target = toPtr;
        if (target != null) {
          Module1.lbv(target, 1u);
          toPtr = null;
        }
      }

      ~MultiUnitAbutmentHandle() {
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
