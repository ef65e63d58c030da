/*
 * Board-level checks run while ChannelTest holds channel 1 open. They cover board enumeration
 * through the Ex and older info structures, channel open and close through both the IntPtr and int
 * handle forms, and the error codes for each kind of bad open. They also check that the last error
 * is reset once read and that the version lookup accepts only the driver's own file. Failures are
 * checked through AssertFailed, which reads the error record and clears it.
 */
using System;
using System.Reflection;
using System.Text;
using Midalor;
using Xunit;
using E = Midalor.AcapLib2.COMMON_ERROR;

namespace Midalor.Tests
{
    public class BoardTests : ChannelTest
    {
        [Fact]
        public void BoardInfoListsTheBoardsInBothForms()
        {
            var ex = new AcapLib2.ACAPBOARDINFOEX();
            Assert.Equal(1, AcapLib2.AcapGetBoardInfoEx(ref ex));
            Assert.True(ex.nBoardNum >= 1);
            var first = ex.stBoardIndex[0];
            Assert.Equal(Board, first.pBoardName);
            Assert.True(first.nChannelNum >= 2);
            Assert.NotEqual(0L, first.nSerialNo);

            var old = new AcapLib2.ACAPBOARDINFO();
            Assert.Equal(1, AcapLib2.AcapGetBoardInfo(ref old));
            Assert.Equal(ex.nBoardNum, old.nBoardNum);
            // Entry 1 is compared as well as the count, so the two structures must agree past the
            // first board entry too.
            Assert.Equal(ex.stBoardIndex[1].pBoardName, old.stBoardIndex[1].pBoardName);
            Assert.Equal(ex.stBoardIndex[1].nBoardID, old.stBoardIndex[1].nBoardID);
        }

        [Fact]
        public void OpenAndCloseAChannel()
        {
            IntPtr h = AcapLib2.hAcapOpen(Board, 0, 2);
            // Opening channel 2 on the same board gives back the handle the base class got for
            // channel 1, so one handle serves the board and the channel is passed on each call.
            Assert.Equal(hDev, h);
            Assert.Equal(1, AcapLib2.AcapClose(h, 2));
            int v = 0;
            // After channel 2 is closed the handle still works for channel 1, but any call naming
            // channel 2 fails with the channel-select error.
            AssertFailed(AcapLib2.AcapGetInfo(h, 2, AcapLib2.COMMON.ACL_X_SIZE, 0, ref v), E.ACL_SELECT_CHANNEL_ERROR);

            int old = AcapLib2.AcapOpen(Board, 0, 2);
            Assert.Equal(h.ToInt32(), old);
            Assert.Equal(1, AcapLib2.AcapGetInfo(old, 2, AcapLib2.COMMON.ACL_X_SIZE, 0, ref v));
            Assert.Equal(1, AcapLib2.AcapClose(old, 2));
        }

        [Fact]
        public void OpenRejectsWrongNameNumberChannelAndASecondOpen()
        {
            Assert.Equal(IntPtr.Zero, AcapLib2.hAcapOpen("NO-SUCH-BOARD", 0, 1));
            // hAcapOpen returns a pointer and no status, so 0 is passed in its place and only the
            // error record is checked.
            AssertFailed(0, E.ACL_BOARD_NAME_ERROR);
            Assert.Equal(IntPtr.Zero, AcapLib2.hAcapOpen(Board, 1, 1));
            AssertFailed(0, E.ACL_BOARD_NUMBER_ERROR);
            Assert.Equal(IntPtr.Zero, AcapLib2.hAcapOpen(Board, 0, 3));
            AssertFailed(0, E.ACL_SELECT_CHANNEL_ERROR);
            // Ch is already open from the base class, so a second open fails; the board-specific
            // code tells this apart from the other open failures above.
            Assert.Equal(IntPtr.Zero, AcapLib2.hAcapOpen(Board, 0, Ch));
            AssertFailed(0, E.ACL_OPEN_ERROR, AcapLib2.APX3300_ERROR.ACL_3300_OPEN_ALREADY);
            int v = 0;
            AssertFailed(AcapLib2.AcapGetInfo(new IntPtr(99), Ch, AcapLib2.COMMON.ACL_X_SIZE, 0, ref v), E.ACL_INVALID_HANDLE_ERROR);
        }

        [Fact]
        public void LastErrorIsReadThenReset()
        {
            // 0x9999 is not an info code the call accepts, so it fails and blames argument 3.
            Assert.Equal(0, AcapLib2.AcapSetInfo(hDev, Ch, 0x9999, 0, 1));
            var ex = new AcapLib2.ACAPERRORINFOEX();
            Assert.Equal(1, AcapLib2.AcapGetLastErrorCodeEx(Ch, ref ex, 1));
            Assert.Equal(Ch, ex.nChannel);
            Assert.Equal(E.ACL_PARAM_3_ERROR, ex.dwCommonErrorCode);
            // pErrMsg is not public, so it is read by reflection; the message names the call that
            // failed.
            var msg = (string)typeof(AcapLib2.ACAPERRORINFOEX).GetField("pErrMsg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ex);
            Assert.Contains("AcapSetInfo", msg);
            // A read with flag 1 followed by one with flag 0 shows a zero code, so the first read
            // reset the Ex record.
            Assert.Equal(1, AcapLib2.AcapGetLastErrorCodeEx(Ch, ref ex, 0));
            Assert.Equal(0u, ex.dwCommonErrorCode);

            var e = new AcapLib2.ACAPERRORINFO();
            // The older record still holds the error after the Ex record was reset, so the two
            // records are kept apart.
            AcapLib2.AcapGetLastErrorCode(ref e, 1);
            Assert.Equal(Ch, e.nChannel);
            Assert.Equal(E.ACL_PARAM_3_ERROR, e.dwCommonErrorCode);
            AcapLib2.AcapGetLastErrorCode(ref e, 0);
            Assert.Equal(0u, e.dwCommonErrorCode);
        }

        [Fact]
        public void FileVersionOfTheDriverOnly()
        {
            var sb = new StringBuilder(256);
            Assert.Equal(1, AcapLib2.AcapGetFileVersion("AcapLib2.dll", sb));
            Assert.NotEqual("", sb.ToString());
            // Only the driver's own DLL name is looked up; any other name gives file-not-found.
            AssertFailed(AcapLib2.AcapGetFileVersion("Other.dll", sb), E.ACL_FILE_NOT_FOUND_ERROR);
        }
    }
}
