/*
 * Owns one native SiSParameterPresetsInfo pointer, released with Module1.kgc then Module1.delete.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class ParameterPresetsHandle : context_node_base, IDisposable
   {
      private unsafe SiSParameterPresetsInfo* toPtr;
      private readonly marshal_context context;

      public unsafe ParameterPresetsHandle(SiSParameterPresetsInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSParameterPresetsInfo* target = toPtr;
        if (target != null) {
          Module1.kgc(target);
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~ParameterPresetsHandle() {
        Dispose(false);
      }

      /// <summary>
      /// disposing is true only from the public Dispose and false only from the finalizer; both
      /// release the native target, but only the true branch also disposes the context, in a
      /// finally so a throwing release cannot skip it.
      /// </summary>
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
