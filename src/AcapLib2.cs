/*
 * Exposes the native AcapLib2.dll frame-grabber driver to .NET through one static class of
 * P/Invoke declarations, two hand-written helpers, and the nested structs and constant groups
 * those calls exchange. A caller gets a board handle from hAcapOpen and passes it, with a channel
 * number, as hDev to the configuration, capture, serial, register and buffer calls; the GenICam
 * calls take an hPort IntPtr instead. The class keeps no state of its own, so that handle and
 * channel are the only context shared between calls. AcapMemCopy chains AcapGetBufferAddress with
 * a managed copy to lift a frame into a byte array, and AcapGetCameraPropertyList stages a large
 * result struct in unmanaged memory before copying it back. Many board entry points are declared
 * twice, once with an IntPtr handle and once, marked Obsolete, with an int handle, both bound to
 * the same native name.
 */
namespace Midalor
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// All members are static and there are no fields, so an instance would carry nothing and every
    /// call goes straight to AcapLib2.dll. The runtime resolves the DLL and each entry point on
    /// first use of a declaration. A missing DLL or export therefore surfaces as
    /// DllNotFoundException or EntryPointNotFoundException at that call rather than when the class
    /// loads, and a DLL built for the other bitness fails with BadImageFormatException.
    /// </summary>
    public class AcapLib2
    {
        /// <summary>
        /// Reads a camera node's property list through the private IntPtr-based extern of the same
        /// name. The native result is written into a temporary unmanaged block, then copied into
        /// the caller's existing ACL_CAM_PROPERTY_LIST object, and the native return code is handed
        /// back as is. pPropList must not be null: Marshal.SizeOf on a null object throws
        /// ArgumentNullException before any memory is allocated.
        /// </summary>
        public static int AcapGetCameraPropertyList(IntPtr hDev, int nCh, string pNodeName, int nOption, ref ACL_CAM_PROPERTY_LIST pPropList)
        {
            // Marshal.SizeOf gives the unmanaged layout size, not the managed one. That is 8 bytes
            // for PropertyNum plus 32 names of 128 bytes, 32 values of 2048 bytes and 32
            // attributes of 128 bytes: 8 + 4096 + 65536 + 4096 = 73,736 bytes. AllocHGlobal does
            // not clear this block.
            IntPtr pBuffer = Marshal.AllocHGlobal(Marshal.SizeOf((object) pPropList));
            // Only the pointer goes to native code. The fields already in pPropList are never
            // copied into the block, so anything the caller put there is not seen by the driver.
            int result = AcapGetCameraPropertyList(hDev, nCh, pNodeName, nOption, pBuffer);
            // PtrToStructure(IntPtr, object) fills an existing instance and accepts formatted
            // classes but rejects boxed value types, so this path depends on ACL_CAM_PROPERTY_LIST
            // being a class. The copy runs whatever result holds, so after a failed call the object
            // receives whatever bytes the block contains.
            Marshal.PtrToStructure(pBuffer, (object) pPropList);
            // The block is released before returning, so the managed copy made above is the only
            // surviving form of the list.
            Marshal.FreeHGlobal(pBuffer);
            // The driver's status is returned unchanged, with no translation and no exception.
            return result;
        }

        /// <summary>
        /// Copies one captured frame from the driver's buffer for channel nCh and memory slot nMem
        /// into pImg and reports success as a bool. It asks the driver for the buffer's address and
        /// sizes the copy as w * h pixels times whole bytes per pixel. It then copies that many
        /// bytes in one block, so the source is treated as tightly packed rows with no padding. Any
        /// managed exception inside becomes false instead of propagating.
        /// </summary>
        public static bool AcapMemCopy(IntPtr hDev, int nCh, int nMem, int w, int h, int bit, byte[] pImg)
        {
            try
            {
                // Starts at zero and is overwritten through the ref argument by
                // AcapGetBufferAddress.
                IntPtr pAddress = IntPtr.Zero;
                // Rounds the bit depth up to whole bytes: bit 8 gives 1, bit 10 or 12 gives 2, bit
                // 24 gives 3 and bit 1 gives 1. Bit 0 gives 0 bytes per pixel, which makes the
                // copy length zero.
                int bytesPerPixel = (bit + 7) / 8;
                // COMMON.ACL_IMAGE_PTR is the ulType selector for the image buffer's address.
                // The call's return value is not read, so the outcome of this method rests on the
                // copy below.
                AcapGetBufferAddress(hDev, nCh, COMMON.ACL_IMAGE_PTR, nMem, ref pAddress);
                // Copies w * h * bytesPerPixel bytes from the start of the buffer; a 2048 x 1000
                // frame at bit 10 gives 2048 * 1000 * 2 = 4,096,000 bytes. pImg must hold at least that
                // many bytes, or Marshal.Copy throws ArgumentOutOfRangeException; a null pImg
                // throws ArgumentNullException, and both end as false. The product is plain int
                // arithmetic. In the default unchecked context, 50000 x 50000 at one byte wraps to
                // -1,794,967,296, which Marshal.Copy also rejects.
                Marshal.Copy(pAddress, pImg, 0, (w * h) * bytesPerPixel);
            }
            catch (Exception)
            {
                // Every managed exception from the lookup or the copy is turned into false here,
                // with no detail kept. On .NET Framework 4 and later, an access violation raised
                // by reading an invalid native address is a corrupted-state exception. This
                // handler does not receive it, so such a read still ends the process.
                return false;
            }
            // True means the byte count was copied; it says nothing about whether the driver had
            // finished writing a frame into that buffer.
            return true;
        }

        /// <summary>
        /// Starts the GenICam group, which takes an hPort IntPtr rather than the hDev and channel
        /// pair. Feature and file names are marshalled as null-terminated ANSI strings, so
        /// characters outside the system code page are converted lossily. A string argument travels
        /// into native code only and is not copied back.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamAttachCameraXML")]
        public static extern int AcapGenICamAttachCameraXML(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string pFileName);
        /// <summary>
        /// The list struct is 8 + 64 * 128 + 64 * 8 + 8 + 64 * 128 = 16,912 bytes unmanaged and,
        /// being passed by ref, is marshalled in and back out. Any of its arrays allocated before
        /// the call must have exactly 64 elements, or marshalling throws ArgumentException.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamCategoryFeatureList")]
        public static extern int AcapGenICamCategoryFeatureList(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string pCategoryName, int nOption, ref ACL_CAM_FEATURE_LIST pList);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamExecuteCommand")]
        public static extern int AcapGenICamExecuteCommand(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature);
        /// <summary>
        /// UnmanagedType.U1 marshals the bool as a single byte holding 0 or 1, instead of the
        /// default four-byte Win32 BOOL.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetBoolean")]
        public static extern int AcapGenICamGetBoolean(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, [MarshalAs(UnmanagedType.U1)] ref bool pbValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetCameraXML")]
        public static extern int AcapGenICamGetCameraXML(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string pFileName);
        /// <summary>
        /// pIsDone is a one-byte bool passed by ref, marshalled the same way as pbValue in
        /// AcapGenICamGetBoolean.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetCommandDone")]
        public static extern int AcapGenICamGetCommandDone(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, [MarshalAs(UnmanagedType.U1)] ref bool pIsDone);
        /// <summary>
        /// The count is a 64-bit ulong. AcapGenICamGetEnumEntryName takes its index as a ulong too,
        /// so the two can be used together without narrowing.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetEnumEntryCount")]
        public static extern int AcapGenICamGetEnumEntryCount(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, ref ulong piCount);
        /// <summary>
        /// sValue is marshalled as an ANSI buffer sized from the StringBuilder's Capacity and
        /// copied back after the call, so its capacity bounds the text that can come back. piSize
        /// is a UIntPtr, giving it native size_t width in both 32-bit and 64-bit processes. Being
        /// by ref, it carries a size in and a size out.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetEnumEntryName")]
        public static extern int AcapGenICamGetEnumEntryName(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, ulong iIndex, StringBuilder sValue, ref UIntPtr piSize);
        /// <summary>
        /// Uses the same output pattern as the enum-entry call: the StringBuilder receives text and
        /// piSize is exchanged by reference as a pointer-sized value.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetEnumeration")]
        public static extern int AcapGenICamGetEnumeration(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, StringBuilder sValue, ref UIntPtr piSize);
        /// <summary>
        /// Reads a feature as text through the StringBuilder and size pair. AcapGenICamSetFeature
        /// sends text the other way as an input-only ANSI string.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetFeature")]
        public static extern int AcapGenICamGetFeature(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, StringBuilder pcValue, ref UIntPtr piSize);
        /// <summary>
        /// ACL_CAM_FEATURE_INFO is 4,160 bytes unmanaged. It holds two ints (8 bytes), 32 entry
        /// strings of 128 bytes (4,096) and a 32-byte AccessMode. Three doubles (24 bytes) follow
        /// at offset 4,136, which is already 8-byte aligned, so no padding is inserted.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetFeatureInfo")]
        public static extern int AcapGenICamGetFeatureInfo(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string pFeatureName, int nOption, ref ACL_CAM_FEATURE_INFO pFeatureInfo);
        /// <summary>
        /// Float and integer features use double and long, 8-byte values passed by reference, so
        /// the result lands in the caller's variable.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetFloat")]
        public static extern int AcapGenICamGetFloat(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, ref double pdValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetInteger")]
        public static extern int AcapGenICamGetInteger(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, ref long piValue);
        /// <summary>
        /// Returns a raw IntPtr, and nothing in this class tracks or releases it. The interface
        /// getter takes only the board handle, while the local and remote device getters also take
        /// a channel.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetInterfaceHandle")]
        public static extern IntPtr AcapGenICamGetInterfaceHandle(IntPtr hDev);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetLocalDeviceHandle")]
        public static extern IntPtr AcapGenICamGetLocalDeviceHandle(IntPtr hDev, int nCh);
        /// <summary>
        /// Unlike the camera property call, this one has no managed wrapper here; pPropList is a
        /// bare pointer. The caller must supply unmanaged memory of a suitable size and copy the
        /// result out afterwards, as AcapGetCameraPropertyList does with AllocHGlobal,
        /// PtrToStructure and FreeHGlobal.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetPropertyList")]
        public static extern int AcapGenICamGetPropertyList(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string pCategoryName, int nOption, IntPtr pPropList);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetRemoteDeviceHandle")]
        public static extern IntPtr AcapGenICamGetRemoteDeviceHandle(IntPtr hDev, int nCh);
        /// <summary>
        /// The stream count comes back as an unsigned 32-bit value, while
        /// AcapGenICamGetStreamHandle takes its index as a signed int.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetStreamCount")]
        public static extern int AcapGenICamGetStreamCount(IntPtr hPort, ref uint piStreamCount);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetStreamHandle")]
        public static extern IntPtr AcapGenICamGetStreamHandle(IntPtr hPort, int iStreamIndex);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamGetString")]
        public static extern int AcapGenICamGetString(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, StringBuilder sValue, ref UIntPtr piSize);
        /// <summary>
        /// pBuffer is untyped memory supplied by the caller, from AllocHGlobal or a pinned managed
        /// array, and it must stay valid for the whole call. piSize is pointer-sized and passed by
        /// ref, and iAddress is a 64-bit unsigned address.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamReadPort")]
        public static extern int AcapGenICamReadPort(IntPtr hPort, ulong iAddress, IntPtr pBuffer, ref UIntPtr piSize);
        /// <summary>
        /// Writes the bool as one byte, matching the U1 marshalling used by AcapGenICamGetBoolean.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamSetBoolean")]
        public static extern int AcapGenICamSetBoolean(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, [MarshalAs(UnmanagedType.U1)] bool bValue);
        /// <summary>
        /// Sets an enumeration by entry name passed as an ANSI string, not by index.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamSetEnumeration")]
        public static extern int AcapGenICamSetEnumeration(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, [MarshalAs(UnmanagedType.LPStr)] string sValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamSetFeature")]
        public static extern int AcapGenICamSetFeature(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, [MarshalAs(UnmanagedType.LPStr)] string pcValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamSetFloat")]
        public static extern int AcapGenICamSetFloat(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, double dValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamSetInteger")]
        public static extern int AcapGenICamSetInteger(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, long iValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamSetString")]
        public static extern int AcapGenICamSetString(IntPtr hPort, [MarshalAs(UnmanagedType.LPStr)] string sFeature, [MarshalAs(UnmanagedType.LPStr)] string sValue);
        /// <summary>
        /// Mirrors AcapGenICamReadPort with the same buffer and size conventions; here the buffer
        /// supplies the bytes.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGenICamWritePort")]
        public static extern int AcapGenICamWritePort(IntPtr hPort, ulong iAddress, IntPtr pBuffer, ref UIntPtr piSize);
        /// <summary>
        /// Five bit-layout settings come back through int variables passed by ref. Ref marshals
        /// both ways, so the caller's prior values are sent in as well.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetBitAssign", CharSet=CharSet.Ansi)]
        public static extern int AcapGetBitAssign(IntPtr hDev, int nCh, ref int npCameraBit, ref int npBitShift, ref int npTapNum, ref int npTapDir, ref int npCLMask);
        /// <summary>
        /// Binds to the same native AcapGetBitAssign as the overload above and differs only in
        /// carrying the handle as a 32-bit int. Obsolete with a message and no error flag makes
        /// each use raise a warning rather than fail the build. An int holds the value returned by
        /// the int-returning AcapOpen, but in a 64-bit process a pointer-sized handle does not fit
        /// in it. The same pairing recurs for many board calls below.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetBitAssign", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetBitAssign(int hDev, int nCh, ref int npCameraBit, ref int npBitShift, ref int npTapNum, ref int npTapDir, ref int npCLMask);
        /// <summary>
        /// Fills a whole BITASSIGNINFO, a 128-byte struct passed by ref. Any of its three arrays
        /// allocated before the call must have exactly 8, 2 and 12 elements, matching the SizeConst
        /// values, or marshalling throws ArgumentException.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetBitAssignEx", CharSet=CharSet.Ansi)]
        public static extern int AcapGetBitAssignEx(IntPtr hDev, int nCh, ref BITASSIGNINFO pBitAssignInfo);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetBitAssignEx", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetBitAssignEx(int hDev, int nCh, ref BITASSIGNINFO pBitAssignInfo);
        /// <summary>
        /// Fills the older ACAPBOARDINFO, which has room for 16 boards, each with a 16-byte name
        /// and an ID; ACAPBOARDINFOEX has 8 richer entries instead. Neither board-info call takes a
        /// handle or a channel.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetBoardInfo")]
        [Obsolete]
        public static extern int AcapGetBoardInfo(ref ACAPBOARDINFO pAcapBoardInfo);
        /// <summary>
        /// The result struct is 392 bytes with default packing: a 4-byte count, 4 bytes of padding,
        /// then eight 48-byte entries. If stBoardIndex is allocated beforehand, it needs exactly 8
        /// elements.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetBoardInfoEx", CharSet=CharSet.Ansi)]
        public static extern int AcapGetBoardInfoEx(ref ACAPBOARDINFOEX pAcapBoardInfoEx);
        /// <summary>
        /// ulType chooses which address the driver reports and nMemNum selects the buffer slot; the
        /// pointer comes back by ref. AcapMemCopy calls this form with ulType ACL_IMAGE_PTR and reads from
        /// the returned address.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetBufferAddress", CharSet=CharSet.Ansi)]
        public static extern int AcapGetBufferAddress(IntPtr hDev, int nCh, uint ulType, int nMemNum, ref IntPtr pAddress);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetBufferAddress", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetBufferAddress(int hDev, int nCh, uint ulType, int nMemNum, ref IntPtr pAddress);
        /// <summary>
        /// Camera-side counterpart of AcapGenICamCategoryFeatureList, addressed by board handle and
        /// channel instead of an hPort. It fills the same 16,912-byte ACL_CAM_FEATURE_LIST.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetCameraCategoryFeatureList")]
        public static extern int AcapGetCameraCategoryFeatureList(IntPtr hDev, int nCh, [MarshalAs(UnmanagedType.LPStr)] string pCategoryName, int nOption, ref ACL_CAM_FEATURE_LIST pList);
        /// <summary>
        /// Returns the same ACL_CAM_FEATURE_INFO as AcapGenICamGetFeatureInfo, but selects the
        /// feature through the board handle and channel.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetCameraFeatureInfo", CharSet=CharSet.Ansi)]
        public static extern int AcapGetCameraFeatureInfo(IntPtr hDev, int nCh, [MarshalAs(UnmanagedType.LPStr)] string pFeatureName, int nOption, ref ACL_CAM_FEATURE_INFO pFeatureInfo);
        /// <summary>
        /// Private, so callers reach it only through the public overload at the top of the class,
        /// which allocates and frees the memory this pointer refers to.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetCameraPropertyList")]
        private static extern int AcapGetCameraPropertyList(IntPtr hDev, int nCh, [MarshalAs(UnmanagedType.LPStr)] string pNodeName, int nOption, IntPtr pPropList);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetDmaOptionEx", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetDmaOptionEx(int hDev, int nCh, int nMemNum, ref uint dwpBuffInfoSize, ref IntPtr pAclBuffInfo);
        /// <summary>
        /// dwpBuffInfoSize and pAclBuffInfo both come back by ref. The second is a pointer, not a
        /// managed struct, so reading what it points to needs Marshal.PtrToStructure with a
        /// matching type.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetDmaOptionEx", CharSet=CharSet.Ansi)]
        public static extern int AcapGetDmaOptionEx(IntPtr hDev, int nCh, int nMemNum, ref uint dwpBuffInfoSize, ref IntPtr pAclBuffInfo);
        /// <summary>
        /// The getter returns nine values, while AcapSetEncoder takes eight after the handle and
        /// channel; ulpComp2Count has no setter argument.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetEncoder", CharSet=CharSet.Ansi)]
        public static extern int AcapGetEncoder(IntPtr hDev, int nCh, ref int npEncEnable, ref int npEncMode, ref int npEncStart, ref int npEncPhase, ref int npEncDirection, ref int npZPhaseEnable, ref uint ulpCompare1, ref uint ulpCompare2, ref uint ulpComp2Count);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetEncoder", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetEncoder(int hDev, int nCh, ref int npEncEnable, ref int npEncMode, ref int npEncStart, ref int npEncPhase, ref int npEncDirection, ref int npZPhaseEnable, ref uint ulpCompare1, ref uint ulpCompare2, ref uint ulpComp2Count);
        /// <summary>
        /// Trigger enable, mode, delay and chatter come back as ints and the timeout as an unsigned
        /// int, in the same order AcapSetExternalTrigger takes them.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetExternalTrigger", CharSet=CharSet.Ansi)]
        public static extern int AcapGetExternalTrigger(IntPtr hDev, int nCh, ref int npExtTrgEn, ref int npExtTrgMode, ref int npExtTrgDly, ref int npExtTrgChatter, ref uint ulpTimeout);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetExternalTrigger", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetExternalTrigger(int hDev, int nCh, ref int npExtTrgEn, ref int npExtTrgMode, ref int npExtTrgDly, ref int npExtTrgChatter, ref uint ulpTimeout);
        /// <summary>
        /// Takes no handle. cpFileName goes in as an ANSI string, and cpVerRev receives text into a
        /// StringBuilder whose Capacity sets the buffer size.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetFileVersion", CharSet=CharSet.Ansi)]
        public static extern int AcapGetFileVersion([MarshalAs(UnmanagedType.LPStr)] string cpFileName, StringBuilder cpVerRev);
        /// <summary>
        /// Uses out rather than ref, so the three ints are not sent to the driver and need no
        /// initial values. C# treats all three as assigned once the call returns.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetFrameNo", CharSet=CharSet.Ansi)]
        public static extern int AcapGetFrameNo(IntPtr hDev, int nCh, out int npFrame, out int npLine, out int npIndex);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetFrameNo", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetFrameNo(int hDev, int nCh, out int npFrame, out int npLine, out int npIndex);
        /// <summary>
        /// This obsolete overload omits CharSet. CharSet.Ansi is the DllImport default, so it
        /// marshals exactly like the declarations that spell it out, and the signature has no
        /// strings anyway.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetGPOut")]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetGPOut(int hDev, int nCh, ref uint dwpOutputLevel);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetGPOut", CharSet=CharSet.Ansi)]
        public static extern int AcapGetGPOut(IntPtr hDev, int nCh, ref uint dwpOutputLevel);
        /// <summary>
        /// ulType picks the setting to read, using codes of the COMMON kind, and nMemNum picks a
        /// buffer slot. The value comes back as an int by ref.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetInfo", CharSet=CharSet.Ansi)]
        public static extern int AcapGetInfo(IntPtr hDev, int nCh, uint ulType, int nMemNum, ref int npValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetInfo", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetInfo(int hDev, int nCh, uint ulType, int nMemNum, ref int npValue);
        /// <summary>
        /// Returns void, so error details arrive only through the ACAPERRORINFO struct. bErrReset
        /// is declared as an int rather than a bool.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetLastErrorCode", CharSet=CharSet.Ansi)]
        public static extern void AcapGetLastErrorCode(ref ACAPERRORINFO pAcapErrInfo, int bErrReset);
        /// <summary>
        /// Takes a channel but no board handle, and returns an int as well as filling
        /// ACAPERRORINFOEX by ref. That struct is 2,204 bytes per call: 28 bytes of codes, a
        /// 128-byte reserved array and a 2,048-byte message.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetLastErrorCodeEx", CharSet=CharSet.Ansi)]
        public static extern int AcapGetLastErrorCodeEx(int nCh, ref ACAPERRORINFOEX pAcapErrInfoEx, int bErrReset);
        /// <summary>
        /// Exposure cycle and exposure are unsigned and polarity is a signed int, in the order
        /// AcapSetLineTrigger expects.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetLineTrigger", CharSet=CharSet.Ansi)]
        public static extern int AcapGetLineTrigger(IntPtr hDev, int nCh, ref uint ulpExpCycle, ref uint ulpExposure, ref int npExpPol);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetLineTrigger", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetLineTrigger(int hDev, int nCh, ref uint ulpExpCycle, ref uint ulpExposure, ref int npExpPol);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetReg", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetReg(int hDev, int nCh, int nRegType, uint dwAddress, ref uint dwpValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetReg", CharSet=CharSet.Ansi)]
        public static extern int AcapGetReg(IntPtr hDev, int nCh, int nRegType, uint dwAddress, ref uint dwpValue);
        /// <summary>
        /// Adds npExpUnit and npCCSel to the line-trigger values, matching AcapSetShutterTrigger
        /// argument for argument.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetShutterTrigger", CharSet=CharSet.Ansi)]
        public static extern int AcapGetShutterTrigger(IntPtr hDev, int nCh, ref uint ulpExpCycle, ref uint ulpExposure, ref int npExpPol, ref int npExpUnit, ref int npCCSel);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetShutterTrigger", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetShutterTrigger(int hDev, int nCh, ref uint ulpExpCycle, ref uint ulpExposure, ref int npExpPol, ref int npExpUnit, ref int npCCSel);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetStrobe")]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGetStrobe(int hDev, int nCh, ref int npStrobeEn, ref ushort wpStrobeDelay, ref ushort wpStrobeTime);
        /// <summary>
        /// Reads the enable flag as an int and the two strobe timings as ushort values by ref.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGetStrobe", CharSet=CharSet.Ansi)]
        public static extern int AcapGetStrobe(IntPtr hDev, int nCh, ref int npStrobeEn, ref ushort wpStrobeDelay, ref ushort wpStrobeTime);
        /// <summary>
        /// AcapSrcImage is passed by value, so any change the driver makes to it is not copied
        /// back; pAcapDstImage is by ref, so its fields return after the call. Both structs embed
        /// 256 IntPtr slots, 2 KB in a 64-bit process. Any array placed in those slots must have
        /// exactly 256 elements.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapImageConvert", CharSet=CharSet.Ansi)]
        public static extern int AcapImageConvert(IntPtr hDev, int nCh, ACAPSRCIMAGE AcapSrcImage, int nDivUni, int nMode, ref ACAPDSTIMAGE pAcapDstImage);
        [DllImport("AcapLib2.dll", EntryPoint="AcapImageConvert", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapImageConvert(int hDev, int nCh, ACAPSRCIMAGE AcapSrcImage, int nDivUni, int nMode, ref ACAPDSTIMAGE pAcapDstImage);
        /// <summary>
        /// Declared as hAcapOpen but bound to the native AcapOpen, and it returns the handle as an
        /// IntPtr, keeping full pointer width. cpBoardName is a plain string, marshalled as ANSI
        /// through the CharSet setting. The class keeps no copy of the handle; AcapClose takes it
        /// back together with a channel.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapOpen", CharSet=CharSet.Ansi)]
        public static extern IntPtr hAcapOpen(string cpBoardName, int nBoardNo, int nCh);
        /// <summary>
        /// The same native call with the result narrowed to an int; the int-handle overloads
        /// throughout the class take this kind of value.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapOpen", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of return value to \"IntPtr\" and use AcapOpen")]
        public static extern int AcapOpen(string cpBoardName, int nBoardNo, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapClose")]
        public static extern int AcapClose(IntPtr hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapClose", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapClose(int hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGrabAbort", CharSet=CharSet.Ansi)]
        public static extern int AcapGrabAbort(IntPtr hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGrabAbort")]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGrabAbort(int hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGrabStart", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGrabStart(int hDev, int nCh, int nInputNum);
        /// <summary>
        /// nInputNum is passed through as a plain int. The start, stop and abort calls otherwise
        /// take only the handle and channel.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapGrabStart", CharSet=CharSet.Ansi)]
        public static extern int AcapGrabStart(IntPtr hDev, int nCh, int nInputNum);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGrabStop", CharSet=CharSet.Ansi)]
        public static extern int AcapGrabStop(IntPtr hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapGrabStop", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapGrabStop(int hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapReflectParam")]
        public static extern int AcapReflectParam(IntPtr hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapReflectParam", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapReflectParam(int hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapRegistCallback", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapRegistCallback(int hDev, int nCh, uint dwEventMask, IntPtr fEventFunc);
        /// <summary>
        /// fEventFunc is a raw function pointer, and dwEventMask takes bit flags such as those in
        /// EVENT. A pointer obtained from Marshal.GetFunctionPointerForDelegate does not keep its
        /// delegate alive. The delegate must stay reachable, for example through a static field,
        /// for as long as the driver may call it, or the garbage collector can reclaim it.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapRegistCallback", CharSet=CharSet.Ansi)]
        public static extern int AcapRegistCallback(IntPtr hDev, int nCh, uint dwEventMask, IntPtr fEventFunc);
        [DllImport("AcapLib2.dll", EntryPoint="AcapRegistCallbackEx", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapRegistCallbackEx(int hDev, int nCh, uint dwEventMask, IntPtr fEventFunc, IntPtr pParam);
        /// <summary>
        /// Adds pParam, an opaque pointer passed with the callback, and the same delegate-lifetime
        /// rule applies. If pParam is made from a GCHandle, the caller is responsible for freeing
        /// that handle once callbacks stop.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapRegistCallbackEx", CharSet=CharSet.Ansi)]
        public static extern int AcapRegistCallbackEx(IntPtr hDev, int nCh, uint dwEventMask, IntPtr fEventFunc, IntPtr pParam);
        /// <summary>
        /// Both ROI images are passed by value, so any change native code makes to either struct is
        /// not copied back. Each struct carries a pBuffer pointer and an inline ROIIMAGE rectangle.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapRoiConvert", CharSet=CharSet.Ansi)]
        public static extern int AcapRoiConvert(IntPtr hDev, int nCh, ACAPROIIMAGE AcapSrcRoiImage, ACAPROIIMAGE AcapDstRoiImage);
        [DllImport("AcapLib2.dll", EntryPoint="AcapRoiConvert", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapRoiConvert(int hDev, int nCh, ACAPROIIMAGE AcapSrcRoiImage, ACAPROIIMAGE AcapDstRoiImage);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSelectFile", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSelectFile(int hDev, int nCh, [MarshalAs(UnmanagedType.LPStr)] string cpFileName, int nReadWriteFlag);
        /// <summary>
        /// cpFileName is an ANSI string and nReadWriteFlag is a plain int. FILE lists ACL_FILE_READ
        /// as 0 and ACL_FILE_WRITE as 1.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSelectFile", CharSet=CharSet.Ansi)]
        public static extern int AcapSelectFile(IntPtr hDev, int nCh, [MarshalAs(UnmanagedType.LPStr)] string cpFileName, int nReadWriteFlag);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialClose", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSerialClose(int hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialClose", CharSet=CharSet.Ansi)]
        public static extern int AcapSerialClose(IntPtr hDev, int nCh);
        /// <summary>
        /// The five serial settings come back as ints by ref, in the order AcapSerialSetParameter
        /// takes them.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialGetParameter", CharSet=CharSet.Ansi)]
        public static extern int AcapSerialGetParameter(IntPtr hDev, int nCh, ref int npBaudRate, ref int npDataBit, ref int npParity, ref int npStopBit, ref int npFlow);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialGetParameter", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSerialGetParameter(int hDev, int nCh, ref int npBaudRate, ref int npDataBit, ref int npParity, ref int npStopBit, ref int npFlow);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialOpen", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSerialOpen(int hDev, int nCh);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialOpen", CharSet=CharSet.Ansi)]
        public static extern int AcapSerialOpen(IntPtr hDev, int nCh);
        /// <summary>
        /// cpReadCommand is a StringBuilder, marshalled as an ANSI buffer sized from its Capacity
        /// and copied back after the call. That capacity is independent of the nBufferSize value
        /// passed beside it. cpEndStr goes in as an ANSI string, and npByte comes back by ref.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialRead", CharSet=CharSet.Ansi)]
        public static extern int AcapSerialRead(IntPtr hDev, int nCh, int bAscii, uint ulTimeout, int nBufferSize, [MarshalAs(UnmanagedType.LPStr)] string cpEndStr, StringBuilder cpReadCommand, ref int npByte);
        /// <summary>
        /// The obsolete overload receives the read into a byte[] instead of a StringBuilder. A byte
        /// array is blittable and pinned for the call, so the driver writes into it directly and
        /// nothing is reinterpreted as text.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialRead", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSerialRead(int hDev, int nCh, int bAscii, uint ulTimeout, int nBufferSize, [MarshalAs(UnmanagedType.LPStr)] string cpEndStr, byte[] cpReadCommand, ref int npByte);
        /// <summary>
        /// Binary reads go into an IntPtr buffer that the caller allocates or pins, and npByte
        /// comes back by ref. nAdress is an int, unlike the 64-bit ulong address of
        /// AcapGenICamReadPort.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialReadBinary")]
        public static extern int AcapSerialReadBinary(IntPtr hDev, int nCh, uint ulTimeout, int nAdress, int nBufferSize, IntPtr cpBinaryBuffer, ref int npByte);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialSetParameter", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSerialSetParameter(int hDev, int nCh, int nBaudRate, int nDataBit, int nParity, int nStopBit, int nFlow);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialSetParameter", CharSet=CharSet.Ansi)]
        public static extern int AcapSerialSetParameter(IntPtr hDev, int nCh, int nBaudRate, int nDataBit, int nParity, int nStopBit, int nFlow);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialWrite", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSerialWrite(int hDev, int nCh, int bAscii, [MarshalAs(UnmanagedType.LPStr)] string cpWriteCommand, [MarshalAs(UnmanagedType.LPStr)] string cpStartStr, [MarshalAs(UnmanagedType.LPStr)] string cpEndStr);
        /// <summary>
        /// All three text arguments go in as ANSI strings, and bAscii is an int rather than a bool.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialWrite", CharSet=CharSet.Ansi)]
        public static extern int AcapSerialWrite(IntPtr hDev, int nCh, int bAscii, [MarshalAs(UnmanagedType.LPStr)] string cpWriteCommand, [MarshalAs(UnmanagedType.LPStr)] string cpStartStr, [MarshalAs(UnmanagedType.LPStr)] string cpEndStr);
        /// <summary>
        /// Sends bytes from caller-supplied unmanaged memory; nothing comes back except the return
        /// code.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSerialWriteBinary")]
        public static extern int AcapSerialWriteBinary(IntPtr hDev, int nCh, int nAddress, int nBufferSize, IntPtr cpBinaryBuffer);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetBitAssign", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetBitAssign(int hDev, int nCh, int nCameraBit, int nBitShift, int nTapNum, int nTapDir, int nCLMask);
        /// <summary>
        /// Takes the five settings AcapGetBitAssign reads, in the same order: camera bit, bit
        /// shift, tap number, tap direction and CL mask.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetBitAssign", CharSet=CharSet.Ansi)]
        public static extern int AcapSetBitAssign(IntPtr hDev, int nCh, int nCameraBit, int nBitShift, int nTapNum, int nTapDir, int nCLMask);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetBitAssignEx", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetBitAssignEx(int hDev, int nCh, ref BITASSIGNINFO pBitAssignInfo);
        /// <summary>
        /// Sends the 128-byte BITASSIGNINFO by ref, so it is also copied back after the call. The
        /// array-length rule of AcapGetBitAssignEx applies here too.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetBitAssignEx", CharSet=CharSet.Ansi)]
        public static extern int AcapSetBitAssignEx(IntPtr hDev, int nCh, ref BITASSIGNINFO pBitAssignInfo);
        /// <summary>
        /// Hands the driver an address for slot nMemNum. The IntPtr is passed by value, and nothing
        /// in this class allocates or frees the memory behind it.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetBufferAddress", CharSet=CharSet.Ansi)]
        public static extern int AcapSetBufferAddress(IntPtr hDev, int nCh, uint ulType, int nMemNum, IntPtr pAddress);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetBufferAddress", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetBufferAddress(int hDev, int nCh, uint ulType, int nMemNum, IntPtr pAddress);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetDmaOptionEx", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetDmaOptionEx(int hDev, int nCh, int nMemNum, IntPtr pAclBuffInfo);
        /// <summary>
        /// Takes the buffer info as a bare pointer, so a struct for it must first be written into
        /// unmanaged memory, for example with Marshal.StructureToPtr.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetDmaOptionEx", CharSet=CharSet.Ansi)]
        public static extern int AcapSetDmaOptionEx(IntPtr hDev, int nCh, int nMemNum, IntPtr pAclBuffInfo);
        /// <summary>
        /// The two compare values are 32-bit unsigned, and the other six settings are ints.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetEncoder", CharSet=CharSet.Ansi)]
        public static extern int AcapSetEncoder(IntPtr hDev, int nCh, int nEncEnable, int nEncMode, int nEncStart, int nEncPhase, int nEncDirection, int nZPhaseEnable, uint ulCompare1, uint ulCompare2);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetEncoder", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetEncoder(int hDev, int nCh, int nEncEnable, int nEncMode, int nEncStart, int nEncPhase, int nEncDirection, int nZPhaseEnable, uint ulCompare1, uint ulCompare2);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetEvent", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetEvent(int hDev, int nCh, uint dwEvent, int bEventEnable);
        /// <summary>
        /// dwEvent is an unsigned event code and bEventEnable is an int.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetEvent", CharSet=CharSet.Ansi)]
        public static extern int AcapSetEvent(IntPtr hDev, int nCh, uint dwEvent, int bEventEnable);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetExternalTrigger")]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetExternalTrigger(int hDev, int nCh, int nExtTrgEn, int nExtTrgMode, int nExtTrgDly, int nExtTrgChatter, uint ulTimeout);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetExternalTrigger")]
        public static extern int AcapSetExternalTrigger(IntPtr hDev, int nCh, int nExtTrgEn, int nExtTrgMode, int nExtTrgDly, int nExtTrgChatter, uint ulTimeout);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetGPOut", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetGPOut(int hDev, int nCh, uint dwOutputLevel);
        /// <summary>
        /// dwOutputLevel is sent by value as a 32-bit unsigned word, and AcapGetGPOut reads it back
        /// by ref.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetGPOut", CharSet=CharSet.Ansi)]
        public static extern int AcapSetGPOut(IntPtr hDev, int nCh, uint dwOutputLevel);
        /// <summary>
        /// Writes one setting chosen by ulType for slot nMemNum. The value is a signed int, so a
        /// setting above 2,147,483,647 needs an unchecked cast.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetInfo", CharSet=CharSet.Ansi)]
        public static extern int AcapSetInfo(IntPtr hDev, int nCh, uint ulType, int nMemNum, int nValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetInfo", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetInfo(int hDev, int nCh, uint ulType, int nMemNum, int nValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetLineTrigger", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetLineTrigger(int hDev, int nCh, uint ulExpCycle, uint ulExposure, int nExpPol);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetLineTrigger", CharSet=CharSet.Ansi)]
        public static extern int AcapSetLineTrigger(IntPtr hDev, int nCh, uint ulExpCycle, uint ulExposure, int nExpPol);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetReg", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetReg(int hDev, int nCh, int nRegType, uint dwAddress, uint dwValue);
        /// <summary>
        /// nRegType and dwAddress select the register, and dwValue is written as a 32-bit unsigned
        /// word. AcapGetReg uses the same addressing and reads by ref.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetReg", CharSet=CharSet.Ansi)]
        public static extern int AcapSetReg(IntPtr hDev, int nCh, int nRegType, uint dwAddress, uint dwValue);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetShutterTrigger", CharSet=CharSet.Ansi)]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetShutterTrigger(int hDev, int nCh, uint ulExpCycle, uint ulExposure, int nExpPol, int nExpUnit, int nCCSel);
        /// <summary>
        /// Takes unsigned cycle and exposure, then polarity, unit and CC selector as ints,
        /// mirroring AcapGetShutterTrigger.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetShutterTrigger", CharSet=CharSet.Ansi)]
        public static extern int AcapSetShutterTrigger(IntPtr hDev, int nCh, uint ulExpCycle, uint ulExposure, int nExpPol, int nExpUnit, int nCCSel);
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetStrobe")]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapSetStrobe(int hDev, int nCh, int nStrobeEn, ushort wStrobeDelay, ushort wStrobeTime);
        /// <summary>
        /// Strobe delay and time are 16-bit unsigned, so each ranges from 0 to 65,535. A larger int
        /// must be cast, and the cast truncates: 70,000 becomes 70,000 - 65,536 = 4,464.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapSetStrobe", CharSet=CharSet.Ansi)]
        public static extern int AcapSetStrobe(IntPtr hDev, int nCh, int nStrobeEn, ushort wStrobeDelay, ushort wStrobeTime);
        /// <summary>
        /// The event code and the timeout are both unsigned 32-bit, and the result is an int
        /// status.
        /// </summary>
        [DllImport("AcapLib2.dll", EntryPoint="AcapWaitEvent")]
        public static extern int AcapWaitEvent(IntPtr hDev, int nCh, uint dwEvent, uint dwTimeout);
        [DllImport("AcapLib2.dll", EntryPoint="AcapWaitEvent")]
        [Obsolete("Please change the data type of \"hDev\" to \"IntPtr\".")]
        public static extern int AcapWaitEvent(int hDev, int nCh, uint dwEvent, uint dwTimeout);

        /// <summary>
        /// A class, not a struct, with sequential layout, so the wrapper at the top can copy native
        /// memory into an existing instance with PtrToStructure. Its three 32-entry arrays plus
        /// PropertyNum total 73,736 bytes. A fresh instance has null arrays, and PtrToStructure
        /// allocates them when it fills the object.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class ACL_CAM_PROPERTY_LIST
        {
            public long PropertyNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
            public PROP_NAME[] PropertyArray;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
            public PROP_VALUE[] PropertyValue;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
            public PROP_ATTR[] PropertyAttrValue;
        }

        /// <summary>
        /// Obsolete board list with 16 slots. Each BOARDINDEX is 20 bytes: a 16-byte ANSI name and
        /// an int ID.
        /// </summary>
        [Obsolete]
        public struct ACAPBOARDINFO
        {
            public int nBoardNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x10)]
            public BOARDINDEX[] stBoardIndex;
            public struct BOARDINDEX
            {
                /// <summary>
                /// ByValTStr reserves 16 bytes inline, including the terminating null, so a longer
                /// name is cut to 15 characters when marshalled.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x10)]
                public string pBoardName;
                public int nBoardID;
            }
        }

        /// <summary>
        /// Newer board list with 8 slots instead of 16. Each entry adds device, custom, channel
        /// count, FPGA version and a 64-bit serial number.
        /// </summary>
        public struct ACAPBOARDINFOEX
        {
            public int nBoardNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
            public BOARDINDEX[] stBoardIndex;
            public struct BOARDINDEX
            {
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x10)]
                public string pBoardName;
                public int nBoardID;
                public int nDevice;
                public int nCustom;
                public int nChannelNum;
                public int nFpgaVer;
                /// <summary>
                /// The five ints and the 16-byte name end at byte 36, so default packing inserts 4
                /// padding bytes and places this long at offset 40. Each entry is therefore 48
                /// bytes.
                /// </summary>
                public long nSerialNo;
            }
        }

        /// <summary>
        /// Destination descriptor with 256 inline buffer pointers and four ints: 2,064 bytes in a
        /// 64-bit process and 1,040 in a 32-bit one.
        /// </summary>
        public struct ACAPDSTIMAGE
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x100)]
            public IntPtr[] pDstBuff;
            public int npDstX;
            public int npDstY;
            public int npDstBit;
            public int npDstNum;
        }

        /// <summary>
        /// Basic error record of a channel and three unsigned codes, 16 bytes, filled by
        /// AcapGetLastErrorCode.
        /// </summary>
        public struct ACAPERRORINFO
        {
            public int nChannel;
            public uint dwCommonErrorCode;
            public uint dwBoardErrorCode;
            public uint dwExtendErrorCode;
        }

        /// <summary>
        /// Extends the basic record with two signed codes, an acknowledge code, 32 reserved uints
        /// and an inline message. If reserved is allocated before a ref call, it must have exactly
        /// 32 elements.
        /// </summary>
        public struct ACAPERRORINFOEX
        {
            public int nChannel;
            public uint dwCommonErrorCode;
            public uint dwBoardErrorCode;
            public uint dwExtendErrorCode;
            public int nGCErrorCode;
            public int nBaseErrorCode;
            public uint dwAckCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
            public uint[] reserved;
            /// <summary>
            /// Takes 2,048 ANSI bytes inline. Although private, it is still marshalled, but it can
            /// be read only from inside this struct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x800)]
            private string pErrMsg;
        }

        /// <summary>
        /// Image descriptor with an ROI. ROIIMAGE is embedded inline as four ints rather than
        /// referenced, so the whole struct copies as one block when passed by value.
        /// </summary>
        public struct ACAPROIIMAGE
        {
            public IntPtr pBuffer;
            public int nWidth;
            public int nHeight;
            public int nBitWidth;
            public int nShiftFlag;
            public int nShift;
            public AcapLib2.ROIIMAGE stRoiImage;
        }

        /// <summary>
        /// Source descriptor with 256 inline buffer pointers followed by four ints, passed by value
        /// to AcapImageConvert.
        /// </summary>
        public struct ACAPSRCIMAGE
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x100)]
            public IntPtr[] pSrcBuff;
            public int nDivideNum;
            public int nSrcX;
            public int nSrcY;
            public int nSrcBit;
        }

        /// <summary>
        /// Groups like this hold only const fields, whose values are compiled into every caller
        /// that uses them. Changing a value here reaches a caller only after that caller is
        /// rebuilt. Buffer types here run from 0 to 3.
        /// </summary>
        [Obsolete]
        public struct ACL_BUFFTYPE
        {
            public const uint ACL_BUFFTYPE_INTERNAL = 0;
            public const uint ACL_BUFFTYPE_EXTERNAL = 1;
            public const uint ACL_BUFFTYPE_KERNEL = 2;
            public const uint ACL_BUFFTYPE_KERNEL_EX = 3;
        }

        /// <summary>
        /// Sequential layout starting with a SizeOf field. Region is declared with SizeConst 1, so
        /// exactly one ACL_REGION is laid out inline and marshalled, whatever NumOfRegions holds.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ACL_BUFF_INFO_DIVIDE
        {
            public uint SizeOf;
            public uint TransferXSize;
            public uint TransferYSize;
            public uint BitWidth;
            public uint DmaType;
            public uint NumOfRegions;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=1)]
            public AcapLib2.ACL_REGION[] Region;
        }

        /// <summary>
        /// Has the same five leading uints as the divide form, followed by a single buffer pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ACL_BUFF_INFO_RESIZE
        {
            public uint SizeOf;
            public uint TransferXSize;
            public uint TransferYSize;
            public uint BitWidth;
            public uint DmaType;
            public IntPtr pBuffer;
        }

        /// <summary>
        /// Nine uints (36 bytes) come before the pointer. In a 64-bit process, padding moves
        /// pBuffer to offset 40, making the struct 48 bytes; in a 32-bit process it is 40.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ACL_BUFF_INFO_ROI
        {
            public uint SizeOf;
            public uint TransferXSize;
            public uint TransferYSize;
            public uint BitWidth;
            public uint DmaType;
            public uint BufferXSize;
            public uint BufferYSize;
            public uint XOffset;
            public uint YOffset;
            public IntPtr pBuffer;
        }

        /// <summary>
        /// Describes one feature: its type, a count of entries, up to 32 entry strings of 127
        /// characters, an access-mode string and three doubles.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ACL_CAM_FEATURE_INFO
        {
            public int nType;
            public int nEntryStrNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
            public ENTRY_STR[] EntryArray;
            /// <summary>
            /// Holds at most 31 characters plus the null terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x20)]
            public string AccessMode;
            public double ValueMax;
            public double ValueMin;
            public double ValueInc;
        }

        /// <summary>
        /// Category and feature lists side by side: up to 64 category names with a parallel array
        /// of 64 longs, then up to 64 feature names. CategoryNum and FeatureNum are 64-bit counts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ACL_CAM_FEATURE_LIST
        {
            public long CategoryNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40)]
            public CATEGORY_NAME[] CategoryNameArray;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40)]
            public long[] NextCategoryNum;
            public long FeatureNum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40)]
            public FEATURE_NAME[] FeatureNameArray;
        }

        /// <summary>
        /// DMA type codes run from 0 to 2; the ACL_BUFF_INFO structs carry DmaType as a uint of the
        /// same width.
        /// </summary>
        [Obsolete]
        public struct ACL_DMATYPE
        {
            public const uint ACL_DMATYPE_NORMAL = 0;
            public const uint ACL_DMATYPE_YREVERSE = 1;
            public const uint ACL_DMATYPE_VERT_REMAP = 2;
        }

        /// <summary>
        /// Six uints (24 bytes) followed by a pointer at offset 24, so the struct is 32 bytes in a
        /// 64-bit process and 28 in a 32-bit one.
        /// </summary>
        public struct ACL_REGION
        {
            public uint XSize;
            public uint YSize;
            public uint XOffset;
            public uint YOffset;
            public uint Size;
            public uint DmaType;
            public IntPtr pBuffer;
        }

        /// <summary>
        /// Board error codes share the 0xF000 range, with the second hex digit setting the family.
        /// The families are 0xF0xx here, 0xF6xx, 0xF3xx, 0xF4xx, 0xF5xx and 0xF8xx in the groups
        /// below, and 0xF1xx and 0xF2xx in COMMON_ERROR. Each board family ends with NOT_SUPPORT at
        /// low byte 0xFF.
        /// </summary>
        [Obsolete("Please use the enum APX3300Errors", false)]
        public struct APX3300_ERROR
        {
            public const uint ACL_3300_NO_ERROR = 0;
            public const uint ACL_3300_DRIVER_ERROR = 0xf001;
            public const uint ACL_3300_INVALID_PARAM = 0xf002;
            public const uint ACL_3300_NO_DEVICE = 0xf003;
            public const uint ACL_3300_EVENT_ERROR = 0xf004;
            public const uint ACL_3300_INVALID_HANDLE = 0xf005;
            public const uint ACL_3300_INVALID_CAPTURE = 0xf006;
            public const uint ACL_3300_CAPTURE_RUNNING = 0xf007;
            public const uint ACL_3300_TIME_OUT = 0xf008;
            public const uint ACL_3300_INSUFFICIENT_CONFIG = 0xf009;
            public const uint ACL_3300_NOT_CONNECTED_CAMERA = 0xf00a;
            public const uint ACL_3300_NULL_POINTER_ERROR = 0xf00b;
            public const uint ACL_3300_X_SIZE_ERROR = 0xf00c;
            public const uint ACL_3300_Y_SIZE_ERROR = 0xf00d;
            public const uint ACL_3300_BITSHIFT_ERROR = 0xf00e;
            public const uint ACL_3300_TAPNUM_ERROR = 0xf00f;
            public const uint ACL_3300_SET_BUFFER_ERROR = 0xf010;
            public const uint ACL_3300_CAMERA_KIND_ERROR = 0xf011;
            public const uint ACL_3300_GRAB_ABORT = 0xf012;
            public const uint ACL_3300_CH_NOT_OPENED = 0xf013;
            public const uint ACL_3300_FIFO_ERROR = 0xf014;
            public const uint ACL_3300_DMA_ERROR = 0xf015;
            public const uint ACL_3300_GET_REGISTRY_KEY_ERROR = 0xf016;
            public const uint ACL_3300_DLL_DRIVER_ERROR = 0xf017;
            public const uint ACL_3300_INTERNAL_LIBRARY_ERROR = 0xf018;
            public const uint ACL_3300_UNKNOWN_ERROR = 0xf019;
            /// <summary>
            /// Values jump from 0xF019 to 0xF020 here, and further gaps follow. A range check
            /// cannot assume every number in between has a name.
            /// </summary>
            public const uint ACL_3300_INVALID_CAMBIT = 0xf020;
            public const uint ACL_3300_OPEN_ALREADY = 0xf021;
            public const uint ACL_3300_INVALID_EVENT = 0xf024;
            public const uint ACL_3300_SETEVENT_ALREADY = 0xf025;
            public const uint ACL_3300_CREATEEVENT_FAILED = 0xf026;
            public const uint ACL_3300_WAITEVENT_ALREADY = 0xf027;
            public const uint ACL_3300_EVENT_NOT_IDLE = 0xf028;
            public const uint ACL_3300_CALLBACK_ALREADY = 0xf029;
            public const uint ACL_3300_INVALID_CC = 0xf02a;
            public const uint ACL_3300_INVALID_BUFFER = 0xf02b;
            public const uint ACL_3300_INVALID_XDELAY = 0xf02c;
            public const uint ACL_3300_INVALID_YDELAY = 0xf02d;
            public const uint ACL_3300_INVALID_POWER_STATE = 0xf02e;
            public const uint ACL_3300_POWER_STATE_ERROR = 0xf02f;
            public const uint ACL_3300_POWER_ON_TIMEOUT = 0xf030;
            public const uint ACL_3300_POWER_OFF_TIMEOUT = 0xf031;
            public const uint ACL_3300_TAP_SEL_ERROR = 0xf032;
            public const uint ACL_3300_ARRANGE_X_ERROR = 0xf033;
            public const uint ACL_3300_CXP_ACK_ERROR = 0xf040;
            public const uint ACL_3300_CXP_EMPTY_ERROR = 0xf041;
            public const uint ACL_3300_OPT_RD_REQ_ERROR = 0xf050;
            public const uint ACL_3300_INTERNAL_GEN_LIBRARY_ERROR = 0xf051;
            public const uint ACL_3300_NOT_SUPPORT = 0xf0ff;
        }

        /// <summary>
        /// This group has no NO_ERROR entry and starts at 0xF601. From 0xF60E on, its low bytes no
        /// longer match the same names in the 3300 group: 0xF60E is SET_BUFFER_ERROR here, while
        /// 0xF00E is BITSHIFT_ERROR there.
        /// </summary>
        [Obsolete]
        public struct APX3311_ERROR
        {
            public const uint ACL_3311_DRIVER_ERROR = 0xf601;
            public const uint ACL_3311_INVALID_PARAM = 0xf602;
            public const uint ACL_3311_NO_DEVICE = 0xf603;
            public const uint ACL_3311_CAPTURE_RUNNING = 0xf607;
            public const uint ACL_3311_TIME_OUT = 0xf608;
            public const uint ACL_3311_NOT_CONNECTED_CAMERA = 0xf60a;
            public const uint ACL_3311_NULL_POINTER_ERROR = 0xf60b;
            public const uint ACL_3311_X_SIZE_ERROR = 0xf60c;
            public const uint ACL_3311_Y_SIZE_ERROR = 0xf60d;
            public const uint ACL_3311_SET_BUFFER_ERROR = 0xf60e;
            public const uint ACL_3311_GRAB_ABORT = 0xf610;
            public const uint ACL_3311_CAMERA_KIND_ERROR = 0xf611;
            public const uint ACL_3311_INTERNAL_LIBRARY_ERROR = 0xf618;
            public const uint ACL_3311_UNKNOWN_ERROR = 0xf619;
            public const uint ACL_3311_INVALID_CAMBIT = 0xf620;
            public const uint ACL_3311_OPEN_ALREADY = 0xf621;
            public const uint ACL_3311_CREATE_THREAD = 0xf622;
            public const uint ACL_3311_KILL_THREAD = 0xf623;
            public const uint ACL_3311_INVALID_EVENT = 0xf624;
            public const uint ACL_3311_SETEVENT_ALREADY = 0xf625;
            public const uint ACL_3311_CREATEEVENT_FAILED = 0xf626;
            public const uint ACL_3311_WAITEVENT_ALREADY = 0xf627;
            public const uint ACL_3311_EVENT_NOT_IDLE = 0xf628;
            public const uint ACL_3311_CALLBACK_ALREADY = 0xf629;
            public const uint ACL_3311_INVALID_CC = 0xf62a;
            public const uint ACL_3311_INVALID_BUFFER = 0xf62b;
            public const uint ACL_3311_INVALID_XDELAY = 0xf62c;
            public const uint ACL_3311_INVALID_YDELAY = 0xf62d;
            public const uint ACL_3311_INVALID_POWER_STATE = 0xf62e;
            public const uint ACL_3311_POWER_STATE_ERROR = 0xf62f;
            public const uint ACL_3311_POWER_ON_TIMEOUT = 0xf630;
            public const uint ACL_3311_POWER_OFF_TIMEOUT = 0xf631;
            public const uint ACL_3311_LUT_NOT_EDIT = 0xf632;
            public const uint ACL_3311_LUT_EDIT_ALREADY = 0xf633;
            public const uint ACL_3311_NOT_SUPPORT = 0xf6ff;
        }

        /// <summary>
        /// From low byte 0x0E on, this layout differs from the 3300 and 3313 groups:
        /// SET_BUFFER_ERROR is 0xF30E here. It also has entries at 0xF315 to 0xF317 that the others
        /// lack.
        /// </summary>
        [Obsolete]
        public struct APX3312_ERROR
        {
            public const uint ACL_3312_NO_ERROR = 0;
            public const uint ACL_3312_DRIVER_ERROR = 0xf301;
            public const uint ACL_3312_INVALID_PARAM = 0xf302;
            public const uint ACL_3312_NO_DEVICE = 0xf303;
            public const uint ACL_3312_EVENT_ERROR = 0xf304;
            public const uint ACL_3312_INVALID_HANDLE = 0xf305;
            public const uint ACL_3312_INVALID_CAPTURE = 0xf306;
            public const uint ACL_3312_CAPTURE_RUNNING = 0xf307;
            public const uint ACL_3312_TIME_OUT = 0xf308;
            public const uint ACL_3312_INSUFFICIENT_CONFIG = 0xf309;
            public const uint ACL_3312_NOT_CONNECTED_CAMERA = 0xf30a;
            public const uint ACL_3312_NULL_POINTER_ERROR = 0xf30b;
            public const uint ACL_3312_X_SIZE_ERROR = 0xf30c;
            public const uint ACL_3312_Y_SIZE_ERROR = 0xf30d;
            public const uint ACL_3312_SET_BUFFER_ERROR = 0xf30e;
            public const uint ACL_3312_CAMERA_KIND_ERROR = 0xf30f;
            public const uint ACL_3312_GRAB_ABORT = 0xf310;
            public const uint ACL_3312_CH_NOT_OPENED = 0xf311;
            public const uint ACL_3312_FIFO_ERROR = 0xf312;
            public const uint ACL_3312_DMA_ERROR = 0xf313;
            public const uint ACL_3312_GET_REGISTRY_KEY_ERROR = 0xf314;
            public const uint ACL_3312_NOT_CONNECTED_CAM1 = 0xf315;
            public const uint ACL_3312_NOT_CONNECTED_CAM2 = 0xf316;
            public const uint ACL_3312_POCL_STATUS_ERROR = 0xf317;
            public const uint ACL_3312_DLL_DRIVER_ERROR = 0xf318;
            public const uint ACL_3312_INTERNAL_LIBRARY_ERROR = 0xf319;
            public const uint ACL_3312_UNKNOWN_ERROR = 0xf31a;
            public const uint ACL_3312_NOT_USED_64BITOS = 0xf31b;
            public const uint ACL_3312_NOT_SUPPORT = 0xf3ff;
        }

        /// <summary>
        /// Matches the 3300 group name for name through low byte 0x19, then adds NOT_USED_64BITOS
        /// at 0x1A.
        /// </summary>
        [Obsolete]
        public struct APX3313_ERROR
        {
            public const uint ACL_3313_NO_ERROR = 0;
            public const uint ACL_3313_DRIVER_ERROR = 0xf401;
            public const uint ACL_3313_INVALID_PARAM = 0xf402;
            public const uint ACL_3313_NO_DEVICE = 0xf403;
            public const uint ACL_3313_EVENT_ERROR = 0xf404;
            public const uint ACL_3313_INVALID_HANDLE = 0xf405;
            public const uint ACL_3313_INVALID_CAPTURE = 0xf406;
            public const uint ACL_3313_CAPTURE_RUNNING = 0xf407;
            public const uint ACL_3313_TIME_OUT = 0xf408;
            public const uint ACL_3313_INSUFFICIENT_CONFIG = 0xf409;
            public const uint ACL_3313_NOT_CONNECTED_CAMERA = 0xf40a;
            public const uint ACL_3313_NULL_POINTER_ERROR = 0xf40b;
            public const uint ACL_3313_X_SIZE_ERROR = 0xf40c;
            public const uint ACL_3313_Y_SIZE_ERROR = 0xf40d;
            public const uint ACL_3313_BITSHIFT_ERROR = 0xf40e;
            public const uint ACL_3313_TAPNUM_ERROR = 0xf40f;
            public const uint ACL_3313_SET_BUFFER_ERROR = 0xf410;
            public const uint ACL_3313_CAMERA_KIND_ERROR = 0xf411;
            public const uint ACL_3313_GRAB_ABORT = 0xf412;
            public const uint ACL_3313_CH_NOT_OPENED = 0xf413;
            public const uint ACL_3313_FIFO_ERROR = 0xf414;
            public const uint ACL_3313_DMA_ERROR = 0xf415;
            public const uint ACL_3313_GET_REGISTRY_KEY_ERROR = 0xf416;
            public const uint ACL_3313_DLL_DRIVER_ERROR = 0xf417;
            public const uint ACL_3313_INTERNAL_LIBRARY_ERROR = 0xf418;
            public const uint ACL_3313_UNKNOWN_ERROR = 0xf419;
            public const uint ACL_3313_NOT_USED_64BITOS = 0xf41a;
            public const uint ACL_3313_NOT_SUPPORT = 0xf4ff;
        }

        /// <summary>
        /// Same low-byte layout as the 3313 group, in the 0xF5xx range.
        /// </summary>
        [Obsolete]
        public struct APX3318_ERROR
        {
            public const uint ACL_3318_NO_ERROR = 0;
            public const uint ACL_3318_DRIVER_ERROR = 0xf501;
            public const uint ACL_3318_INVALID_PARAM = 0xf502;
            public const uint ACL_3318_NO_DEVICE = 0xf503;
            public const uint ACL_3318_EVENT_ERROR = 0xf504;
            public const uint ACL_3318_INVALID_HANDLE = 0xf505;
            public const uint ACL_3318_INVALID_CAPTURE = 0xf506;
            public const uint ACL_3318_CAPTURE_RUNNING = 0xf507;
            public const uint ACL_3318_TIME_OUT = 0xf508;
            public const uint ACL_3318_INSUFFICIENT_CONFIG = 0xf509;
            public const uint ACL_3318_NOT_CONNECTED_CAMERA = 0xf50a;
            public const uint ACL_3318_NULL_POINTER_ERROR = 0xf50b;
            public const uint ACL_3318_X_SIZE_ERROR = 0xf50c;
            public const uint ACL_3318_Y_SIZE_ERROR = 0xf50d;
            public const uint ACL_3318_BITSHIFT_ERROR = 0xf50e;
            public const uint ACL_3318_TAPNUM_ERROR = 0xf50f;
            public const uint ACL_3318_SET_BUFFER_ERROR = 0xf510;
            public const uint ACL_3318_CAMERA_KIND_ERROR = 0xf511;
            public const uint ACL_3318_GRAB_ABORT = 0xf512;
            public const uint ACL_3318_CH_NOT_OPENED = 0xf513;
            public const uint ACL_3318_FIFO_ERROR = 0xf514;
            public const uint ACL_3318_DMA_ERROR = 0xf515;
            public const uint ACL_3318_GET_REGISTRY_KEY_ERROR = 0xf516;
            public const uint ACL_3318_DLL_DRIVER_ERROR = 0xf517;
            public const uint ACL_3318_INTERNAL_LIBRARY_ERROR = 0xf518;
            public const uint ACL_3318_UNKNOWN_ERROR = 0xf519;
            public const uint ACL_3318_NOT_USED_64BITOS = 0xf51a;
            public const uint ACL_3318_NOT_SUPPORT = 0xf5ff;
        }

        /// <summary>
        /// Matches the 3300 layout through 0x21 and from 0x24 to 0x2D. After that it has only
        /// POWER_ON_TIMEOUT at 0x30 before NOT_SUPPORT.
        /// </summary>
        [Obsolete]
        public struct APX3662_ERROR
        {
            public const uint ACL_3662_NO_ERROR = 0;
            public const uint ACL_3662_DRIVER_ERROR = 0xf801;
            public const uint ACL_3662_INVALID_PARAM = 0xf802;
            public const uint ACL_3662_NO_DEVICE = 0xf803;
            public const uint ACL_3662_EVENT_ERROR = 0xf804;
            public const uint ACL_3662_INVALID_HANDLE = 0xf805;
            public const uint ACL_3662_INVALID_CAPTURE = 0xf806;
            public const uint ACL_3662_CAPTURE_RUNNING = 0xf807;
            public const uint ACL_3662_TIME_OUT = 0xf808;
            public const uint ACL_3662_INSUFFICIENT_CONFIG = 0xf809;
            public const uint ACL_3662_NOT_CONNECTED_CAMERA = 0xf80a;
            public const uint ACL_3662_NULL_POINTER_ERROR = 0xf80b;
            public const uint ACL_3662_X_SIZE_ERROR = 0xf80c;
            public const uint ACL_3662_Y_SIZE_ERROR = 0xf80d;
            public const uint ACL_3662_BITSHIFT_ERROR = 0xf80e;
            public const uint ACL_3662_TAPNUM_ERROR = 0xf80f;
            public const uint ACL_3662_SET_BUFFER_ERROR = 0xf810;
            public const uint ACL_3662_CAMERA_KIND_ERROR = 0xf811;
            public const uint ACL_3662_GRAB_ABORT = 0xf812;
            public const uint ACL_3662_CH_NOT_OPENED = 0xf813;
            public const uint ACL_3662_FIFO_ERROR = 0xf814;
            public const uint ACL_3662_DMA_ERROR = 0xf815;
            public const uint ACL_3662_GET_REGISTRY_KEY_ERROR = 0xf816;
            public const uint ACL_3662_DLL_DRIVER_ERROR = 0xf817;
            public const uint ACL_3662_INTERNAL_LIBRARY_ERROR = 0xf818;
            public const uint ACL_3662_UNKNOWN_ERROR = 0xf819;
            public const uint ACL_3662_INVALID_CAMBIT = 0xf820;
            public const uint ACL_3662_OPEN_ALREADY = 0xf821;
            public const uint ACL_3662_INVALID_EVENT = 0xf824;
            public const uint ACL_3662_SETEVENT_ALREADY = 0xf825;
            public const uint ACL_3662_CREATEEVENT_FAILED = 0xf826;
            public const uint ACL_3662_WAITEVENT_ALREADY = 0xf827;
            public const uint ACL_3662_EVENT_NOT_IDLE = 0xf828;
            public const uint ACL_3662_CALLBACK_ALREADY = 0xf829;
            public const uint ACL_3662_INVALID_CC = 0xf82a;
            public const uint ACL_3662_INVALID_BUFFER = 0xf82b;
            public const uint ACL_3662_INVALID_XDELAY = 0xf82c;
            public const uint ACL_3662_INVALID_YDELAY = 0xf82d;
            public const uint ACL_3662_POWER_ON_TIMEOUT = 0xf830;
            public const uint ACL_3662_NOT_SUPPORT = 0xf8ff;
        }

        /// <summary>
        /// Each of the three Bayer groups numbers from 0: three modes, four grid orders and four
        /// LUT-edit selectors. Their values overlap, so a value alone does not tell which group it
        /// came from.
        /// </summary>
        [Obsolete]
        public struct BAYER
        {
            public const uint ACL_BAYER_DISABLE = 0;
            public const uint ACL_BAYER_SOFTWARE = 1;
            public const uint ACL_BAYER_HARDWARE = 2;
        }

        [Obsolete]
        public struct BAYER_GRID
        {
            public const uint ACL_BAYERGRID_BG_GR = 0;
            public const uint ACL_BAYERGRID_RG_GB = 1;
            public const uint ACL_BAYERGRID_GB_RG = 2;
            public const uint ACL_BAYERGRID_GR_BG = 3;
        }

        [Obsolete]
        public struct BAYER_LUT_EDIT
        {
            public const uint ACL_BAYER_EDIT_STOP = 0;
            public const uint ACL_BAYER_EDIT_R = 1;
            public const uint ACL_BAYER_EDIT_G = 2;
            public const uint ACL_BAYER_EDIT_B = 3;
        }

        /// <summary>
        /// 128 bytes in native layout: six ints (24), eight tap directions (32), three ints (12),
        /// two extended directions (8), one int (4) and twelve reserved ints (48).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BITASSIGNINFO
        {
            public int nArrangeMode;
            public int nCameraBit;
            public int nBitShift;
            public int nTapNum;
            public int nHighClip;
            public int nTotalXSize;
            /// <summary>
            /// If assigned, this array must be exactly 8 long; any other length makes marshalling
            /// throw ArgumentException. The same rule holds for the 2- and 12-element arrays below.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
            public int[] nTapDirection;
            public int nLineReverse;
            public int nDataMaskLower;
            public int nDataMaskUpper;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
            public int[] nTapDirectionEx;
            public int nDataMaskEx;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=12)]
            public int[] nReserve;
        }

        /// <summary>
        /// Board ID codes step by 0x100, from 0x900 to 0xC00.
        /// </summary>
        [Obsolete("Please use the enum BoardIDCode", false)]
        public struct BOARD_ERROR
        {
            public const uint ACL_3302_ERROR_ID = 0x900;
            public const uint ACL_3323_ERROR_ID = 0xa00;
            public const uint ACL_3324_ERROR_ID = 0xb00;
            public const uint ACL_3326_ERROR_ID = 0xc00;
        }

        /// <summary>
        /// Holds 127 characters plus the terminator, and ACL_CAM_FEATURE_LIST repeats it 64 times
        /// inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CATEGORY_NAME
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x80)]
            public string CategoryName;
        }

        /// <summary>
        /// Channel constants start at 1, from CAM1 to CAM4.
        /// </summary>
        [Obsolete]
        public struct CH
        {
            public const int CAM1 = 1;
            public const int CAM2 = 2;
            public const int CAM3 = 3;
            public const int CAM4 = 4;
        }

        /// <summary>
        /// Setting codes of the kind passed as ulType, numbered from 0x1001. AcapMemCopy passes
        /// ACL_IMAGE_PTR.
        /// </summary>
        [Obsolete("Please use the enum INFO_ID_COMMON", false)]
        public struct COMMON
        {
            public const uint ACL_X_SIZE = 0x1001;
            public const uint ACL_Y_SIZE = 0x1002;
            public const uint ACL_X_DELAY = 0x1003;
            public const uint ACL_Y_DELAY = 0x1004;
            public const uint ACL_Y_TOTAL = 0x1005;
            public const uint ACL_CAM_BIT = 0x1006;
            public const uint ACL_BOARD_BIT = 0x1007;
            public const uint ACL_PIX_SHIFT = 0x1008;
            public const uint ACL_TIME_OUT = 0x1009;
            public const uint ACL_MEM_NUM = 0x100a;
            public const uint ACL_EXP_UNIT = 0x100b;
            public const uint ACL_EXP_POL = 0x100c;
            public const uint ACL_EXP_CYCLE = 0x100d;
            public const uint ACL_EXPOSURE = 0x100e;
            public const uint ACL_EXP_CC_OUT = 0x100f;
            public const uint ACL_ROLLING_SHUTTER = 0x1010;
            public const uint ACL_EXT_EN = 0x1011;
            public const uint ACL_EXT_MODE = 0x1012;
            public const uint ACL_EXT_CHATTER = 0x1013;
            public const uint ACL_EXT_DELAY = 0x1014;
            public const uint ACL_ENC_EN = 0x1015;
            public const uint ACL_ENC_START = 0x1016;
            public const uint ACL_ENC_MODE = 0x1017;
            public const uint ACL_ENC_PHASE = 0x1018;
            public const uint ACL_ENC_DIRECTION = 0x1019;
            public const uint ACL_ENC_ZPHASE_EN = 0x101a;
            public const uint ACL_ENC_COMPARE_1 = 0x101b;
            public const uint ACL_ENC_COMPARE_2 = 0x101c;
            public const uint ACL_STROBE_EN = 0x101d;
            public const uint ACL_STROBE_DELAY = 0x101e;
            public const uint ACL_STROBE_TIME = 0x101f;
            public const uint ACL_CC1_LEVEL = 0x1020;
            public const uint ACL_CC2_LEVEL = 0x1021;
            public const uint ACL_CC3_LEVEL = 0x1022;
            public const uint ACL_CC4_LEVEL = 0x1023;
            public const uint ACL_SCAN_SYSTEM = 0x1024;
            public const uint ACL_REVERSE_DMA = 0x1025;
            public const uint ACL_DVAL_EN = 0x1026;
            public const uint ACL_TAP_NUM = 0x1027;
            public const uint ACL_TAP_ARRANGE = 0x1028;
            public const uint ACL_SYNC_LT = 0x1029;
            public const uint ACL_GPOUT_SEL = 0x102a;
            public const uint ACL_GPOUT_POL = 0x102b;
            public const uint ACL_INTR_LINE = 0x102c;
            public const uint ACL_SERIAL_CHANNEL = 0x102d;
            public const uint ACL_SERIAL_PORT = 0x102e;
            public const uint ACL_EXP_EN = 0x102f;
            public const uint ACL_ENC_ABS_START = 0x1030;
            public const uint ACL_ENC_ABS_COUNT = 0x1031;
            public const uint ACL_DATA_MASK_LOWER = 0x1032;
            public const uint ACL_DATA_MASK_UPPER = 0x1033;
            public const uint ACL_ENC_RLT_COUNT = 0x1034;
            public const uint ACL_ENC_RLT_ALL_COUNT = 0x1035;
            public const uint ACL_ENC_AGR_COUNT = 0x1036;
            public const uint ACL_EXT_CHATTER_SEPARATE = 0x1037;
            public const uint ACL_EXT_PIN_SEL = 0x1038;
            public const uint ACL_GPIN_PIN_SEL = 0x1039;
            public const uint ACL_SYNC_CH = 0x103a;
            /// <summary>
            /// 0x103B is skipped between ACL_SYNC_CH and ACL_BAYER_GRID, so code that walks this
            /// range cannot assume every value is named.
            /// </summary>
            public const uint ACL_BAYER_GRID = 0x103c;
            public const uint ACL_BAYER_LUT_EDIT = 0x103d;
            public const uint ACL_BAYER_LUT_DATA = 0x103e;
            public const uint ACL_POWER_SUPPLY = 0x103f;
            public const uint ACL_POWER_STATE = 0x1040;
            public const uint ACL_STROBE_POL = 0x1041;
            public const uint ACL_VIRT_REMAP = 0x1042;
            public const uint ACL_CC_DELAY = 0x1043;
            public const uint ACL_HIGH_CLIP = 0x1044;
            public const uint ACL_EXPRESS_LINK = 0x1045;
            public const uint ACL_FPGA_VERSION = 0x1046;
            public const uint ACL_TAP_DIRECTION = 0x1047;
            public const uint ACL_ARRANGE_XSIZE = 0x1048;
            public const uint ACL_LVAL_DELAY = 0x1049;
            public const uint ACL_LINE_REVERSE = 0x104a;
            public const uint ACL_CAMERA_STATE = 0x104b;
            public const uint ACL_GPIN_POL = 0x104c;
            public const uint ACL_BOARD_ERROR = 0x104d;
            public const uint ACL_START_FRAME_NO = 0x104e;
            public const uint ACL_CANCEL_INITIALIZE = 0x104f;
            public const uint ACL_EXP_CYCLE_EX = 0x1050;
            public const uint ACL_EXPOSURE_EX = 0x1051;
            public const uint ACL_DRIVER_NAME = 0x1052;
            public const uint ACL_HW_PROTECT = 0x1053;
            public const uint ACL_BAYER_ENABLE = 0x1054;
            public const uint ACL_BAYER_INPUT_BIT = 0x1055;
            public const uint ACL_BAYER_OUTPUT_BIT = 0x1056;
            public const uint ACL_BUFFER_ZERO_FILL = 0x1057;
            public const uint ACL_CC_STOP = 0x1058;
            /// <summary>
            /// ACL_CXP_STATE at 0x1101 and ACL_IMAGE_PTR at 0x1060 lie outside the 0x1001 to 0x1058
            /// run used by the rest.
            /// </summary>
            public const uint ACL_CXP_STATE = 0x1101;
            public const uint ACL_IMAGE_PTR = 0x1060;
        }

        /// <summary>
        /// ACL_RTN_OK and ACL_RTN_ERROR are 1 and 0, while the detailed codes below start at
        /// 0xF101.
        /// </summary>
        [Obsolete("Please use the enum CommonErrors", false)]
        public struct COMMON_ERROR
        {
            public const uint ACL_RTN_OK = 1;
            public const uint ACL_RTN_ERROR = 0;
            /// <summary>
            /// ACL_NO_ERROR has the same value 0 as ACL_RTN_ERROR, so the two cannot appear as
            /// separate case labels in one switch, and a 0 cannot be told apart by value.
            /// </summary>
            public const uint ACL_NO_ERROR = 0;
            public const uint ACL_BOARD_NOT_FOUND_ERROR = 0xf101;
            public const uint ACL_BOARD_NAME_ERROR = 0xf102;
            public const uint ACL_BOARD_NUMBER_ERROR = 0xf103;
            public const uint ACL_SAME_BOARDNO_ERROR = 0xf104;
            public const uint ACL_INVALID_HANDLE_ERROR = 0xf105;
            public const uint ACL_SELECT_CHANNEL_ERROR = 0xf106;
            public const uint ACL_MEM_ALLOCATE_ERROR = 0xf107;
            public const uint ACL_INVALID_MUTEX_ERROR = 0xf108;
            public const uint ACL_MUTEX_LOCKED_ERROR = 0xf109;
            public const uint ACL_FILE_NOT_FOUND_ERROR = 0xf10a;
            public const uint ACL_EVENT_TIMEOUT_ERROR = 0xf10b;
            public const uint ACL_OPEN_ERROR = 0xf10c;
            public const uint ACL_CLOSE_ERROR = 0xf10d;
            public const uint ACL_INITIALIZE_ERROR = 0xf10e;
            public const uint ACL_REFLECT_PARAM_ERROR = 0xf10f;
            public const uint ACL_SNAP_ERROR = 0xf110;
            public const uint ACL_SNAP_WAIT_ERROR = 0xf111;
            public const uint ACL_GRAB_START_ERROR = 0xf112;
            public const uint ACL_GRAB_STOP_ERROR = 0xf113;
            public const uint ACL_GRAB_ABORT_ERROR = 0xf114;
            public const uint ACL_GET_FRAMENO_ERROR = 0xf115;
            public const uint ACL_SET_EVENT_ERROR = 0xf116;
            public const uint ACL_WAIT_EVENT_ERROR = 0xf117;
            public const uint ACL_REGIST_CALLBACK_ERROR = 0xf118;
            public const uint ACL_SET_ENCODER_ERROR = 0xf119;
            public const uint ACL_GET_ENCODER_ERROR = 0xf11a;
            public const uint ACL_SET_SHUTTER_TRIGGER_ERROR = 0xf11b;
            public const uint ACL_SET_LINE_TRIGGER_ERROR = 0xf11c;
            public const uint ACL_SET_EXTERNAL_TRIGGER_ERROR = 0xf11d;
            public const uint ACL_ABORT_EXTERNAL_WAIT = 0xf11e;
            public const uint ACL_SET_STROBE_ERROR = 0xf11f;
            public const uint ACL_SET_GPIO_ERROR = 0xf120;
            public const uint ACL_IMAGE_CONVERT_ERROR = 0xf121;
            public const uint ACL_SET_CAMERALINK_ERROR = 0xf122;
            public const uint ACL_SET_DMA_ERROR = 0xf123;
            public const uint ACL_SERIAL_OPEN_ERROR = 0xf124;
            public const uint ACL_SERIAL_CLOSE_ERROR = 0xf125;
            public const uint ACL_SERIAL_WRITE_ERROR = 0xf126;
            public const uint ACL_SERIAL_READ_ERROR = 0xf127;
            public const uint ACL_SERIAL_SET_PARAM_ERROR = 0xf128;
            public const uint ACL_SERIAL_GET_PARAM_ERROR = 0xf129;
            public const uint ACL_SERIAL_HANDLE_ERROR = 0xf12a;
            public const uint ACL_SERIAL_SELECT_PORT_ERROR = 0xf12b;
            public const uint ACL_SET_BUFFER_ADRS_ERROR = 0xf12c;
            public const uint ACL_GET_BUFFER_ADRS_ERROR = 0xf12d;
            public const uint ACL_SET_CAMERALINK_EX_ERROR = 0xf12e;
            public const uint ACL_ABORT_EVENT_WAIT = 0xf12f;
            public const uint ACL_GET_BOARDINFO_ERROR = 0xf130;
            public const uint ACL_SET_INFO_ERROR = 0xf131;
            public const uint ACL_GET_INFO_ERROR = 0xf132;
            public const uint ACL_SELECT_FILE_ERROR = 0xf133;
            public const uint ACL_GET_FILE_VERSION_ERROR = 0xf134;
            public const uint ACL_REGIST_CALLBACK_EX_ERROR = 0xf135;
            public const uint ACL_ROI_CONVERT_ERRPR = 0xf136;
            public const uint ACL_GET_CAMERALINK_ERROR = 0xf137;
            public const uint ACL_GET_DMA_ERROR = 0xf138;
            public const uint ACL_GET_LINE_TRIGGER_ERROR = 0xf139;
            public const uint ACL_SET_EXTERNAL_TRIGGER2_ERROR = 0xf13a;
            public const uint ACL_SET_DMA_OPTION_EX_ERROR = 0xf13b;
            public const uint ACL_GET_DMA_OPTION_EX_ERROR = 0xf13c;
            public const uint ACL_GET_GPOUT_ERROR = 0xf13d;
            /// <summary>
            /// ACL_PARAM_n_ERROR equals 0xF200 + n, so ACL_PARAM_3_ERROR is 0xF203 and
            /// ACL_PARAM_11_ERROR is 0xF20B.
            /// </summary>
            public const uint ACL_PARAM_1_ERROR = 0xf201;
            public const uint ACL_PARAM_2_ERROR = 0xf202;
            public const uint ACL_PARAM_3_ERROR = 0xf203;
            public const uint ACL_PARAM_4_ERROR = 0xf204;
            public const uint ACL_PARAM_5_ERROR = 0xf205;
            public const uint ACL_PARAM_6_ERROR = 0xf206;
            public const uint ACL_PARAM_7_ERROR = 0xf207;
            public const uint ACL_PARAM_8_ERROR = 0xf208;
            public const uint ACL_PARAM_9_ERROR = 0xf209;
            public const uint ACL_PARAM_10_ERROR = 0xf20a;
            public const uint ACL_PARAM_11_ERROR = 0xf20b;
        }

        /// <summary>
        /// Holds 127 characters plus the terminator, and ACL_CAM_FEATURE_INFO repeats it 32 times
        /// inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ENTRY_STR
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x80)]
            public string EntryStr;
        }

        /// <summary>
        /// Each value is a single bit, so several combine with OR: ACL_INT_FRAMEEND |
        /// ACL_INT_GRABEND is 2 | 4 = 6. ACL_INT_CXP_FIFO_ERR (0x1000) is listed last, but its bit
        /// lies between ACL_INT_TIMEOUT and ACL_INT_ABORT.
        /// </summary>
        [Obsolete("Please use the enum CallBackEvents", false)]
        public struct EVENT
        {
            public const uint ACL_INT_GRABSTART = 1;
            public const uint ACL_INT_FRAMEEND = 2;
            public const uint ACL_INT_GRABEND = 4;
            public const uint ACL_INT_GPIN = 0x100;
            public const uint ACL_INT_OVERFLOW = 0x400;
            public const uint ACL_INT_TIMEOUT = 0x800;
            public const uint ACL_INT_ABORT = 0x8000;
            public const uint ACL_INT_CXP_LINK_DETECT = 0x10000;
            public const uint ACL_INT_CXP_LINK_UNDETECT = 0x20000;
            public const uint ACL_INT_CXP_POWER_ERR = 0x100000;
            public const uint ACL_INT_CXP_FIFO_ERR = 0x1000;
        }

        /// <summary>
        /// Unlike the other groups, these are signed ints: 0 for success and -1 down to -19 for the
        /// failures.
        /// </summary>
        [Obsolete("Please use the enum ExtendsBuffErrors", false)]
        public struct EXTEND_BUF_ERROR
        {
            public const int ACL_BUFFINFO_SUCCESS = 0;
            public const int ACL_BUFFINFO_ERR_NUMOFMEM = -1;
            public const int ACL_BUFFINFO_ERR_ALLOCATE = -2;
            public const int ACL_BUFFINFO_ERR_EXIST = -3;
            public const int ACL_BUFFINFO_ERR_XSIZE = -4;
            public const int ACL_BUFFINFO_ERR_YSIZE = -5;
            public const int ACL_BUFFINFO_ERR_BITWIDTH = -6;
            public const int ACL_BUFFINFO_ERR_PTRNULL = -7;
            public const int ACL_BUFFINFO_ERR_NO_BUFFER = -8;
            public const int ACL_BUFFINFO_ERR_REGION_SIZE = -9;
            public const int ACL_BUFFINFO_ERR_REGION_PTRNULL = -10;
            public const int ACL_BUFFINFO_ERR_REGION_NUM = -11;
            public const int ACL_BUFFINFO_ERR_INITDMA = -12;
            public const int ACL_BUFFINFO_ERR_SETBUFFER = -13;
            public const int ACL_BUFFINFO_ERR_SIZEOF = -14;
            public const int ACL_BUFFINFO_ERR_MUTEX = -15;
            public const int ACL_BUFFINFO_ERR_INCREASE_WORKINGSETSIZE = -16;
            public const int ACL_BUFFINFO_ERR_DECREASE_WORKINGSETSIZE = -17;
            public const int ACL_BUFFINFO_ERR_VIRTUAL_LOCK = -18;
            public const int ACL_BUFFINFO_ERR_ALLOCATE_KNLBUFF = -19;
        }

        /// <summary>
        /// Codes run from 1 to 4, and no name is given to 0.
        /// </summary>
        [Obsolete]
        public struct EXT_EN
        {
            public const uint ACL_EXT_EN_TTL = 1;
            public const uint ACL_EXT_EN_RS422 = 2;
            public const uint ACL_EXT_EN_DIFF = 3;
            public const uint ACL_EXT_EN_OPT = 4;
        }

        /// <summary>
        /// Twelve single-bit selectors, four per signal type, that combine with OR; ACL_EXTRG_MASK
        /// 0xFFF covers all twelve bits. For example, ACL_EXTRG_TTL_1 | ACL_EXTRG_OPT_2 is 0x001 |
        /// 0x200 = 0x201, and ACL_EXTRG_DISABLE is the empty set 0.
        /// </summary>
        [Obsolete("Please use the enum GpInPinSels", false)]
        public struct EXT_PIN_SEL
        {
            public const uint ACL_EXTRG_DISABLE = 0;
            public const uint ACL_EXTRG_TTL_1 = 1;
            public const uint ACL_EXTRG_TTL_2 = 2;
            public const uint ACL_EXTRG_TTL_3 = 4;
            public const uint ACL_EXTRG_TTL_4 = 8;
            public const uint ACL_EXTRG_RS422_1 = 0x10;
            public const uint ACL_EXTRG_RS422_2 = 0x20;
            public const uint ACL_EXTRG_RS422_3 = 0x40;
            public const uint ACL_EXTRG_RS422_4 = 0x80;
            public const uint ACL_EXTRG_OPT_1 = 0x100;
            public const uint ACL_EXTRG_OPT_2 = 0x200;
            public const uint ACL_EXTRG_OPT_3 = 0x400;
            public const uint ACL_EXTRG_OPT_4 = 0x800;
            public const uint ACL_EXTRG_MASK = 0xfff;
        }

        /// <summary>
        /// Holds 127 characters plus the terminator, and ACL_CAM_FEATURE_LIST repeats it 64 times
        /// inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FEATURE_NAME
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x80)]
            public string FeatureName;
        }

        [Obsolete]
        public struct FILE
        {
            public const uint ACL_FILE_READ = 0;
            public const uint ACL_FILE_WRITE = 1;
        }

        /// <summary>
        /// MAX_BOARD 8 equals the stBoardIndex length of ACAPBOARDINFOEX, and MAX_BOARD_NAME 0x10
        /// equals the 16-byte name field of both board-info structs. Those fields use literals, so
        /// changing these constants does not resize them.
        /// </summary>
        [Obsolete]
        public struct MACRO_VALUE
        {
            public const uint MAX_BOARD = 8;
            public const uint MAX_BOARD_NAME = 0x10;
        }

        /// <summary>
        /// ACL_POWER_ERR_ON and ACL_POWER_ERR_OFF are 0 and 1. The other four are single bits from
        /// 0x10 to 0x80, which overlap neither of those nor each other.
        /// </summary>
        [Obsolete]
        public struct POWER_STATE
        {
            public const uint ACL_POWER_ERR_ON = 0;
            public const uint ACL_POWER_ERR_OFF = 1;
            public const uint ACL_POWER_ERR_NO_CLK = 0x10;
            public const uint ACL_POWER_ERR_LOST_CLK = 0x20;
            public const uint ACL_POWER_ERR_CONNECT = 0x40;
            public const uint ACL_POWER_ERR_POCL = 0x80;
        }

        /// <summary>
        /// Holds attribute text inline, up to 127 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PROP_ATTR
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x80)]
            public string PropertyAttrValue;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PROP_NAME
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x80)]
            public string PropertyName;
        }

        /// <summary>
        /// Each value gets 2,048 bytes, sixteen times a name slot, and the 32 values make up 65,536
        /// of the property list's 73,736 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PROP_VALUE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x800)]
            public string PropertyValue;
        }

        /// <summary>
        /// Four ints, 16 bytes, embedded inline in ACAPROIIMAGE.
        /// </summary>
        public struct ROIIMAGE
        {
            public int nOffsetX;
            public int nOffsetY;
            public int nRoiX;
            public int nRoiY;
        }
    }
}
