/*
 * Owns one native SiSConfigPluginInfo pointer and releases it with Module1.kff followed by
 * Module1.delete; Dispose also disposes the marshal_context, while the finalizer only releases the
 * pointer.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal class ConfigPluginHandle : context_node_base, IDisposable
   {
      private unsafe SiSConfigPluginInfo* toPtr;
      private readonly marshal_context context;

      public unsafe ConfigPluginHandle(SiSConfigPluginInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSConfigPluginInfo* target = toPtr;
        if (target != null) {
          Module1.kff(target);
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~ConfigPluginHandle() {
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
        // Finalization is suppressed only after Dispose(true) returns, so if the native release
        // throws, the finalizer still gets a chance to attempt it again.
        Dispose(true);
        GC.SuppressFinalize(this);
      }
   }
}
