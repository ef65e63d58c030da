// Grabs three frames from channel 1 of the first board and prints the last one's number, size and checksum.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Midalor;

/// <summary>
/// Sets one channel's image size and bit depth, then registers a callback that counts frame-end
/// events and starts a three-frame grab. It waits up to 5000 ms for the grab-end event and reads
/// back the most recent slot's frame number and index. The exit code is 0 only when that wait
/// returned 1 and the copy into the managed array succeeded.
/// </summary>
class Program
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void EventCallback(int nCh, uint dwEvent);

    /// <summary>
    /// Incremented with Interlocked from the native callback and read once after the grab has
    /// ended.
    /// </summary>
    static int frameEnds;

    static int Main()
    {
        var boards = new AcapLib2.ACAPBOARDINFOEX();
        AcapLib2.AcapGetBoardInfoEx(ref boards);
        var board = boards.stBoardIndex[0];
        const int ch = 1, width = 320, height = 240, bit = 8;
        // Channel 1 is opened on the first board that AcapGetBoardInfoEx reports; a zero handle
        // means the open failed.
        IntPtr hDev = AcapLib2.hAcapOpen(board.pBoardName, board.nBoardID, ch);
        if (hDev == IntPtr.Zero) { Console.Error.WriteLine("open failed"); return 1; }

        AcapLib2.AcapSetInfo(hDev, ch, AcapLib2.COMMON.ACL_X_SIZE, 0, width);
        AcapLib2.AcapSetInfo(hDev, ch, AcapLib2.COMMON.ACL_Y_SIZE, 0, height);
        AcapLib2.AcapSetInfo(hDev, ch, AcapLib2.COMMON.ACL_BOARD_BIT, 0, bit);
        // Applies the three values set above; until this call the grab would still use the
        // previous size and depth.
        AcapLib2.AcapReflectParam(hDev, ch);

        EventCallback callback = (nCh, ev) => { if (ev == AcapLib2.EVENT.ACL_INT_FRAMEEND) Interlocked.Increment(ref frameEnds); };
        // Both events are enabled before they are waited on or hooked, since the wait below is for
        // GRABEND.
        AcapLib2.AcapSetEvent(hDev, ch, AcapLib2.EVENT.ACL_INT_FRAMEEND | AcapLib2.EVENT.ACL_INT_GRABEND, 1);
        AcapLib2.AcapRegistCallback(hDev, ch, AcapLib2.EVENT.ACL_INT_FRAMEEND, Marshal.GetFunctionPointerForDelegate(callback));
        AcapLib2.AcapGrabStart(hDev, ch, 3);
        int ok = AcapLib2.AcapWaitEvent(hDev, ch, AcapLib2.EVENT.ACL_INT_GRABEND, 5000);

        AcapLib2.AcapGetFrameNo(hDev, ch, out int frame, out int line, out int index);
        // Bytes per pixel are the bit depth rounded up to whole bytes: at 8 bits this gives
        // 320*240*1 = 76800 bytes, and 10 bits would give 2 bytes per pixel.
        var image = new byte[width * height * ((bit + 7) / 8)];
        bool copied = AcapLib2.AcapMemCopy(hDev, ch, index, width, height, bit, image);
        long checksum = 0;
        foreach (byte b in image) checksum += b;
        Console.WriteLine($"frame {frame} ({frameEnds} frame ends), {width}x{height} at {bit} bit, checksum {checksum}");
        AcapLib2.AcapClose(hDev, ch);
        // Keeps the delegate reachable until after the channel is closed, so the function pointer
        // passed to native code stays valid while callbacks can still arrive.
        GC.KeepAlive(callback);
        return ok == 1 && copied ? 0 : 1;
    }
}
