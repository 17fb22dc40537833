/*
 * Owns one native SiSParameterSetDTOInfo pointer and releases it from Dispose or the finalizer;
 * Dispose also disposes the marshal_context.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class ParameterSetDtoHandle : context_node_base, IDisposable
   {
      private unsafe SiSParameterSetDTOInfo* toPtr;
      private readonly marshal_context context;

      public unsafe ParameterSetDtoHandle(SiSParameterSetDTOInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSParameterSetDTOInfo* target = toPtr;
        if (target != null) {
          // Two-step release: Module1.kfo on the target, then Module1.delete; if either throws,
          // toPtr stays set and a later call attempts the release again.
          Module1.kfo(target);
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~ParameterSetDtoHandle() {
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
