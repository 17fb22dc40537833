/*
 * Holds one native SiSAdhesiveCapInfo pointer and releases it on explicit Dispose or, if that
 * never happens, from the finalizer; only explicit disposal also disposes the marshal_context.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class AdhesiveCapHandle : context_node_base, IDisposable
   {
      private unsafe SiSAdhesiveCapInfo* toPtr;
      private readonly marshal_context context;

      public unsafe AdhesiveCapHandle(SiSAdhesiveCapInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSAdhesiveCapInfo* target = toPtr;
        if (target != null) {
          // Released through one Module1.lby call with 1u instead of a separate delete; nulling
          // toPtr afterwards makes any later ReleaseTarget call skip the release.
          Module1.lby(target, 1u);
          toPtr = null;
        }
      }

      ~AdhesiveCapHandle() {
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
