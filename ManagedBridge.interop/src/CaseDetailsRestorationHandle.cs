/*
 * Owns one native SiSCaseDetailsRestorationInfo pointer and releases it through Module1.kfn then
 * Module1.delete, from Dispose or the finalizer.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class CaseDetailsRestorationHandle : context_node_base, IDisposable
   {
      private unsafe SiSCaseDetailsRestorationInfo* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// A null target is accepted and makes ReleaseTarget a no-op; a non-null target is released
      /// by this handle, so the caller must not release it as well.
      /// </summary>
      public unsafe CaseDetailsRestorationHandle(SiSCaseDetailsRestorationInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSCaseDetailsRestorationInfo* target = toPtr;
        if (target != null) {
          Module1.kfn(target);
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~CaseDetailsRestorationHandle() {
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
