/*
 * Holds one native SiSBlockShadeColorInfo pointer and releases it from Dispose or the finalizer,
 * whichever runs first; explicit disposal also disposes the marshal_context, the finalizer does
 * not.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class BlockShadeColorHandle : context_node_base, IDisposable
   {
      private unsafe SiSBlockShadeColorInfo* toPtr;
      private readonly marshal_context context;

      public unsafe BlockShadeColorHandle(SiSBlockShadeColorInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSBlockShadeColorInfo* target = toPtr;
        if (target != null) {
          // Module1.kga is called on the target before Module1.delete, and toPtr is cleared only
          // after both return, so a repeat call skips them.
          Module1.kga(target);
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~BlockShadeColorHandle() {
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
