/*
 * Tests a board channel's settings through the AcapLib2 calls and the inherited Info, SetInfo and
 * AssertFailed helpers on hDev and Ch. Each test changes values through one call and then reads
 * them back through another, which shows where two calls share the same stored value. The tests
 * cover reflecting settings into image buffers, saving and loading a settings file, bit
 * assignment, triggers, encoder, strobe, output and registers. Failing calls are checked against
 * the common error code and, where given, a board error code.
 */
using System;
using System.IO;
using Midalor;
using Xunit;
using C = Midalor.AcapLib2.COMMON;
using E = Midalor.AcapLib2.COMMON_ERROR;
using B = Midalor.AcapLib2.APX3300_ERROR;

namespace Midalor.Tests
{
    public class SettingsTests : ChannelTest
    {
        [Fact]
        public void SettingsStartFromDefaultsAndReachTheBuffersAtReflect()
        {
            // The defaults are checked before anything is changed: a nonzero size and at least two
            // buffers.
            Assert.True(Info(C.ACL_X_SIZE) > 0 && Info(C.ACL_Y_SIZE) > 0 && Info(C.ACL_MEM_NUM) >= 2);
            SetInfo(C.ACL_X_SIZE, 4);
            SetInfo(C.ACL_Y_SIZE, 3);
            SetInfo(C.ACL_BOARD_BIT, 12);
            SetInfo(C.ACL_MEM_NUM, 3);
            Assert.Equal(4, Info(C.ACL_X_SIZE));
            Assert.Equal(1, AcapLib2.AcapReflectParam(hDev, Ch));
            IntPtr p = IntPtr.Zero;
            // Buffer 3 is the same number as the ACL_MEM_NUM set above, and it must have a
            // non-null address once the settings are reflected.
            Assert.Equal(1, AcapLib2.AcapGetBufferAddress(hDev, Ch, C.ACL_IMAGE_PTR, 3, ref p));
            Assert.NotEqual(IntPtr.Zero, p);
            int v = 0;
            // An unknown info code is reported as an error in the third argument, which is the
            // code.
            AssertFailed(AcapLib2.AcapGetInfo(hDev, Ch, 0x103b, 0, ref v), E.ACL_PARAM_3_ERROR);
        }

        /// <summary>
        /// Each row gives a setting that leaves no usable buffer: zero width, zero height or 33
        /// bits. Reflecting then fails with both the common error and the board error.
        /// </summary>
        [Theory]
        [InlineData(C.ACL_X_SIZE, 0, B.ACL_3300_X_SIZE_ERROR)]
        [InlineData(C.ACL_Y_SIZE, 0, B.ACL_3300_Y_SIZE_ERROR)]
        [InlineData(C.ACL_BOARD_BIT, 33, B.ACL_3300_INVALID_PARAM)]
        public void ReflectRejectsSettingsThatGiveNoBuffer(uint code, int value, uint board)
        {
            SetInfo(code, value);
            AssertFailed(AcapLib2.AcapReflectParam(hDev, Ch), E.ACL_REFLECT_PARAM_ERROR, board);
        }

        [Fact]
        public void SettingsFileWritesAndLoadsTheChannel()
        {
            string file = Path.Combine(Path.GetTempPath(), "acaplib2-settings.txt");
            SetInfo(C.ACL_X_SIZE, 123);
            // The written file is expected to hold the line "0x1001 123", where 123 is the X size
            // set just before.
            Assert.Equal(1, AcapLib2.AcapSelectFile(hDev, Ch, file, (int)AcapLib2.FILE.ACL_FILE_WRITE));
            Assert.Contains("0x1001 123", File.ReadAllText(file));
            // The value is changed to 7 first, so reading 123 afterwards shows that the load
            // restored the saved value.
            SetInfo(C.ACL_X_SIZE, 7);
            Assert.Equal(1, AcapLib2.AcapSelectFile(hDev, Ch, file, (int)AcapLib2.FILE.ACL_FILE_READ));
            Assert.Equal(123, Info(C.ACL_X_SIZE));
            File.Delete(file);

            // The file was deleted just above, so a read now must fail with not-found. A mode of 2
            // is neither read nor write, so it is rejected as a fourth-argument error.
            AssertFailed(AcapLib2.AcapSelectFile(hDev, Ch, file, (int)AcapLib2.FILE.ACL_FILE_READ), E.ACL_FILE_NOT_FOUND_ERROR);
            AssertFailed(AcapLib2.AcapSelectFile(hDev, Ch, file, 2), E.ACL_PARAM_4_ERROR);
        }

        [Fact]
        public void BitAssignmentSharesItsValuesWithTheCommonCodes()
        {
            Assert.Equal(1, AcapLib2.AcapSetBitAssign(hDev, Ch, 10, 2, 4, 1, 0x3ff));
            Assert.Equal(10, Info(C.ACL_CAM_BIT));
            Assert.Equal(2, Info(C.ACL_PIX_SHIFT));
            Assert.Equal(1, Info(C.ACL_TAP_DIRECTION));
            // The tap count comes back as 8 and not the 4 that was passed, so bit assignment and
            // ACL_TAP_NUM share one value.
            SetInfo(C.ACL_TAP_NUM, 8);
            int cam = 0, shift = 0, taps = 0, dir = 0, mask = 0;
            Assert.Equal(1, AcapLib2.AcapGetBitAssign(hDev, Ch, ref cam, ref shift, ref taps, ref dir, ref mask));
            Assert.Equal((10, 2, 8, 1, 0x3ff), (cam, shift, taps, dir, mask));

            var info = new AcapLib2.BITASSIGNINFO { nTapDirection = new int[8], nTapDirectionEx = new int[2], nReserve = new int[12] };
            info.nHighClip = 1;
            info.nTotalXSize = 2048;
            info.nLineReverse = 1;
            info.nDataMaskLower = 3;
            info.nDataMaskUpper = 4;
            info.nTapDirection[7] = 5;
            Assert.Equal(1, AcapLib2.AcapSetBitAssignEx(hDev, Ch, ref info));
            Assert.Equal(2048, Info(C.ACL_ARRANGE_XSIZE));
            // Both flags are checked at once: 1 & 1 gives 1, and either flag being 0 would give 0.
            Assert.Equal(1, Info(C.ACL_HIGH_CLIP) & Info(C.ACL_LINE_REVERSE));
            Assert.Equal((3, 4), (Info(C.ACL_DATA_MASK_LOWER), Info(C.ACL_DATA_MASK_UPPER)));
            // Changing the camera bit through the common code must show up in GetBitAssignEx.
            SetInfo(C.ACL_CAM_BIT, 12);
            // The arrays are left null here. Index 7 is read afterwards, so the get call has to
            // fill them.
            var back = new AcapLib2.BITASSIGNINFO();
            Assert.Equal(1, AcapLib2.AcapGetBitAssignEx(hDev, Ch, ref back));
            Assert.Equal(12, back.nCameraBit);
            Assert.Equal(5, back.nTapDirection[7]);
        }

        [Fact]
        public void TriggersEncoderStrobeAndOutputRoundTrip()
        {
            Assert.Equal(1, AcapLib2.AcapSetExternalTrigger(hDev, Ch, 2, 1, 30, 4, 900));
            int en = 0, mode = 0, dly = 0, chatter = 0;
            uint timeout = 0;
            Assert.Equal(1, AcapLib2.AcapGetExternalTrigger(hDev, Ch, ref en, ref mode, ref dly, ref chatter, ref timeout));
            Assert.Equal((2, 1, 30, 4, 900u), (en, mode, dly, chatter, timeout));
            Assert.Equal(30, Info(C.ACL_EXT_DELAY));
            // An enable value of 5 is rejected with the trigger error code.
            AssertFailed(AcapLib2.AcapSetExternalTrigger(hDev, Ch, 5, 1, 30, 4, 900), E.ACL_SET_EXTERNAL_TRIGGER_ERROR);

            Assert.Equal(1, AcapLib2.AcapSetLineTrigger(hDev, Ch, 2000, 700, 1));
            Assert.Equal(2000, Info(C.ACL_EXP_CYCLE));
            Assert.Equal(1, AcapLib2.AcapSetShutterTrigger(hDev, Ch, 3000, 800, 0, 1, 2));
            uint cycle = 0, exposure = 0;
            // pol starts at 9, so reading 0 shows that the stored value was written.
            int pol = 9, unit = 0, cc = 0;
            Assert.Equal(1, AcapLib2.AcapGetShutterTrigger(hDev, Ch, ref cycle, ref exposure, ref pol, ref unit, ref cc));
            Assert.Equal((3000u, 800u, 0, 1, 2), (cycle, exposure, pol, unit, cc));
            Assert.Equal(1, AcapLib2.AcapGetLineTrigger(hDev, Ch, ref cycle, ref exposure, ref pol));
            // The shutter exposure of 800 replaced the line trigger's 700, so both calls share
            // ACL_EXPOSURE.
            Assert.Equal(800, Info(C.ACL_EXPOSURE));

            Assert.Equal(1, AcapLib2.AcapSetEncoder(hDev, Ch, 1, 2, 3, 4, 5, 1, 100, 200));
            int e1 = 0, e2 = 0, e3 = 0, e4 = 0, e5 = 0, e6 = 0;
            // count starts at 9 and must read back 0, because SetEncoder takes no count.
            uint c1 = 0, c2 = 0, count = 9;
            Assert.Equal(1, AcapLib2.AcapGetEncoder(hDev, Ch, ref e1, ref e2, ref e3, ref e4, ref e5, ref e6, ref c1, ref c2, ref count));
            Assert.Equal((1, 2, 3, 4, 5, 1, 100u, 200u, 0u), (e1, e2, e3, e4, e5, e6, c1, c2, count));
            // The third encoder argument is the value stored as ACL_ENC_START.
            Assert.Equal(3, Info(C.ACL_ENC_START));

            Assert.Equal(1, AcapLib2.AcapSetStrobe(hDev, Ch, 1, 40, 50));
            int strobe = 0;
            ushort delay = 0, time = 0;
            Assert.Equal(1, AcapLib2.AcapGetStrobe(hDev, Ch, ref strobe, ref delay, ref time));
            Assert.Equal((1, (ushort)40, (ushort)50), (strobe, delay, time));
            Assert.Equal(50, Info(C.ACL_STROBE_TIME));

            Assert.Equal(1, AcapLib2.AcapSetGPOut(hDev, Ch, 0x5));
            uint level = 0;
            Assert.Equal(1, AcapLib2.AcapGetGPOut(hDev, Ch, ref level));
            Assert.Equal(5u, level);
        }

        [Fact]
        public void RegistersKeepWordsPerTypeAndAddress()
        {
            Assert.Equal(1, AcapLib2.AcapSetReg(hDev, Ch, 1, 0x10, 0xdeadbeef));
            // v starts at 1, so each read must overwrite it.
            uint v = 1;
            Assert.Equal(1, AcapLib2.AcapGetReg(hDev, Ch, 1, 0x10, ref v));
            Assert.Equal(0xdeadbeef, v);
            // The same address under type 0 reads 0, so words are kept apart by type as well as by
            // address.
            Assert.Equal(1, AcapLib2.AcapGetReg(hDev, Ch, 0, 0x10, ref v));
            Assert.Equal(0u, v);
            // A type of 9 is rejected as a third-argument error.
            AssertFailed(AcapLib2.AcapSetReg(hDev, Ch, 9, 0, 0), E.ACL_PARAM_3_ERROR);
        }
    }
}
