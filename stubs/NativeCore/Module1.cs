// Stand-in for the native core's release entry points (Module1 of the unmanaged core library).
// Each destroy call takes down one record; with flag 1u it also frees the record's memory, as the
// flagged calls of the real core do. delete gives the memory back to the unmanaged heap. Every
// call is reported through Called, so a caller can see what the core was asked to do.
namespace ManagedBridge.interop
{
	using global::System;
	using global::System.Runtime.InteropServices;

	public static unsafe class Module1
	{
		/// <summary>
		/// Raised with the entry point's name and the record's address on every call.
		/// </summary>
		public static event Action<string, IntPtr> Called;

		private static void Destroy(string name, void* record, uint flags)
		{
			Called?.Invoke(name, (IntPtr)record);
			if ((flags & 1u) != 0u)
			{
				delete(record);
			}
		}

		public static void delete(void* record)
		{
			Called?.Invoke("delete", (IntPtr)record);
			Marshal.FreeHGlobal((IntPtr)record);
		}

		public static void kwr(SiSAcqAreaInfo* record, uint flags) => Destroy("kwr", record, flags);
		public static void lby(SiSAdhesiveCapInfo* record, uint flags) => Destroy("lby", record, flags);
		public static void lbs(SiSImplantInfo* record, uint flags) => Destroy("lbs", record, flags);
		public static void lbv(SiSMultiUnitAbutmentInfo* record, uint flags) => Destroy("lbv", record, flags);
		public static void lbb(SiSScanBodyOnePieceInfo* record, uint flags) => Destroy("lbb", record, flags);
		public static void lcb(SiSTiBaseConnectionInfo* record, uint flags) => Destroy("lcb", record, flags);
		public static void law(SiSTiScanInfo* record, uint flags) => Destroy("law", record, flags);

		public static void kga(SiSBlockShadeColorInfo* record) => Destroy("kga", record, 0u);
		public static void kgb(SiSCaseDetailsRestorationElementInfo* record) => Destroy("kgb", record, 0u);
		public static void kfn(SiSCaseDetailsRestorationInfo* record) => Destroy("kfn", record, 0u);
		public static void kff(SiSConfigPluginInfo* record) => Destroy("kff", record, 0u);
		public static void kfe(SiSDentineBlockInfo* record) => Destroy("kfe", record, 0u);
		public static void kfd(SiSModelAnalysisItemInfo* record) => Destroy("kfd", record, 0u);
		public static void kgc(SiSParameterPresetsInfo* record) => Destroy("kgc", record, 0u);
		public static void kfo(SiSParameterSetDTOInfo* record) => Destroy("kfo", record, 0u);
		public static void kef(SiSAcqLiveViewOptionInfo* record) => Destroy("kef", record, 0u);
		public static void kde(SiSBagelItemInfo* record) => Destroy("kde", record, 0u);
		public static void kdx(SiSConfigBlueCamInfo* record) => Destroy("kdx", record, 0u);
		public static void kea(SiSConfigInEos2Info* record) => Destroy("kea", record, 0u);
		public static void kdy(SiSConfigInEosBlueInfo* record) => Destroy("kdy", record, 0u);
		public static void kdv(SiSConfigOptionInfo* record) => Destroy("kdv", record, 0u);
		public static void keg(SiSRestorationElementSelectorInfo* record) => Destroy("keg", record, 0u);
		public static void hxz(SiSMaterial* record) => Destroy("hxz", record, 0u);
		public static void kds(SiSMillOptionsInfo* record) => Destroy("kds", record, 0u);
		public static void kdq(SiSSidePanelItemInfo* record) => Destroy("kdq", record, 0u);
		public static void huu(SiSThumbnailInfo* record) => Destroy("huu", record, 0u);
		public static void hwp(SiSToolAidItemInfo* record) => Destroy("hwp", record, 0u);
	}
}
