/*
 * Owns one native SiSModelAnalysisItemInfo pointer, released with Module1.kfd then Module1.delete
 * from Dispose or the finalizer; explicit disposal also disposes the marshal_context.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class ModelAnalysisItemHandle : context_node_base, IDisposable
   {
      private unsafe SiSModelAnalysisItemInfo* toPtr;
      /// <summary>
      /// Created per handle in the constructor; only Dispose(true) disposes it, in a finally so it
      /// happens even when the native release throws.
      /// </summary>
      private readonly marshal_context context;

      public unsafe ModelAnalysisItemHandle(SiSModelAnalysisItemInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSModelAnalysisItemInfo* target = toPtr;
        if (target != null) {
          Module1.kfd(target);
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~ModelAnalysisItemHandle() {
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
