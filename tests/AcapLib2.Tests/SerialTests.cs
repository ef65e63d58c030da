/*
 * Opens the channel's serial link, then checks its default parameters, a parameter round trip,
 * text writes echoed back in order, and a binary memory region written and read at an offset.
 * SerialErrors checks each call's failure code, one call before the link is opened and the rest
 * after.
 */
using System;
using System.Text;
using Midalor;
using Xunit;
using E = Midalor.AcapLib2.COMMON_ERROR;

namespace Midalor.Tests
{
    public class SerialTests : ChannelTest
    {
        [Fact]
        public void SerialLinkEchoesCommandsAndKeepsCameraMemory()
        {
            Assert.Equal(1, AcapLib2.AcapSerialOpen(hDev, Ch));
            // Parity and flow start at 9, so the checks show the read wrote over them.
            int baud = 0, data = 0, parity = 9, stop = 0, flow = 9;
            Assert.Equal(1, AcapLib2.AcapSerialGetParameter(hDev, Ch, ref baud, ref data, ref parity, ref stop, ref flow));
            Assert.Equal((9600, 8, 0, 1, 0), (baud, data, parity, stop, flow));
            Assert.Equal(1, AcapLib2.AcapSerialSetParameter(hDev, Ch, 115200, 7, 1, 2, 1));
            Assert.Equal(1, AcapLib2.AcapSerialGetParameter(hDev, Ch, ref baud, ref data, ref parity, ref stop, ref flow));
            Assert.Equal((115200, 7, 1, 2, 1), (baud, data, parity, stop, flow));

            // Each written command comes back as read data ending in "\r", one line per read and
            // in the order written; the "@" passed with each write does not appear in what is
            // read.
            Assert.Equal(1, AcapLib2.AcapSerialWrite(hDev, Ch, 1, "GAIN 2", "@", "\r"));
            Assert.Equal(1, AcapLib2.AcapSerialWrite(hDev, Ch, 1, "ID?", "@", "\r"));
            var sb = new StringBuilder(64);
            int n = 0;
            // The first read gets "GAIN 2\r", which is 7 characters.
            Assert.Equal(1, AcapLib2.AcapSerialRead(hDev, Ch, 1, 100, 64, "\r", sb, ref n));
            Assert.Equal(("GAIN 2\r", 7), (sb.ToString(), n));
            var bytes = new byte[64];
            // The int-handle form with a byte buffer reads the next echoed line, "ID?\r".
            Assert.Equal(1, AcapLib2.AcapSerialRead(hDev.ToInt32(), Ch, 1, 100, 64, "\r", bytes, ref n));
            Assert.Equal("ID?\r", Encoding.ASCII.GetString(bytes, 0, n));

            var block = new byte[] { 1, 2, 3, 4 };
            Assert.Equal(1, AcapLib2.AcapSerialWriteBinary(hDev, Ch, 0, 4, Pin(block)));
            // A 4095-character text write between the binary write and read leaves the 4 bytes at
            // offset 0 unchanged.
            Assert.Equal(1, AcapLib2.AcapSerialWrite(hDev, Ch, 1, new string('A', 4095), "@", "\r"));
            var back = new byte[4];
            Assert.Equal(1, AcapLib2.AcapSerialReadBinary(hDev, Ch, 100, 0, 4, Pin(back), ref n));
            Assert.Equal(block, back);
            Assert.Equal(4, n);
            Assert.Equal(1, AcapLib2.AcapSerialClose(hDev, Ch));
        }

        [Fact]
        public void SerialErrors()
        {
            int v = 0;
            var buf = new byte[8];
            // Before AcapSerialOpen any serial call fails with the serial handle error.
            AssertFailed(AcapLib2.AcapSerialGetParameter(hDev, Ch, ref v, ref v, ref v, ref v, ref v), E.ACL_SERIAL_HANDLE_ERROR);
            Assert.Equal(1, AcapLib2.AcapSerialOpen(hDev, Ch));
            // 14400 baud is refused, while 9600 and 115200 worked above.
            AssertFailed(AcapLib2.AcapSerialSetParameter(hDev, Ch, 14400, 8, 0, 1, 0), E.ACL_SERIAL_SET_PARAM_ERROR);
            // Nothing is waiting to be read, so the read times out after 20 and fails.
            AssertFailed(AcapLib2.AcapSerialRead(hDev, Ch, 1, 20, 64, "\r", new StringBuilder(64), ref v), E.ACL_SERIAL_READ_ERROR);
            // Eight bytes at offset 1020 are refused, and so is offset -1 on read, while 4 bytes
            // at offset 0 worked above.
            AssertFailed(AcapLib2.AcapSerialWriteBinary(hDev, Ch, 1020, 8, Pin(buf)), E.ACL_SERIAL_WRITE_ERROR);
            AssertFailed(AcapLib2.AcapSerialReadBinary(hDev, Ch, 20, -1, 8, Pin(buf), ref v), E.ACL_SERIAL_READ_ERROR);
        }
    }
}
