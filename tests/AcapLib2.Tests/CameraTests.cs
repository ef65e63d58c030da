/*
 * Camera features are reached in two ways: through board calls that take the device handle and a
 * channel, and through GenICam calls on port handles obtained from that device. Values written
 * through one path are read back through the other, so both share one camera state. The tests
 * cover category and feature lists, typed get and set, commands, and the argument number each
 * failure reports. They also save the camera XML, use it to find a register address for raw port
 * reads and writes, and attach it to the interface handle. ChannelTest opens the channel before
 * each test and closes it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Midalor;
using Xunit;
using E = Midalor.AcapLib2.COMMON_ERROR;

namespace Midalor.Tests
{
    public class CameraTests : ChannelTest
    {
        /// <summary>
        /// Fetched from the device on every use rather than cached.
        /// </summary>
        IntPtr Remote => AcapLib2.AcapGenICamGetRemoteDeviceHandle(hDev, Ch);

        [Fact]
        public void CameraFeaturesThroughTheBoard()
        {
            var list = new AcapLib2.ACL_CAM_FEATURE_LIST();
            Assert.Equal(1, AcapLib2.AcapGetCameraCategoryFeatureList(hDev, Ch, "Root", 0, ref list));
            // Root holds three categories and no features of its own; the list is filled in place
            // on each call.
            Assert.Equal((3L, 0L), (list.CategoryNum, list.FeatureNum));
            Assert.Equal("ImageFormatControl", list.CategoryNameArray[1].CategoryName);
            Assert.Equal(4L, list.NextCategoryNum[1]);
            Assert.Equal(1, AcapLib2.AcapGetCameraCategoryFeatureList(hDev, Ch, "ImageFormatControl", 0, ref list));
            Assert.Equal((0L, 4L, "PixelFormat"), (list.CategoryNum, list.FeatureNum, list.FeatureNameArray[2].FeatureName));

            var info = new AcapLib2.ACL_CAM_FEATURE_INFO();
            Assert.Equal(1, AcapLib2.AcapGetCameraFeatureInfo(hDev, Ch, "PixelFormat", 0, ref info));
            // Type codes are compared as plain numbers: 9 for PixelFormat here, 2 for Width below
            // and 5 for ExposureTime later.
            Assert.Equal((9, 3, "Mono10", "RW"), (info.nType, info.nEntryStrNum, info.EntryArray[1].EntryStr, info.AccessMode));
            Assert.Equal(1, AcapLib2.AcapGetCameraFeatureInfo(hDev, Ch, "Width", 0, ref info));
            // Width's range is 16 to 4096 in steps of 16, which the later writes of 320, 480, 640
            // and 64 keep to and 8192 breaks.
            Assert.Equal((2, 16.0, 4096.0, 16.0), (info.nType, info.ValueMin, info.ValueMax, info.ValueInc));

            Assert.Equal(1, AcapLib2.AcapGenICamSetInteger(Remote, "Height", 200));
            var props = new AcapLib2.ACL_CAM_PROPERTY_LIST();
            Assert.Equal(1, AcapLib2.AcapGetCameraPropertyList(hDev, Ch, "ImageFormatControl", 0, ref props));
            Assert.Equal(4L, props.PropertyNum);
            Assert.Equal(("Height", "200", "RW"), (props.PropertyArray[1].PropertyName, props.PropertyValue[1].PropertyValue, props.PropertyAttrValue[1].PropertyAttrValue));
            // Naming one feature instead of a category gives a one-entry list; DeviceModelName is
            // read-only, so its attribute is RO.
            Assert.Equal(1, AcapLib2.AcapGetCameraPropertyList(hDev, Ch, "DeviceModelName", 0, ref props));
            Assert.Equal((1L, "RO"), (props.PropertyNum, props.PropertyAttrValue[0].PropertyAttrValue));
            Assert.NotEqual("", props.PropertyValue[0].PropertyValue);
            // An unknown node makes the call fail and also resets the entry count to 0.
            Assert.Equal(0, AcapLib2.AcapGetCameraPropertyList(hDev, Ch, "NoSuchNode", 0, ref props));
            Assert.Equal(0L, props.PropertyNum);
        }

        [Fact]
        public void GenICamPortsGiveTypedAccessToTheCamera()
        {
            IntPtr iface = AcapLib2.AcapGenICamGetInterfaceHandle(hDev), local = AcapLib2.AcapGenICamGetLocalDeviceHandle(hDev, Ch), remote = Remote;
            uint streams = 0;
            Assert.Equal(1, AcapLib2.AcapGenICamGetStreamCount(local, ref streams));
            Assert.Equal(1u, streams);
            IntPtr stream = AcapLib2.AcapGenICamGetStreamHandle(local, 0);
            // Distinct and then the non-zero filter leave four entries only if all four handles
            // are set and no two are the same.
            Assert.Equal(4, new[] { iface, local, remote, stream }.Distinct().Where(h => h != IntPtr.Zero).Count());

            Assert.Equal(1, AcapLib2.AcapGenICamSetInteger(remote, "Width", 320));
            long width = 0;
            Assert.Equal(1, AcapLib2.AcapGenICamGetInteger(remote, "Width", ref width));
            Assert.Equal(320L, width);
            Assert.Equal(1, AcapLib2.AcapGenICamSetFloat(remote, "ExposureTime", 1234.5));
            double exposure = 0;
            Assert.Equal(1, AcapLib2.AcapGenICamGetFloat(remote, "ExposureTime", ref exposure));
            Assert.Equal(1234.5, exposure);
            Assert.Equal(1, AcapLib2.AcapGenICamSetBoolean(remote, "ReverseX", true));
            bool flag = false;
            Assert.Equal(1, AcapLib2.AcapGenICamGetBoolean(remote, "ReverseX", ref flag));
            Assert.True(flag);
            Assert.Equal(1, AcapLib2.AcapGenICamSetString(remote, "DeviceUserID", "left"));
            Assert.Equal("left", Text((sb, size) => AcapLib2.AcapGenICamGetString(remote, "DeviceUserID", sb, ref size)));
            Assert.Equal(1, AcapLib2.AcapGenICamSetEnumeration(remote, "PixelFormat", "Mono12"));
            Assert.Equal("Mono12", Text((sb, size) => AcapLib2.AcapGenICamGetEnumeration(remote, "PixelFormat", sb, ref size)));
            ulong entries = 0;
            Assert.Equal(1, AcapLib2.AcapGenICamGetEnumEntryCount(remote, "PixelFormat", ref entries));
            Assert.Equal(3UL, entries);
            Assert.Equal("Mono10", Text((sb, size) => AcapLib2.AcapGenICamGetEnumEntryName(remote, "PixelFormat", 1, sb, ref size)));
            // SetFeature and GetFeature carry any feature's value as text, so the integer Height
            // goes in and comes back as "100".
            Assert.Equal(1, AcapLib2.AcapGenICamSetFeature(remote, "Height", "100"));
            Assert.Equal("100", Text((sb, size) => AcapLib2.AcapGenICamGetFeature(remote, "Height", sb, ref size)));

            Assert.Equal(1, AcapLib2.AcapGenICamExecuteCommand(remote, "AcquisitionStart"));
            Assert.Equal(1, AcapLib2.AcapGenICamGetCommandDone(remote, "AcquisitionStart", ref flag));
            // AcquisitionStatus shows the effect of the commands: true after AcquisitionStart and
            // false after AcquisitionStop.
            Assert.Equal(1, AcapLib2.AcapGenICamGetBoolean(remote, "AcquisitionStatus", ref flag));
            Assert.True(flag);
            Assert.Equal(1, AcapLib2.AcapGenICamExecuteCommand(remote, "AcquisitionStop"));
            Assert.Equal(1, AcapLib2.AcapGenICamGetBoolean(remote, "AcquisitionStatus", ref flag));
            Assert.False(flag);

            var info = new AcapLib2.ACL_CAM_FEATURE_INFO();
            Assert.Equal(1, AcapLib2.AcapGenICamGetFeatureInfo(remote, "ExposureTime", 0, ref info));
            Assert.Equal(5, info.nType);
            var list = new AcapLib2.ACL_CAM_FEATURE_LIST();
            Assert.Equal(1, AcapLib2.AcapGenICamCategoryFeatureList(remote, "AcquisitionControl", 0, ref list));
            Assert.Equal("AcquisitionStart", list.FeatureNameArray[1].FeatureName);
            var props = new AcapLib2.ACL_CAM_PROPERTY_LIST();
            // This GenICam form takes a raw pointer, so the list is received in an unmanaged block
            // sized by Marshal.SizeOf and copied back with PtrToStructure before the block is
            // freed.
            IntPtr block = Marshal.AllocHGlobal(Marshal.SizeOf(props));
            Assert.Equal(1, AcapLib2.AcapGenICamGetPropertyList(remote, "Width", 0, block));
            Marshal.PtrToStructure(block, props);
            Marshal.FreeHGlobal(block);
            Assert.Equal((1L, "320"), (props.PropertyNum, props.PropertyValue[0].PropertyValue));
        }

        /// <summary>
        /// Gives each string getter a 64-character buffer with its size in and out, asserts success
        /// and returns the text; longer values would not fit, as the next test shows.
        /// </summary>
        static string Text(Func<StringBuilder, UIntPtr, int> call)
        {
            var sb = new StringBuilder(64);
            Assert.Equal(1, call(sb, new UIntPtr(64)));
            return sb.ToString();
        }

        [Fact]
        public void FeatureCallsNameTheWrongArgument()
        {
            IntPtr remote = Remote;
            var sb = new StringBuilder(2);
            var size = new UIntPtr(2);
            AssertFailed(AcapLib2.AcapGenICamGetString(remote, "DeviceModelName", sb, ref size), E.ACL_PARAM_4_ERROR);
            Assert.True(size.ToUInt64() > 2);
            Assert.Equal(1, AcapLib2.AcapGenICamGetString(remote, "DeviceModelName", new StringBuilder((int)size.ToUInt64()), ref size));
            // Each failure blames one argument: the feature name (2) for a read-only, unknown or
            // wrongly typed feature, and the value (3) for an out-of-range number or an entry
            // PixelFormat lacks.
            AssertFailed(AcapLib2.AcapGenICamSetString(remote, "DeviceModelName", "x"), E.ACL_PARAM_2_ERROR);
            AssertFailed(AcapLib2.AcapGenICamSetInteger(remote, "Width", 8192), E.ACL_PARAM_3_ERROR);
            AssertFailed(AcapLib2.AcapGenICamSetEnumeration(remote, "PixelFormat", "RGB8"), E.ACL_PARAM_3_ERROR);
            AssertFailed(AcapLib2.AcapGenICamSetInteger(remote, "NoSuchFeature", 1), E.ACL_PARAM_2_ERROR);
            long v = 0;
            // ExposureTime is a float feature, so an integer read fails on the name argument.
            AssertFailed(AcapLib2.AcapGenICamGetInteger(remote, "ExposureTime", ref v), E.ACL_PARAM_2_ERROR);
            var info = new AcapLib2.ACL_CAM_FEATURE_INFO();
            // The board form has two extra leading arguments, so an unknown feature name counts as
            // argument 3 here.
            AssertFailed(AcapLib2.AcapGetCameraFeatureInfo(hDev, Ch, "NoSuchFeature", 0, ref info), E.ACL_PARAM_3_ERROR);
        }

        [Fact]
        public void CameraXmlDescribesThePortAndAttachesToAnother()
        {
            // The path is fixed; this works because ChannelTest turns off parallel test runs.
            string file = Path.Combine(Path.GetTempPath(), "acaplib2-camera.xml");
            IntPtr remote = Remote, iface = AcapLib2.AcapGenICamGetInterfaceHandle(hDev);
            Assert.Equal(1, AcapLib2.AcapGenICamSetInteger(remote, "Width", 480));
            Assert.Equal(1, AcapLib2.AcapGenICamGetCameraXML(remote, file));
            string xml = File.ReadAllText(file);
            // The XML gives Width's register address in hex; the regex takes the digits after 0x
            // and they are parsed as base 16.
            ulong address = Convert.ToUInt64(Regex.Match(xml, "<Integer Name=\"Width\"><Address>0x([0-9a-f]+)<").Groups[1].Value, 16);

            var bytes = new byte[8];
            var size = new UIntPtr(8);
            // Pinned until Dispose; size goes in as 8 and the call writes back how many bytes it
            // moved.
            IntPtr p = Pin(bytes);
            Assert.Equal(1, AcapLib2.AcapGenICamReadPort(remote, address, p, ref size));
            Assert.Equal(480L, BitConverter.ToInt64(bytes));
            BitConverter.GetBytes(640L).CopyTo(bytes, 0);
            // Writing 640 straight to the register changes what GetInteger reports, so the feature
            // and the register share one storage.
            Assert.Equal(1, AcapLib2.AcapGenICamWritePort(remote, address, p, ref size));
            long width = 0;
            Assert.Equal(1, AcapLib2.AcapGenICamGetInteger(remote, "Width", ref width));
            Assert.Equal(640L, width);

            Assert.Equal(1, AcapLib2.AcapGenICamAttachCameraXML(iface, file));
            Assert.Equal(1, AcapLib2.AcapGenICamSetInteger(iface, "Width", 64));
            Assert.Equal(1, AcapLib2.AcapGenICamGetInteger(iface, "Width", ref width));
            Assert.Equal(64L, width);
            AssertFailed(AcapLib2.AcapGenICamSetInteger(iface, "Width", 8192), E.ACL_PARAM_3_ERROR);
            ulong entries = 0;
            Assert.Equal(1, AcapLib2.AcapGenICamGetEnumEntryCount(iface, "PixelFormat", ref entries));
            Assert.Equal(3UL, entries);
            var list = new AcapLib2.ACL_CAM_FEATURE_LIST();
            Assert.Equal(1, AcapLib2.AcapGenICamCategoryFeatureList(iface, "Root", 0, ref list));
            Assert.Equal(3L, list.CategoryNum);

            // The file is overwritten with text that is not XML, so attach fails on the file
            // argument; after the file is deleted the same call gives file-not-found.
            File.WriteAllText(file, "Width=640");
            AssertFailed(AcapLib2.AcapGenICamAttachCameraXML(iface, file), E.ACL_PARAM_2_ERROR);
            File.Delete(file);
            AssertFailed(AcapLib2.AcapGenICamAttachCameraXML(iface, file), E.ACL_FILE_NOT_FOUND_ERROR);
        }
    }
}
