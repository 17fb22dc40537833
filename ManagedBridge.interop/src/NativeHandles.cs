/*
 * Supplies the disposal members of a set of partial handle classes, each holding one native
 * pointer in toPtr and its own marshal_context. Every class follows the same order: the public
 * Dispose calls Dispose(true) and then GC.SuppressFinalize; Dispose(true) calls ReleaseTarget and
 * disposes the context in a finally, while Dispose(false) calls only ReleaseTarget. The classes
 * share no state with each other, so each handle is disposed independently.
 */
using System;
using System.Runtime.ExceptionServices;

namespace ManagedBridge.interop {
   internal partial class NativeRecordHandle : context_node_base, IDisposable
   {
      private unsafe NativeRecord* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// Explicit disposal runs ReleaseTarget before the context, and the finally makes sure the
      /// context is disposed even if ReleaseTarget throws; that exception still propagates to the
      /// caller.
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

      /// <summary>
      /// Dispose(true) comes first, so if it throws, GC.SuppressFinalize is not reached and
      /// finalization is not suppressed.
      /// </summary>
      public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
   }

   internal partial class NativeValueHandle : context_node_base, IDisposable
   {
      private unsafe NativeValue* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// With disposing false the context is left undisposed and only ReleaseTarget runs; with true
      /// both run, the context last.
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

   internal partial class NativeQueueHandle : context_node_base, IDisposable
   {
      private unsafe NativeQueue* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// The attribute lets this method observe corrupted-state exceptions, such as access
      /// violations a native release may raise, rather than having them bypass it.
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

   internal partial class NativeActionHandle : context_node_base, IDisposable
   {
      private unsafe NativeAction* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// ReleaseTarget sits inside try rather than after the context, so a throwing release cannot
      /// leave the marshal_context undisposed.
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

   internal partial class NativeWidgetHandle : context_node_base, IDisposable
   {
      private unsafe NativeWidget* toPtr;
      private readonly marshal_context context;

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

      /// <summary>
      /// The public entry point; it always passes true, so callers of this method get both the
      /// native release and the context disposal.
      /// </summary>
      public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
   }

   internal partial class NativeWorkHandle : context_node_base, IDisposable
   {
      private unsafe NativeWork* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// Only the true branch touches context, the managed object this handle owns; the false
      /// branch limits itself to ReleaseTarget.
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

   internal partial class MaterialProcessingHandle : context_node_base, IDisposable
   {
      /// <summary>
      /// Pointer to the SiSMaterialProcessing object; it and the context below are the two
      /// resources disposal deals with.
      /// </summary>
      private unsafe SiSMaterialProcessing* toPtr;
      private readonly marshal_context context;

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

   internal partial class NativeVertexHandle : context_node_base, IDisposable
   {
      private unsafe NativeVertex* toPtr;
      private readonly marshal_context context;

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

      /// <summary>
      /// GC.SuppressFinalize follows the completed Dispose(true), so the runtime is told not to
      /// finalize a handle that is already cleaned up.
      /// </summary>
      public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
   }

   internal partial class NativeWindowHandle : context_node_base, IDisposable
   {
      private unsafe NativeWindow* toPtr;
      private readonly marshal_context context;

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose(bool disposing) {
        if (disposing) {
          try {
            // If ReleaseTarget throws, the finally still runs context.Dispose and the original
            // exception continues to the caller of Dispose.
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

   internal partial class FilterOptionsItemHandle : context_node_base, IDisposable
   {
      private unsafe SiSFilterOptionsItemInfo* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// Same two-branch shape as the other handles here: disposing selects whether the context is
      /// disposed in addition to ReleaseTarget.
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

   internal partial class NativeZoneHandle : context_node_base, IDisposable
   {
      private unsafe NativeZone* toPtr;
      private readonly marshal_context context;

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

      /// <summary>
      /// Dispose(true) runs before SuppressFinalize, so an exception from the release leaves
      /// finalization unsuppressed.
      /// </summary>
      public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
   }

   internal partial class CerecGuideTypeHandle : context_node_base, IDisposable
   {
      private unsafe SiSCerecGuideTypeInfo* toPtr;
      private readonly marshal_context context;

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose(bool disposing) {
        // The disposing flag decides the extent of cleanup: true releases the native target and
        // the context, false releases only the native target.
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

   internal partial class NativeDataCellHandle : context_node_base, IDisposable
   {
      private unsafe NativeDataCell* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// The try has no catch, so exceptions are not swallowed; the attribute only affects whether
      /// corrupted-state exceptions reach this method's blocks.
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

   internal partial class NativeViewHandle : context_node_base, IDisposable
   {
      private unsafe NativeView* toPtr;
      private readonly marshal_context context;

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose(bool disposing) {
        // When disposing is true the context is disposed last, after the native release has been
        // attempted.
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

   internal partial class NativeUnitHandle : context_node_base, IDisposable
   {
      private unsafe NativeUnit* toPtr;
      private readonly marshal_context context;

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

      /// <summary>
      /// Callers should use this method rather than Dispose(bool), since it also calls
      /// GC.SuppressFinalize after disposal.
      /// </summary>
      public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
   }

   internal partial class NativeXformHandle : context_node_base, IDisposable
   {
      private unsafe NativeXform* toPtr;
      private readonly marshal_context context;

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose(bool disposing) {
        // Native release is attempted first; context disposal follows in the finally whether or
        // not that release succeeds.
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

   internal partial class NativeDataSetHandle : context_node_base, IDisposable
   {
      /// <summary>
      /// Pointer to the NativeDataSet this handle stands for; disposal reaches it through
      /// ReleaseTarget.
      /// </summary>
      private unsafe NativeDataSet* toPtr;
      private readonly marshal_context context;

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

   internal partial class NativeQueryHandle : context_node_base, IDisposable
   {
      private unsafe NativeQuery* toPtr;
      private readonly marshal_context context;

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

      /// <summary>
      /// Runs the full disposal with disposing set to true and then tells the runtime not to
      /// finalize this object.
      /// </summary>
      public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
   }

   internal partial class NativeDeviceHandle : context_node_base, IDisposable
   {
      private unsafe NativeDevice* toPtr;
      private readonly marshal_context context;

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose(bool disposing) {
        // Only in this branch is the context disposed; the else branch below calls ReleaseTarget
        // alone.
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

   internal partial class NativeDisplayHandle : context_node_base, IDisposable
   {
      private unsafe NativeDisplay* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// Both branches call ReleaseTarget once per Dispose(bool) call; they differ only in whether
      /// context.Dispose follows.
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

   internal partial class NativeEventBlockHandle : context_node_base, IDisposable
   {
      private unsafe NativeEventBlock* toPtr;
      private readonly marshal_context context;

      /// <summary>
      /// Exceptions from ReleaseTarget are not caught here; the finally only makes sure the context
      /// is disposed before they leave the method.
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

   internal partial class NativeEventHandle : context_node_base, IDisposable
   {
      private unsafe NativeEvent* toPtr;
      private readonly marshal_context context;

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

      /// <summary>
      /// Like every handle in this file, the public method delegates to Dispose(true) and then
      /// calls GC.SuppressFinalize, in that order.
      /// </summary>
      public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
   }
}
