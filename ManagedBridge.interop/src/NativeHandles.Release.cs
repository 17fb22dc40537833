/*
 * Binds each of 23 managed handle classes to one native object of its own pointer type, held in
 * toPtr. A handle is built over a pointer it takes over and can free it through ReleaseTarget.
 * When it is collected without being disposed, its finalizer runs Dispose(false). Every class
 * repeats the same three members with only the pointee type changed, so the classes stay alike
 * only if a change to these steps is made in each of them.
 */
namespace ManagedBridge.interop {
   // The other part of each partial handle in NativeHandles.cs and ScanbodyTypeHandle.cs: the
   // constructor over the record it owns, ReleaseTarget, which gives the record back through
   // Module1.delete once and clears toPtr, and the finalizer, which frees the record alone.

   internal partial class NativeRecordHandle
   {
      /// <summary>
      /// Takes ownership of target without copying it. The handle frees it later, so the caller
      /// must not delete it and must not pass the same pointer to a second handle, or it would be
      /// deleted twice. A null target is accepted, and ReleaseTarget then does nothing.
      /// </summary>
      public unsafe NativeRecordHandle(NativeRecord* target) {
        toPtr = target;
        // Each handle gets a marshal_context of its own; no instance shares one.
        context = new marshal_context();
      }

      /// <summary>
      /// Reading toPtr into a local and testing it for null makes a repeated call a no-op: the
      /// first call deletes and clears, the second finds null.
      /// </summary>
      private unsafe void ReleaseTarget() {
        NativeRecord* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          // Without this reset, a second call would pass memory that has already been freed to
          // Module1.delete.
          toPtr = null;
        }
      }

      /// <summary>
      /// In the usual dispose pattern, false marks a call from the finalizer, where other managed
      /// objects the handle refers to may already be finalized.
      /// </summary>
      ~NativeRecordHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeValueHandle
   {
      /// <summary>
      /// Same ownership rule as NativeRecordHandle: this handle deletes the NativeValue passed in,
      /// and the caller must not.
      /// </summary>
      public unsafe NativeValueHandle(NativeValue* target) {
        toPtr = target;
        context = new marshal_context();
      }

      /// <summary>
      /// Deletes at most once, because toPtr reads null after the first call.
      /// </summary>
      private unsafe void ReleaseTarget() {
        NativeValue* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeValueHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeQueueHandle
   {
      /// <summary>
      /// Takes over the NativeQueue; a null pointer yields a handle that owns nothing.
      /// </summary>
      public unsafe NativeQueueHandle(NativeQueue* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeQueue* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      /// <summary>
      /// Reached when the collector finalizes the handle, and calls Dispose with false.
      /// </summary>
      ~NativeQueueHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeActionHandle
   {
      /// <summary>
      /// The NativeAction becomes this handle's to free, so do not hand it to another handle.
      /// </summary>
      public unsafe NativeActionHandle(NativeAction* target) {
        toPtr = target;
        context = new marshal_context();
      }

      /// <summary>
      /// The null test lets this run on a handle built over null or already released.
      /// </summary>
      private unsafe void ReleaseTarget() {
        NativeAction* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeActionHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeWidgetHandle
   {
      /// <summary>
      /// Takes over the NativeWidget pointer as it is; nothing is copied or checked.
      /// </summary>
      public unsafe NativeWidgetHandle(NativeWidget* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeWidget* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          // Reset so the handle holds no target once the widget is freed.
          toPtr = null;
        }
      }

      ~NativeWidgetHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeWorkHandle
   {
      /// <summary>
      /// Owns the NativeWork from here on; any pointer the caller keeps may dangle after release.
      /// </summary>
      public unsafe NativeWorkHandle(NativeWork* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeWork* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeWorkHandle() {
        Dispose(false);
      }
   }

   internal partial class MaterialProcessingHandle
   {
      /// <summary>
      /// Takes over the SiSMaterialProcessing record, which is freed later through Module1.delete.
      /// </summary>
      public unsafe MaterialProcessingHandle(SiSMaterialProcessing* target) {
        toPtr = target;
        context = new marshal_context();
      }

      /// <summary>
      /// Frees the record once; toPtr is null afterward, so repeated calls return at once.
      /// </summary>
      private unsafe void ReleaseTarget() {
        SiSMaterialProcessing* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~MaterialProcessingHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeVertexHandle
   {
      /// <summary>
      /// Takes over the NativeVertex; the caller must not free it.
      /// </summary>
      public unsafe NativeVertexHandle(NativeVertex* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeVertex* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      /// <summary>
      /// Finalizer path for a vertex handle that was not disposed earlier.
      /// </summary>
      ~NativeVertexHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeWindowHandle
   {
      /// <summary>
      /// Owns the NativeWindow; two handles over one window would delete it twice.
      /// </summary>
      public unsafe NativeWindowHandle(NativeWindow* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeWindow* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeWindowHandle() {
        Dispose(false);
      }
   }

   internal partial class FilterOptionsItemHandle
   {
      /// <summary>
      /// Takes over the SiSFilterOptionsItemInfo record.
      /// </summary>
      public unsafe FilterOptionsItemHandle(SiSFilterOptionsItemInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSFilterOptionsItemInfo* target = toPtr;
        // Skips a record that was already released or never set.
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~FilterOptionsItemHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeZoneHandle
   {
      /// <summary>
      /// Owns the NativeZone from construction on.
      /// </summary>
      public unsafe NativeZoneHandle(NativeZone* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeZone* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeZoneHandle() {
        Dispose(false);
      }
   }

   internal partial class CerecGuideTypeHandle
   {
      /// <summary>
      /// Takes over its info record under the same single-owner rule as the other handles.
      /// </summary>
      public unsafe CerecGuideTypeHandle(SiSCerecGuideTypeInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSCerecGuideTypeInfo* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~CerecGuideTypeHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeDataCellHandle
   {
      /// <summary>
      /// Owns the NativeDataCell; a null pointer is allowed.
      /// </summary>
      public unsafe NativeDataCellHandle(NativeDataCell* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeDataCell* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeDataCellHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeViewHandle
   {
      /// <summary>
      /// Owns the NativeView; the caller must not delete it.
      /// </summary>
      public unsafe NativeViewHandle(NativeView* target) {
        toPtr = target;
        context = new marshal_context();
      }

      /// <summary>
      /// Only the first call reaches Module1.delete.
      /// </summary>
      private unsafe void ReleaseTarget() {
        NativeView* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeViewHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeUnitHandle
   {
      /// <summary>
      /// Owns the NativeUnit from here on.
      /// </summary>
      public unsafe NativeUnitHandle(NativeUnit* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeUnit* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeUnitHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeXformHandle
   {
      /// <summary>
      /// Owns the NativeXform; use one handle per pointer.
      /// </summary>
      public unsafe NativeXformHandle(NativeXform* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeXform* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeXformHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeDataSetHandle
   {
      /// <summary>
      /// Owns the NativeDataSet.
      /// </summary>
      public unsafe NativeDataSetHandle(NativeDataSet* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeDataSet* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeDataSetHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeQueryHandle
   {
      /// <summary>
      /// Owns the NativeQuery.
      /// </summary>
      public unsafe NativeQueryHandle(NativeQuery* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeQuery* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeQueryHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeDeviceHandle
   {
      /// <summary>
      /// Owns the NativeDevice; the same device must not back two handles.
      /// </summary>
      public unsafe NativeDeviceHandle(NativeDevice* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeDevice* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeDeviceHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeDisplayHandle
   {
      /// <summary>
      /// Owns the NativeDisplay.
      /// </summary>
      public unsafe NativeDisplayHandle(NativeDisplay* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeDisplay* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeDisplayHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeEventBlockHandle
   {
      /// <summary>
      /// Owns the NativeEventBlock.
      /// </summary>
      public unsafe NativeEventBlockHandle(NativeEventBlock* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeEventBlock* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeEventBlockHandle() {
        Dispose(false);
      }
   }

   internal partial class NativeEventHandle
   {
      /// <summary>
      /// Owns the NativeEvent.
      /// </summary>
      public unsafe NativeEventHandle(NativeEvent* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        NativeEvent* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          toPtr = null;
        }
      }

      ~NativeEventHandle() {
        Dispose(false);
      }
   }

   internal partial class ScanbodyTypeHandle
   {
      /// <summary>
      /// Takes over the SiSScanbodyTypeInfo record; the steps match every class above.
      /// </summary>
      public unsafe ScanbodyTypeHandle(SiSScanbodyTypeInfo* target) {
        toPtr = target;
        context = new marshal_context();
      }

      private unsafe void ReleaseTarget() {
        SiSScanbodyTypeInfo* target = toPtr;
        if (target != null) {
          Module1.delete(target);
          // After this reset, the handle owns nothing.
          toPtr = null;
        }
      }

      /// <summary>
      /// Calls Dispose(false), as every finalizer in these classes does.
      /// </summary>
      ~ScanbodyTypeHandle() {
        Dispose(false);
      }
   }
}
