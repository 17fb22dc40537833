/*
 * Owns one native SiSScanBodyOnePieceInfo pointer, released by one Module1.lbb call with 1u on
 * Dispose or finalization; only Dispose also disposes the marshal_context.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class ScanBodyOnePieceHandle : context_node_base, IDisposable
   {
      private unsafe SiSScanBodyOnePieceInfo* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// The handle takes over releasing target, so it should not be released elsewhere; a null
      /// target is allowed and leaves nothing to release.
      /// </summary>
      public unsafe ScanBodyOnePieceHandle(SiSScanBodyOnePieceInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSScanBodyOnePieceInfo* target = toPtr;
        if (target != null) {
          Module1.lbb(target, 1u);
          toPtr = null;
        }
      }

      ~ScanBodyOnePieceHandle() {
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
