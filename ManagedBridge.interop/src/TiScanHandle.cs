/*
 * Owns one native SiSTiScanInfo pointer and releases it from Dispose or the finalizer, disposing
 * the marshal_context only on Dispose.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class TiScanHandle : context_node_base, IDisposable
   {
      private unsafe SiSTiScanInfo* toPtr;
      private readonly marshal_context context;

      public unsafe TiScanHandle(SiSTiScanInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSTiScanInfo* target = toPtr;
        if (target != null) {
          // A single Module1.law call with 1u does the release; toPtr is nulled only after it
          // returns, so a throwing call leaves the pointer for a later attempt.
          Module1.law(target, 1u);
          toPtr = null;
        }
      }

      ~TiScanHandle() {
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
