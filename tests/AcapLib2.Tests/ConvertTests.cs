/*
 * Tests image conversion and ROI copies that work only on memory the test supplies. Src and Dst
 * pin each byte array and store its address in a 256-slot pointer table, so the buffers stay in
 * place through the native call and are released in Dispose. Failures are checked through the
 * common code plus an extended code that names the wrong argument.
 */
using System;
using Midalor;
using Xunit;
using E = Midalor.AcapLib2.COMMON_ERROR;

namespace Midalor.Tests
{
    public class ConvertTests : ChannelTest
    {
        AcapLib2.ACAPSRCIMAGE Src(int n, int x, int y, int bit, params byte[][] pieces)
        {
            // Slots past the given pieces stay zero; the piece count nDivideNum is set separately
            // from how many buffers are filled.
            var s = new AcapLib2.ACAPSRCIMAGE { pSrcBuff = new IntPtr[256], nDivideNum = n, nSrcX = x, nSrcY = y, nSrcBit = bit };
            for (int i = 0; i < pieces.Length; i++) s.pSrcBuff[i] = Pin(pieces[i]);
            return s;
        }

        AcapLib2.ACAPDSTIMAGE Dst(params byte[][] pieces)
        {
            var d = new AcapLib2.ACAPDSTIMAGE { pDstBuff = new IntPtr[256] };
            for (int i = 0; i < pieces.Length; i++) d.pDstBuff[i] = Pin(pieces[i]);
            return d;
        }

        [Fact]
        public void ImageConvertUnitesAndDividesPieces()
        {
            var a = new byte[] { 0x10, 0x01, 0x20, 0x02 };
            var b = new byte[] { 0x30, 0x03, 0xf0, 0x0f };
            var united = new byte[4];
            var dst = Dst(united);
            // Mode 1 with divUni 0 joins pieces: a holds 12-bit words 0x0110 and 0x0220 and b
            // holds 0x0330 and 0x0ff0, and each is cut to its top 8 bits (for example 0x0ff0
            // becomes 0xff), giving a 2x2 8-bit image.
            Assert.Equal(1, AcapLib2.AcapImageConvert(hDev, Ch, Src(2, 2, 1, 12, a, b), 0, 1, ref dst));
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0xff }, united);
            Assert.Equal((2, 2, 8, 1), (dst.npDstX, dst.npDstY, dst.npDstBit, dst.npDstNum));

            var top = new byte[2];
            var bottom = new byte[2];
            dst = Dst(top, bottom);
            // divUni 1 splits one 2x2 8-bit image into two pieces of 2x1, so the second piece gets
            // row 1, which is {3, 4}.
            Assert.Equal(1, AcapLib2.AcapImageConvert(hDev, Ch, Src(2, 2, 2, 8, new byte[] { 1, 2, 3, 4 }), 1, 0, ref dst));
            Assert.Equal(new byte[] { 3, 4 }, bottom);
            Assert.Equal((2, 1, 8, 2), (dst.npDstX, dst.npDstY, dst.npDstBit, dst.npDstNum));
        }

        /// <summary>
        /// Rows in order: a piece count of 0 blames argument 3, divUni 2 blames argument 4, mode 2
        /// blames argument 5, and a count of 2 with only one buffer filled blames argument 3 again.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, true, E.ACL_PARAM_3_ERROR)]
        [InlineData(1, 2, 0, true, E.ACL_PARAM_4_ERROR)]
        [InlineData(1, 0, 2, true, E.ACL_PARAM_5_ERROR)]
        [InlineData(2, 0, 0, false, E.ACL_PARAM_3_ERROR)]
        public void ImageConvertNamesTheWrongArgument(int n, int divUni, int mode, bool allBuffers, uint param)
        {
            var dst = Dst(new byte[4]);
            var src = allBuffers ? Src(n, 1, 1, 8, new byte[1], new byte[1]) : Src(n, 1, 1, 8, new byte[1]);
            Assert.Equal(0, AcapLib2.AcapImageConvert(hDev, Ch, src, divUni, mode, ref dst));
            var e = new AcapLib2.ACAPERRORINFO();
            AcapLib2.AcapGetLastErrorCode(ref e, 1);
            Assert.Equal((E.ACL_IMAGE_CONVERT_ERROR, param), (e.dwCommonErrorCode, e.dwExtendErrorCode));
        }

        [Fact]
        public void RoiConvertCopiesAShiftedRectangleInsideBothImages()
        {
            // Source words are i << 4 and shift 4 undoes this, so pixel i reads as i; the 2x2 ROI
            // at (1,1) of the 4-wide source takes indices 5, 6, 9 and 10.
            var src = new ushort[4 * 3];
            for (int i = 0; i < src.Length; i++) src[i] = (ushort)(i << 4);
            var dstImg = new byte[3 * 3];
            var s = new AcapLib2.ACAPROIIMAGE { pBuffer = Pin(src), nWidth = 4, nHeight = 3, nBitWidth = 12, nShiftFlag = 1, nShift = 4,
                stRoiImage = new AcapLib2.ROIIMAGE { nOffsetX = 1, nOffsetY = 1, nRoiX = 2, nRoiY = 2 } };
            // The ROI size comes from the source; only the destination offset (1,0) is used, so
            // the values go to positions 1, 2, 4 and 5 of the 3x3 image.
            var d = new AcapLib2.ACAPROIIMAGE { pBuffer = Pin(dstImg), nWidth = 3, nHeight = 3, nBitWidth = 8,
                stRoiImage = new AcapLib2.ROIIMAGE { nOffsetX = 1, nOffsetY = 0 } };
            Assert.Equal(1, AcapLib2.AcapRoiConvert(hDev, Ch, s, d));
            Assert.Equal(new byte[] { 0, 5, 6, 0, 9, 10, 0, 0, 0 }, dstImg);

            // At Y offset 2 a 2-row ROI would run past the 3-row destination, and a 4-wide ROI at
            // X offset 1 would run past the 4-wide source; both are rejected.
            d.stRoiImage.nOffsetY = 2;
            AssertFailed(AcapLib2.AcapRoiConvert(hDev, Ch, s, d), E.ACL_ROI_CONVERT_ERRPR);
            d.stRoiImage.nOffsetY = 0;
            s.stRoiImage.nRoiX = 4;
            AssertFailed(AcapLib2.AcapRoiConvert(hDev, Ch, s, d), E.ACL_ROI_CONVERT_ERRPR);
        }
    }
}
