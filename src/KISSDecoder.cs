using System;
using System.Collections.Generic;
using System.Text;

namespace Balloon_Finder
{
    /// <summary>
    /// Decodes one AX.25 UI frame cut from a KISS stream into the monitor line
    /// "SRC>DEST,DIGI,DIGI*:payload" that Stations parses; TNC.packageSendPacket builds such frames.
    /// </summary>
    class KISSDecoder
    {
        private const byte FEND = 0xC0;
        private const byte FESC = 0xDB;
        private const byte TFEND = 0xDC;
        private const byte TFESC = 0xDD;
        private const int ADDRESS_LENGTH = 7;
        private const int MAX_ADDRESSES = 10;

        private string m_strLine = "";

        /// <summary>
        /// Decodes the frame; getLine then gives its line, or "" when it is not a valid UI frame.
        /// </summary>
        public void parsePacket(byte[] byFrame)
        {
            m_strLine = "";
            List<byte> frame = unescape(byFrame);
            if (frame == null) return;

            // The address fields run until the one whose last byte has its low bit set.
            List<string> addresses = new List<string>();
            int iPtr = 0;
            bool bLast = false;
            while (!bLast)
            {
                if (iPtr + ADDRESS_LENGTH > frame.Count || addresses.Count == MAX_ADDRESSES) return;
                string strAddress = decodeAddress(frame, iPtr, addresses.Count >= 2);
                if (strAddress == null) return;
                addresses.Add(strAddress);
                bLast = (frame[iPtr + ADDRESS_LENGTH - 1] & 0x01) == 0x01;
                iPtr += ADDRESS_LENGTH;
            }
            if (addresses.Count < 2) return;

            // A UI frame carries control 0x03 (the poll/final bit may be set) and PID 0xF0.
            if (iPtr + 2 > frame.Count || (frame[iPtr] & 0xEF) != 0x03 || frame[iPtr + 1] != 0xF0) return;
            iPtr += 2;

            StringBuilder payload = new StringBuilder();
            for (int i = iPtr; i < frame.Count; i++)
            {
                payload.Append((char)frame[i]);
            }

            StringBuilder line = new StringBuilder(addresses[1] + ">" + addresses[0]);
            for (int i = 2; i < addresses.Count; i++)
            {
                line.Append("," + addresses[i]);
            }
            line.Append(":" + payload.ToString().TrimEnd('\r', '\n'));
            m_strLine = line.ToString();
        }

        public string getLine()
        {
            return m_strLine;
        }

        /// <summary>
        /// Undoes the KISS escapes; null when an escape is broken or a frame end is inside.
        /// </summary>
        private static List<byte> unescape(byte[] byFrame)
        {
            List<byte> frame = new List<byte>();
            for (int i = 0; i < byFrame.Length; i++)
            {
                if (byFrame[i] == FEND) return null;
                if (byFrame[i] != FESC)
                {
                    frame.Add(byFrame[i]);
                }
                else if (i + 1 < byFrame.Length && byFrame[i + 1] == TFEND)
                {
                    frame.Add(FEND);
                    i++;
                }
                else if (i + 1 < byFrame.Length && byFrame[i + 1] == TFESC)
                {
                    frame.Add(FESC);
                    i++;
                }
                else
                {
                    return null;
                }
            }
            return frame;
        }

        /// <summary>
        /// Six characters shifted left one bit, then the SSID byte; null for a character that
        /// can't be in a callsign. A digipeater whose has-been-repeated bit is set gets "*".
        /// </summary>
        private static string decodeAddress(List<byte> frame, int iStart, bool bIsDigipeater)
        {
            string strCall = "";
            for (int i = iStart; i < iStart + ADDRESS_LENGTH - 1; i++)
            {
                char c = (char)(frame[i] >> 1);
                if (!((c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == ' ')) return null;
                strCall += c;
            }
            strCall = strCall.TrimEnd(' ');
            if (strCall == "") return null;

            byte bySSID = frame[iStart + ADDRESS_LENGTH - 1];
            int iSSID = (bySSID >> 1) & 0x0F;
            if (iSSID != 0) strCall += "-" + iSSID;
            if (bIsDigipeater && (bySSID & 0x80) == 0x80) strCall += "*";
            return strCall;
        }
    }
}
