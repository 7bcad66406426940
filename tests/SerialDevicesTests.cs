/*
 * Covers input from serial devices. MyStation turns GPS RMC and GGA sentences into position,
 * speed, course and altitude and builds its own APRS beacon from them. TNC.collectSerialData
 * gathers bytes in terminal or KISS mode into whole lines, keeps them in its history and hands
 * them to Program.Stations, while KISSDecoder turns one frame body into a monitor line. Received
 * lines only become stations when parseLines runs, which is why Heard calls it before each lookup
 * on the shared list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Balloon_Finder;
using Xunit;

namespace BalloonFinder.Tests
{
    public class SerialDevicesTests
    {
        /// <summary>
        /// Both sentences fall within the 63 to 80 character length MyStation accepts.
        /// </summary>
        private const string RMC = "$GPRMC,153000.00,A,3948.6000,N,09836.0000,W,020.0,045.0,141226,,,A*4D";
        private const string GGA = "$GPGGA,153001.00,3948.6000,N,09836.0000,W,1,08,0.9,1234.5,M,-24.0,M,,*5C";

        [Fact]
        public void GpsSentencesGivePositionAndTheBeacon()
        {
            MyStation me = new MyStation();
            me.Callsign = "N0CALL-9";
            me.SymbolNumber = 0x49;

            me.parseDataString(RMC);
            me.parseDataString(GGA);

            // 3948.6 minutes-format gives 39 + 48.6 / 60 = 39.81; 09836.0 W gives -98.6.
            Assert.Equal(39.81, me.Latitude, 6);
            Assert.Equal(-98.6, me.Longitude, 6);
            Assert.Equal(1234.5f, me.Altitude);
            Assert.Equal(45f, me.Course);
            Assert.Equal(20f, me.Speed);
            Assert.True(me.GPSLock);
            // 1234.5 m is about 4050 ft for the A= field; minutes are written to two decimals and
            // course and speed as three digits.
            Assert.Equal("N0CALL-9>" + Settings.BeaconPath + ":!3948.60N/09836.00Wj045/020/A=004050 {" + Settings.BeaconComment + "}",
                me.buildAPRSPosition(true));
            // Without the header flag only the information field comes back.
            Assert.StartsWith("!3948.60N/", me.buildAPRSPosition(false));

            // NMEA decimals have a point whatever the culture.
            StationsTests.UnderCommaCulture(() =>
            {
                // Values changed under a comma-decimal culture must still be read with the point
                // as separator.
                me.parseDataString(RMC.Replace("020.0", "030.5"));
                me.parseDataString(GGA.Replace("1234.5", "1300.5"));
            });
            Assert.Equal(30.5f, me.Speed);
            Assert.Equal(1300.5f, me.Altitude);

            // A common baud rate above 32767 is stored and read back.
            Settings.commGPSBaudRate = 57600;
            Assert.Equal(57600, Settings.commGPSBaudRate);
        }

        [Fact]
        public void GpsSentencesOutside63To80CharactersAndFixesWithin15SecondsAddNoTrack()
        {
            MyStation me = new MyStation();
            me.Callsign = "N0CALL";
            // One character short of 63 and padded out to 81: both are ignored, leaving no
            // position and no track point.
            me.parseDataString(RMC.Substring(0, 62));
            me.parseDataString(RMC.PadRight(81, ','));
            Assert.Equal(0, me.Latitude);
            Assert.Empty(me.getTrackHistory());

            // Two valid fixes one second apart add a single track point, since the second comes
            // within 15 seconds.
            me.parseDataString(RMC);
            me.parseDataString(GGA);

            Assert.Single(me.getTrackHistory());
        }

        /// <summary>
        /// Parses whatever lines are queued on the shared list, then looks the callsign up; null
        /// when it is unknown.
        /// </summary>
        private static Station Heard(string callsign)
        {
            Program.Stations.parseLines();
            return StationsTests.Find(Program.Stations, callsign);
        }

        [Fact]
        public void TerminalModeHandsWholeLinesToTheStations()
        {
            Program.Stations.Clear();
            TNC tnc = new TNC();
            tnc.ModemType = TNC.TNCType.GenericTerm;
            byte[] bytes = Encoding.ASCII.GetBytes("KD0RF1-9>APRS,WIDE1-1*:!3949.20N/09831.50W>mobile\r\nKD0RF2>APRS:=3947.10N/09839.90W-home\r\n");

            // The first 20 bytes end inside the first line, so nothing is handed over yet; the
            // second piece completes that line and the third the other.
            tnc.collectSerialData(Sub(bytes, 0, 20));
            Assert.Null(Heard("KD0RF1-9"));
            tnc.collectSerialData(Sub(bytes, 20, 40));
            tnc.collectSerialData(Sub(bytes, 60, bytes.Length - 60));

            // 3949.20 N gives 39.82 and 09839.90 W gives -98.665.
            Assert.Equal(39.82, Heard("KD0RF1-9").Latitude, 4);
            Assert.Equal(-98.665, Heard("KD0RF2").Longitude, 4);
            Assert.True(Heard("KD0RF2").IsUpdateIgateable);
            // The history holds each complete line followed by the platform's line end.
            Assert.Equal("KD0RF1-9>APRS,WIDE1-1*:!3949.20N/09831.50W>mobile" + Environment.NewLine + "KD0RF2>APRS:=3947.10N/09839.90W-home" + Environment.NewLine,
                tnc.getHistory());
        }

        [Fact]
        public void AKissBeaconComesBackAsTheSameMonitorLine()
        {
            Program.Stations.Clear();
            TNC tnc = new TNC();
            tnc.ModemType = TNC.TNCType.GenericKISS;
            // The callsign is given in lower case; element 0 of the result is the frame to send.
            List<byte>[] packet = tnc.packageSendPacket("n0call-11", "WIDE1-1,WIDE2-1", "!3950.00N/09835.00WO/A=001000");

            tnc.collectSerialData(packet[0].ToArray());
            // Decoding waits for the start of the next frame.
            tnc.collectSerialData(tnc.packageSendPacket("KD0RF2", "WIDE2-1", "=3947.10N/09839.90W-home")[0].ToArray());

            // The monitor line shows the callsign upper-cased, the destination APRS and the path
            // joined with commas.
            Assert.StartsWith("N0CALL-11>APRS,WIDE1-1,WIDE2-1:!3950.00N/09835.00WO/A=001000" + Environment.NewLine, tnc.getHistory());
            // 3950.00 N gives 39 + 50 / 60 = 39.833333.
            Assert.Equal(39.833333, Heard("N0CALL-11").Latitude, 4);
        }

        [Fact]
        public void KissEscapesAreUndoneAndBrokenFramesRefused()
        {
            List<byte> frame = new TNC { ModemType = TNC.TNCType.GenericKISS }.packageSendPacket("N0CALL", "WIDE1-1", ">status")[0];
            // Drop FEND and the command byte in front and the CR, LF and FEND behind.
            List<byte> body = frame.GetRange(2, frame.Count - 5);
            body.AddRange(new byte[] { 0xDB, 0xDC, 0xDB, 0xDD });
            KISSDecoder decoder = new KISSDecoder();

            decoder.parsePacket(body.ToArray());
            Assert.Equal("N0CALL>APRS,WIDE1-1:>status\u00c0\u00db", decoder.getLine());

            // A lone DB at the end escapes nothing, so the frame is refused with an empty line.
            body.Add(0xDB);
            decoder.parsePacket(body.ToArray());
            Assert.Equal("", decoder.getLine());
            // This ten-byte body is refused as well.
            decoder.parsePacket(new byte[] { 0x82, 0xA0, 0xA4, 0xA6, 0x40, 0x40, 0x61, 0x03, 0xF0, 0x41 });
            Assert.Equal("", decoder.getLine());

            TNC tnc = new TNC { ModemType = TNC.TNCType.GenericKISS };
            // Two C0 bytes in a row close one frame and open the next; the closed frame holds the
            // refused body, so the history gets the invalid-packet notice, and the last bytes wait
            // for more data.
            tnc.collectSerialData(new byte[] { 0xC0, 0x00, 0x82, 0xA0, 0xA4, 0xA6, 0x40, 0x40, 0x61, 0x03, 0xF0, 0x41, 0xC0, 0xC0, 0x00, 0x82, 0xA0 });
            Assert.Equal("Invalid packet received..." + Environment.NewLine, tnc.getHistory());
        }

        /// <summary>
        /// Copies count bytes from start into a new array, to feed the TNC in pieces.
        /// </summary>
        private static byte[] Sub(byte[] bytes, int start, int count)
        {
            byte[] part = new byte[count];
            Array.Copy(bytes, start, part, 0, count);
            return part;
        }
    }
}
