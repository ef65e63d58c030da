/*
 * Base class for every test class here. xUnit creates a new instance for each test, so the
 * constructor opens channel 1 and Dispose closes it, frees each pinned array and unmanaged block
 * the test asked for, and leaves nothing held across tests. Parallel runs are turned off for the
 * assembly because every class opens the same board channel, and a second open of it fails. The
 * helpers turn status returns into assertions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Midalor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Midalor.Tests
{
    /// <summary>Opens channel 1 of the stand-in's first board for each test and closes it after.</summary>
    public abstract class ChannelTest : IDisposable
    {
        protected const string Board = "STUB-CL2";
        protected const int Ch = 1;
        protected readonly IntPtr hDev;
        /// <summary>
        /// Memory handed to native code is kept here until Dispose, because native calls may use it
        /// after they return, such as grabs writing into pinned arrays.
        /// </summary>
        readonly List<GCHandle> pinned = new List<GCHandle>();
        readonly List<IntPtr> blocks = new List<IntPtr>();

        protected ChannelTest()
        {
            hDev = AcapLib2.hAcapOpen(Board, 0, Ch);
            Assert.NotEqual(IntPtr.Zero, hDev);
        }

        public void Dispose()
        {
            AcapLib2.AcapClose(hDev, Ch);
            // The channel is closed before the memory is released, so the board is no longer using
            // these buffers when they are freed.
            foreach (var h in pinned) h.Free();
            foreach (var b in blocks) Marshal.FreeHGlobal(b);
        }

        protected IntPtr Pin(Array a)
        {
            var h = GCHandle.Alloc(a, GCHandleType.Pinned);
            pinned.Add(h);
            return h.AddrOfPinnedObject();
        }

        protected IntPtr Unmanaged(object s)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(s));
            blocks.Add(p);
            // false is passed because the block is new and holds no earlier structure to release.
            Marshal.StructureToPtr(s, p, false);
            return p;
        }

        /// <summary>Asserts that a call failed, with these codes, and clears the last error.</summary>
        protected static void AssertFailed(int rtn, uint common, uint board = 0)
        {
            Assert.Equal(0, rtn);
            var e = new AcapLib2.ACAPERRORINFO();
            AcapLib2.AcapGetLastErrorCode(ref e, 1);
            Assert.Equal(common, e.dwCommonErrorCode);
            // A board code of 0 means the board-specific code is not checked.
            if (board != 0) Assert.Equal(board, e.dwBoardErrorCode);
        }

        /// <summary>The pixel that the stand-in camera writes, masked to bit bits.</summary>
        protected static int Pixel(int x, int y, int frame, int bit) => (x + 3 * y + 5 * frame) & ((1 << bit) - 1);

        protected int Info(uint code)
        {
            int v = 0;
            // Asserts that the read succeeded, so callers get the value alone.
            Assert.Equal(1, AcapLib2.AcapGetInfo(hDev, Ch, code, 0, ref v));
            return v;
        }

        protected void SetInfo(uint code, int value) => Assert.Equal(1, AcapLib2.AcapSetInfo(hDev, Ch, code, 0, value));
    }
}
