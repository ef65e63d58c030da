/*
 * Runs captures on an 8x4 image with two memory slots; each test gets a fresh constructor run that
 * sets the size, reflects it and enables the four events the tests wait on. Grab starts a counted
 * capture and waits for GRABEND. The tests cover frame numbering and slot rotation, continuous
 * capture that is stopped or aborted, frames written into caller buffers, callbacks, and DMA
 * options that place frames in caller memory. Expected pixels come from ChannelTest.Pixel.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Midalor;
using Xunit;
using C = Midalor.AcapLib2.COMMON;
using E = Midalor.AcapLib2.COMMON_ERROR;
using V = Midalor.AcapLib2.EVENT;

namespace Midalor.Tests
{
    public class GrabTests : ChannelTest
    {
        /// <summary>
        /// Both delegates use cdecl to match the native callbacks; the Ex form also gets back the
        /// pointer given when it was registered.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate void Callback(int nCh, uint dwEvent);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate void CallbackEx(int nCh, uint dwEvent, IntPtr pParam);

        const int W = 8, H = 4;

        public GrabTests()
        {
            SetInfo(C.ACL_X_SIZE, W);
            SetInfo(C.ACL_Y_SIZE, H);
            SetInfo(C.ACL_MEM_NUM, 2);
            Assert.Equal(1, AcapLib2.AcapReflectParam(hDev, Ch));
            // Events are waited on and reported only after they are enabled here.
            Assert.Equal(1, AcapLib2.AcapSetEvent(hDev, Ch, V.ACL_INT_GRABSTART | V.ACL_INT_FRAMEEND | V.ACL_INT_GRABEND | V.ACL_INT_ABORT, 1));
        }

        void Grab(int frames)
        {
            Assert.Equal(1, AcapLib2.AcapGrabStart(hDev, Ch, frames));
            Assert.Equal(1, AcapLib2.AcapWaitEvent(hDev, Ch, V.ACL_INT_GRABEND, 5000));
        }

        [Fact]
        public void GrabWritesFramesIntoTheSlotsInTurn()
        {
            Grab(3);
            // GRABSTART stays signalled after the grab, so a wait with a zero timeout still
            // returns 1.
            Assert.Equal(1, AcapLib2.AcapWaitEvent(hDev, Ch, V.ACL_INT_GRABSTART, 0));
            Assert.Equal(1, AcapLib2.AcapGetFrameNo(hDev, Ch, out int frame, out int line, out int index));
            // Frames 1, 2 and 3 fill slots 1, 2 and 1, so the last frame sits in slot 1, and a
            // line count equal to H means the frame is complete.
            Assert.Equal((3, H, 1), (frame, line, index));
            var img = new byte[W * H];
            Assert.True(AcapLib2.AcapMemCopy(hDev, Ch, index, W, H, 8, img));
            // Pixel (5,2) of frame 3 is 5 + 6 + 15 = 26.
            Assert.Equal(Pixel(5, 2, 3, 8), img[2 * W + 5]);
        }

        [Fact]
        public void GrabRunsUntilStoppedOrAbortedAndRefusesChangesMeanwhile()
        {
            SetInfo(C.ACL_EXP_CYCLE, 20000);
            // A frame count of 0 starts a capture that runs until stopped or aborted.
            Assert.Equal(1, AcapLib2.AcapGrabStart(hDev, Ch, 0));
            // While the capture runs, a second start and a parameter reflect both fail with the
            // capture-running board code.
            AssertFailed(AcapLib2.AcapGrabStart(hDev, Ch, 0), E.ACL_GRAB_START_ERROR, AcapLib2.APX3300_ERROR.ACL_3300_CAPTURE_RUNNING);
            AssertFailed(AcapLib2.AcapReflectParam(hDev, Ch), E.ACL_REFLECT_PARAM_ERROR, AcapLib2.APX3300_ERROR.ACL_3300_CAPTURE_RUNNING);
            Assert.Equal(1, AcapLib2.AcapWaitEvent(hDev, Ch, V.ACL_INT_FRAMEEND, 5000));
            Assert.Equal(1, AcapLib2.AcapGrabStop(hDev, Ch));
            Assert.Equal(1, AcapLib2.AcapWaitEvent(hDev, Ch, V.ACL_INT_GRABEND, 5000));
            // A stop ends the capture with GRABEND but never raises ABORT, so a 10 ms wait for
            // ABORT times out.
            AssertFailed(AcapLib2.AcapWaitEvent(hDev, Ch, V.ACL_INT_ABORT, 10), E.ACL_EVENT_TIMEOUT_ERROR);

            Assert.Equal(1, AcapLib2.AcapGrabStart(hDev, Ch, 0));
            Assert.Equal(1, AcapLib2.AcapGrabAbort(hDev, Ch));
            Assert.Equal(1, AcapLib2.AcapWaitEvent(hDev, Ch, V.ACL_INT_ABORT, 5000));
            Assert.Equal(1, AcapLib2.AcapWaitEvent(hDev, Ch, V.ACL_INT_GRABEND, 5000));
            // After the abort the capture has ended, so parameters can be reflected again.
            Assert.Equal(1, AcapLib2.AcapReflectParam(hDev, Ch));

            // SetInfo accepts sizes of 2^30 by 2^30, but reflecting them fails to allocate, and a
            // later start fails as well.
            SetInfo(C.ACL_X_SIZE, 1 << 30);
            SetInfo(C.ACL_Y_SIZE, 1 << 30);
            AssertFailed(AcapLib2.AcapReflectParam(hDev, Ch), E.ACL_MEM_ALLOCATE_ERROR);
            AssertFailed(AcapLib2.AcapGrabStart(hDev, Ch, 1), E.ACL_GRAB_START_ERROR);
        }

        [Fact]
        public void FramesLandInTheCallersBufferAndCopyOut()
        {
            var mine = new byte[W * H];
            IntPtr p = Pin(mine);
            // Slot 1 is pointed at the pinned array, so frames for that slot are written straight
            // into mine.
            Assert.Equal(1, AcapLib2.AcapSetBufferAddress(hDev, Ch, C.ACL_IMAGE_PTR, 1, p));
            IntPtr back = IntPtr.Zero;
            Assert.Equal(1, AcapLib2.AcapGetBufferAddress(hDev, Ch, C.ACL_IMAGE_PTR, 1, ref back));
            Assert.Equal(p, back);
            Grab(1);
            // Frame 1 is the only frame, so it lands in slot 1; pixel (7,3) is 7 + 9 + 5 = 21.
            Assert.Equal(Pixel(7, 3, 1, 8), mine[3 * W + 7]);
            var img = new byte[W * H];
            Assert.True(AcapLib2.AcapMemCopy(hDev, Ch, 1, W, H, 8, img));
            Assert.Equal(mine, img);

            // A buffer too short for W*H bytes, or a null one, makes MemCopy return false.
            Assert.False(AcapLib2.AcapMemCopy(hDev, Ch, 1, W, H, 8, new byte[W]));
            Assert.False(AcapLib2.AcapMemCopy(hDev, Ch, 1, W, H, 8, null));
            // Slot 3 is past the two slots, so argument 4 fails; ACL_X_SIZE is not a buffer code,
            // so argument 3 fails.
            AssertFailed(AcapLib2.AcapGetBufferAddress(hDev, Ch, C.ACL_IMAGE_PTR, 3, ref back), E.ACL_PARAM_4_ERROR);
            AssertFailed(AcapLib2.AcapSetBufferAddress(hDev, Ch, C.ACL_X_SIZE, 1, p), E.ACL_PARAM_3_ERROR);
        }

        [Fact]
        public void CallbacksSeeEnabledEventsInTheirMaskUntilUnregistered()
        {
            // Callbacks run on a native thread, so the list is locked on each add.
            var seen = new List<(int, uint, IntPtr)>();
            Callback f = (ch, ev) => { lock (seen) seen.Add((ch, ev, IntPtr.Zero)); };
            CallbackEx fx = (ch, ev, prm) => { lock (seen) seen.Add((ch, ev, prm)); };
            Assert.Equal(1, AcapLib2.AcapRegistCallback(hDev, Ch, V.ACL_INT_FRAMEEND, Marshal.GetFunctionPointerForDelegate(f)));
            Grab(2);
            // Two frames give two FRAMEEND calls; GRABSTART is enabled but outside this callback's
            // mask, so it is not reported.
            Assert.Equal(new[] { (Ch, V.ACL_INT_FRAMEEND, IntPtr.Zero), (Ch, V.ACL_INT_FRAMEEND, IntPtr.Zero) }, seen);

            seen.Clear();
            // The earlier FRAMEEND callback adds nothing during this grab, so this registration
            // takes its place; 42 comes back as pParam.
            Assert.Equal(1, AcapLib2.AcapRegistCallbackEx(hDev, Ch, V.ACL_INT_GRABSTART, Marshal.GetFunctionPointerForDelegate(fx), new IntPtr(42)));
            Grab(1);
            Assert.Equal(new[] { (Ch, V.ACL_INT_GRABSTART, new IntPtr(42)) }, seen);

            seen.Clear();
            // Registering a null function pointer removes the callback, so the next grab reports
            // nothing.
            Assert.Equal(1, AcapLib2.AcapRegistCallbackEx(hDev, Ch, V.ACL_INT_GRABSTART, IntPtr.Zero, IntPtr.Zero));
            Grab(1);
            Assert.Empty(seen);
            GC.KeepAlive(f);
            GC.KeepAlive(fx);
        }

        [Fact]
        public void DmaOptionsPlaceFramesAsTheirInfoSays()
        {
            // Slot 1 takes the top-left 4x2 of each frame into a 6x4 buffer at (1,1) with rows
            // reversed: frame row 0 lands in buffer row 2 and row 1 in buffer row 1.
            var roiImg = new byte[6 * 4];
            var roi = new AcapLib2.ACL_BUFF_INFO_ROI { TransferXSize = 4, TransferYSize = 2, BitWidth = 8, DmaType = AcapLib2.ACL_DMATYPE.ACL_DMATYPE_YREVERSE,
                BufferXSize = 6, BufferYSize = 4, XOffset = 1, YOffset = 1, pBuffer = Pin(roiImg) };
            roi.SizeOf = (uint)Marshal.SizeOf(roi);
            Assert.Equal(1, AcapLib2.AcapSetDmaOptionEx(hDev, Ch, 1, Unmanaged(roi)));

            var divImg = new byte[2 * 2 * 2];
            // Slot 2 takes a 2x2 region of a 16-bit frame starting at (3,1); frame pixel (4,2) is
            // region pixel (1,1), byte offset (1*2+1)*2 = 6, value 4 + 6 + 10 = 20.
            var div = new AcapLib2.ACL_BUFF_INFO_DIVIDE { TransferXSize = W, TransferYSize = H, BitWidth = 16, NumOfRegions = 1,
                Region = new[] { new AcapLib2.ACL_REGION { XSize = 2, YSize = 2, XOffset = 3, YOffset = 1, pBuffer = Pin(divImg) } } };
            div.SizeOf = (uint)Marshal.SizeOf(div);
            Assert.Equal(1, AcapLib2.AcapSetDmaOptionEx(hDev, Ch, 2, Unmanaged(div)));
            Grab(2);
            Assert.Equal(Pixel(3, 0, 1, 8), roiImg[2 * 6 + 1 + 3]);
            Assert.Equal(Pixel(3, 1, 1, 8), roiImg[1 * 6 + 1 + 3]);
            Assert.Equal(Pixel(4, 2, 2, 16), BitConverter.ToUInt16(divImg, (1 * 2 + 1) * 2));

            uint size = 0;
            IntPtr info = IntPtr.Zero;
            // Returns the stored structure's size and a pointer to it; XOffset reads back as 1.
            Assert.Equal(1, AcapLib2.AcapGetDmaOptionEx(hDev, Ch, 1, ref size, ref info));
            Assert.Equal(roi.SizeOf, size);
            Assert.Equal(1u, Marshal.PtrToStructure<AcapLib2.ACL_BUFF_INFO_ROI>(info).XOffset);

            var resizeImg = new byte[3 * 2];
            var resize = new AcapLib2.ACL_BUFF_INFO_RESIZE { TransferXSize = 3, TransferYSize = 2, BitWidth = 8, pBuffer = Pin(resizeImg) };
            resize.SizeOf = (uint)Marshal.SizeOf(resize);
            // A resize option now replaces the ROI on slot 1; frame numbers start again at 1 with
            // each capture, so pixel (2,1) of frame 1 is 2 + 3 + 5 = 10, at index 5.
            Assert.Equal(1, AcapLib2.AcapSetDmaOptionEx(hDev, Ch, 1, Unmanaged(resize)));
            Grab(1);
            Assert.Equal(Pixel(2, 1, 1, 8), resizeImg[1 * 3 + 2]);

            resize.SizeOf = 40;
            AssertFailed(AcapLib2.AcapSetDmaOptionEx(hDev, Ch, 1, Unmanaged(resize)), E.ACL_SET_DMA_OPTION_EX_ERROR);
            resize.SizeOf = (uint)Marshal.SizeOf(resize);
            // A structure of the right size but with a null buffer is rejected too.
            resize.pBuffer = IntPtr.Zero;
            AssertFailed(AcapLib2.AcapSetDmaOptionEx(hDev, Ch, 1, Unmanaged(resize)), E.ACL_SET_DMA_OPTION_EX_ERROR);
        }
    }
}
