/*
 * Owns one native SiSCaseDetailsRestorationElementInfo pointer, released through Module1.kgb and
 * Module1.delete when the handle is disposed or finalized.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class CaseDetailsRestorationElementHandle : context_node_base, IDisposable
   {
      private unsafe SiSCaseDetailsRestorationElementInfo* toPtr;
      private readonly marshal_context context;

      public unsafe CaseDetailsRestorationElementHandle(SiSCaseDetailsRestorationElementInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSCaseDetailsRestorationElementInfo* target = toPtr;
        if (target != null) {
          Module1.kgb(target);
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~CaseDetailsRestorationElementHandle() {
        Dispose(false);
      }

      /// <summary>
      /// The native release runs inside try so the context is disposed even if it throws; the
      /// finalizer branch skips the context, since other managed objects may already have been
      /// finalized when it runs.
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
