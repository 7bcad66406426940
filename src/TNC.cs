/*
 * Turns raw serial bytes from a TNC into text lines and builds the byte sequences sent back to it.
 * ModemType picks the path. KISS types gather bytes until a 0xC0 ends a frame and decode it with
 * KISSDecoder. Terminal types gather printable text until a line break. Each completed line goes
 * to the inherited history via pushFIFO and is queued on Program.Stations, where it waits for
 * Stations.parseLines. Both input buffers carry partial data from one collectSerialData call to
 * the next.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Ports;



namespace Balloon_Finder
{
    class TNC : LineHistory
    {
        #region Class Variables


        /// <summary>
        /// The two KISS values select frame decoding and framed sending. The other values use text
        /// handling.
        /// </summary>
        public enum TNCType
        {
            GenericTerm = 0,
            GenericKISS = 1,
            KPC3Term = 2,
            KPC3KISS = 3
        }

        /// <summary>
        /// Defaults to GenericTerm (0) until ModemType is set.
        /// </summary>
        private TNCType m_ModemType;

        /// <summary>
        /// Text received after the last line break, kept between calls. It starts null, and += on
        /// null yields just the new text.
        /// </summary>
        string m_strTNCInputBuffer;
        /// <summary>
        /// Unfinished KISS bytes kept between calls. Null when nothing is pending.
        /// </summary>
        byte[] m_byTNCInputBuffer;

        #endregion

        #region Public Methods and Subroutines

        #region Get/Put data

        /// <summary>
        /// Appends received data to an input buffer.  In KISS mode each frame ending in 0xC0 is decoded; in terminal mode the data accrues until an "\n" is discovered.
        /// Each complete line is pushed FIFO on the Modem History List and submitted to Program.Stations (Stations class) for parsing.
        /// </summary>
        /// <param name="byInput">The data being received from the Serial port.</param>
        public void collectSerialData(byte[] byInput)
        {
            string strTemp;
            strTemp = "";
            if (m_ModemType == TNCType.GenericKISS || m_ModemType == TNCType.KPC3KISS)
            {
                byte[] byTemp;
                int iStart;
                if (m_byTNCInputBuffer == null)
                {
                    // First chunk: the buffer is sized to the input and filled from index 0.
                    m_byTNCInputBuffer = new byte[byInput.Length];
                    iStart = 0;
                }
                else
                {
                    byTemp =  m_byTNCInputBuffer;  
                    // New bytes go after the old ones. Example: 5 buffered bytes plus 3 new ones
                    // give a length of 8, with the input copied to indexes 5 to 7.
                    iStart = m_byTNCInputBuffer.Length;
                    Array.Resize(ref m_byTNCInputBuffer, m_byTNCInputBuffer.Length + byInput.Length);
                    Array.Copy(byTemp, m_byTNCInputBuffer, byTemp.Length);
                }
                for (int i = iStart; i < m_byTNCInputBuffer.Length; i++)
                {
                    m_byTNCInputBuffer[i] = byInput[i - iStart];
                }
                bool bUpdated = true;
                // Processing repeats while a pass changed the buffer and more than 10 bytes
                // remain. Ten bytes or fewer stay buffered until a later call adds more.
                while (m_byTNCInputBuffer != null && bUpdated == true && m_byTNCInputBuffer.Length>10)
                {
                    bUpdated = false;
                    // Leading 0x00 or 0xC0 bytes are dropped one per pass. This strips the 0xC0,
                    // 0x00 frame start that packageSendPacket also writes, and any delimiter left
                    // over from the previous frame.
                    if (m_byTNCInputBuffer[0] == 0x00 || m_byTNCInputBuffer[0] == 0xC0)
                    {
                        byTemp = new byte[m_byTNCInputBuffer.Length - 1];
                        for (int i = 1; i < m_byTNCInputBuffer.Length; i++)
                        {
                            byTemp[i - 1] = m_byTNCInputBuffer[i];
                        }
                        Array.Resize(ref m_byTNCInputBuffer,byTemp.Length);
                        m_byTNCInputBuffer = byTemp;
                        bUpdated = true;
                    }
                    else
                    {
                        // Bytes before the first 0xC0 form one frame. If no 0xC0 is found,
                        // bUpdated stays false and the partial frame waits for more data.
                        for (int i = 0; i < m_byTNCInputBuffer.Length; i++)
                        {
                            if (m_byTNCInputBuffer[i] == 0xC0)
                            {
                                byTemp = new byte[i];
                                Array.Copy(m_byTNCInputBuffer, byTemp, i);
                                KISSDecoder newPacket = new KISSDecoder();
                                newPacket.parsePacket(byTemp);
                                string strLine = newPacket.getLine();
                                // An empty decode is logged to history as invalid and is not
                                // queued for parsing.
                                if (strLine == "")
                                {
                                    pushFIFO("Invalid packet received...");
                                }
                                else
                                {
                                    pushFIFO(strLine);
                                    Program.Stations.AddNewLine(strLine, true);
                                }
                                // If the 0xC0 was the last byte, nothing remains. Otherwise the
                                // remainder is kept from index i, the 0xC0 included, and the next
                                // pass strips it. Example: 25 bytes with 0xC0 at index 20 leave 5
                                // bytes starting with 0xC0.
                                if (i == m_byTNCInputBuffer.Length - 1)
                                {
                                    m_byTNCInputBuffer = null;
                                }
                                else
                                {
                                    byTemp = new byte[m_byTNCInputBuffer.Length-i];
                                    for (int j = 0; j < byTemp.Length; j++)
                                    {
                                        byTemp[j] = m_byTNCInputBuffer[i + j];
                                    }
                                    m_byTNCInputBuffer = byTemp;
                                }
                                bUpdated = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // CR and LF both become "\n", and characters from ' ' to '~' are kept. Everything
                // else is dropped. Example: "AB\r\n" becomes "AB\n\n".
                for (int i = 0; i < byInput.Length; i++)
                {
                    char cInput = Convert.ToChar(byInput[i]);
                    if (cInput == '\n')
                    {
                        strTemp += "\n";
                    }
                    else if (cInput == '\r')
                    {
                        strTemp += "\n";
                    }
                    else if (cInput >= ' ' && cInput <= '~')
                    {
                        strTemp += Convert.ToString(cInput);
                    }

                }
                try
                {
                    if (strTemp != "")
                    {
                        m_strTNCInputBuffer += strTemp;
                        bool bFindnewlines = true;
                        while (bFindnewlines)
                        {
                            // A break at index 1 or later emits the text before it as a line. A
                            // break at index 0 is an empty line and is discarded. With no break,
                            // the partial text is kept for the next call.
                            int Index = m_strTNCInputBuffer.IndexOf("\n");
                            if (Index >= 1)
                            {
                                string strLine = m_strTNCInputBuffer.Substring(0, Index);
                                if (m_strTNCInputBuffer.Length > Index + 1)
                                    m_strTNCInputBuffer = m_strTNCInputBuffer.Substring(Index + 1);
                                else
                                    m_strTNCInputBuffer = "";
                                pushFIFO(strLine);
                                Program.Stations.AddNewLine(strLine, true);
                            }
                            else if (Index == 0)
                            {
                                if (m_strTNCInputBuffer.Length == 1)
                                    m_strTNCInputBuffer = "";
                                else
                                    m_strTNCInputBuffer = m_strTNCInputBuffer.Substring(1);                               
                            }
                            else
                                bFindnewlines = false;
                        }

                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public void clearBuffers()
        {



        }
        # endregion

        /// <summary>
        /// Returns the start-up byte sequences for the current ModemType, one list per entry.
        /// Arrays are larger than the number of filled entries, and unfilled entries are null.
        /// KPC3KISS fills 5 of 15, KPC3Term 15 of 20, GenericKISS 1 of 4, GenericTerm 2 of 4 and
        /// any other value 1 of 4.
        /// </summary>
        public List<byte>[] initTNC()
        {
            List<byte>[] rval;
            int i = 0;
            switch (m_ModemType)
            {
                case TNCType.KPC3KISS:
                    rval = new List<byte>[15];
                    i = 0;
                    rval[i] = new List<byte> { 0x03, 0x03 };
                    i++;
                    rval[i] = new List<byte> { 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x0D };
                    i++;
                    break;
                case TNCType.KPC3Term:
                    rval = new List<byte>[20];
                    i = 0;
                    rval[i] = new List<byte> { 0xC0, 0xFF, 0xC0 };
                    i++;
                    rval[i] = new List<byte> { 0x03, 0x1B };
                    i++;
                    rval[i] = new List<byte> { 0x1B };
                    i++;
                    rval[i] = new List<byte> { 0x1B };
                    i++;
                    rval[i] = new List<byte> { 0x1B };
                    i++;
                    rval[i] = new List<byte> { 13 };
                    i++;
                    rval[i] = new List<byte> { 0x6D, 0x79, 0x63, 0x61, 0x6C, 0x6C, 0x20 };
                    // The station's own callsign is appended character by character, as bytes, to
                    // the entry begun on the line above. It is then ended with 0x0D like the
                    // following entries.
                    char[] chars = Settings.MyStationCallsign.ToCharArray();
                    for (int j = 0; j < chars.Length; j++)
                    {
                        rval[i].Add((byte)chars[j]);
                    }
                    rval[i].Add(0x0D);
                    i++;
                    rval[i] = new List<byte> { 0x49, 0x4E, 0x54, 0x46, 0x41, 0x43, 0x45, 0x20, 0x54, 0x45, 0x52, 0x4D, 0x49, 0x4E, 0x41, 0x4C, 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x45, 0x43, 0x48, 0x4F, 0x20, 0x4F, 0x4E, 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x48, 0x45, 0x41, 0x44, 0x45, 0x52, 0x4C, 0x4E, 0x20, 0x4F, 0x46, 0x46, 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x4D, 0x4F, 0x4E, 0x49, 0x54, 0x4F, 0x52, 0x20, 0x4F, 0x4E, 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x4D, 0x43, 0x4F, 0x4D, 0x20, 0x4F, 0x46, 0x46, 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x55, 0x4E, 0x50, 0x52, 0x4F, 0x54, 0x4F, 0x20, 0x41, 0x50, 0x52, 0x53, 0x20, 0x76, 0x69, 0x61, 0x20, 0x57, 0x49, 0x44, 0x45, 0x32, 0x2D, 0x31, 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x50, 0x41, 0x53, 0x53, 0x41, 0x4C, 0x4C, 0x20, 0x4F, 0x4E, 0x0D };
                    i++;
                    rval[i] = new List<byte> { 0x4D, 0x53, 0x54, 0x41, 0x4D, 0x50, 0x20, 0x4F, 0x46, 0x46, 0x0D };
                    i++;
                    break;
                case TNCType.GenericKISS:
                    rval = new List<byte>[4];
                    i = 0;
                    rval[i] = new List<byte> { 0x03, 0x03 }; 
                    break;
                case TNCType.GenericTerm:
                    rval = new List<byte>[4];
                    i = 0;
                    rval[i] = new List<byte> { 0x03, 0x1B };
                    i++;
                    rval[i] = new List<byte> { 13 };
                    // Both assignments target index 1, so only two entries are filled.
                    rval[i] = new List<byte> { 13 };
                    break;
                default:
                    rval = new List<byte>[4];
                    i = 0;
                    rval[i] = new List<byte> { 13 };
                    break;
            }

                return rval;
        }
        /// <summary>
        /// Returns the own callsign first and then each comma-separated path entry, all run through
        /// formatCall. An empty Path still yields one extra entry, which formats to six spaces and
        /// '0'.
        /// </summary>
        List<string> SplitMycallPath(string MyCall, string Path)
        {
            string[] tmp = Path.Split(',');
            List<string> rval = new List<string>();
            rval.Add(formatCall(MyCall));
            for (int i = 0; i < tmp.Length; i++)
            {
                rval.Add(formatCall(tmp[i]));
            }
            return rval;
        }
        /// <summary>
        /// Builds a 7-character address field. Up to six letters and digits before the first '-'
        /// are kept and padded with spaces. Digits after the '-' accumulate into Num, and other
        /// characters are ignored. The last character is (char)(Num + '0'). Example: "ab1c-9" gives
        /// "AB1C  9", while SSID 12 gives '&lt;' as the last character.
        /// </summary>
        string formatCall(string Callsign)
        {
            string rval = "";
            int Num = 0;
            bool IsSsid = false;
            Callsign = Callsign.ToUpper();
            char[] chars = Callsign.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if ((chars[i] >= 'A' && chars[i] <= 'Z') && !IsSsid && rval.Length < 6)
                {
                    rval += chars[i].ToString();
                }
                if ((chars[i] >= '0' && chars[i] <= '9'))
                {
                    if (IsSsid)
                    {
                        Num *= 10;
                        Num += Convert.ToInt16(chars[i]) - '0';
                    }
                    else 
                    {
                        if (rval.Length < 6)
                        {
                            rval += chars[i].ToString();
                        }
                    }
                }
                if (chars[i] == '-' && !IsSsid)
                {
                    IsSsid = true;
                }
            }
            for (; rval.Length < 6; )
                rval += " ";
            char tmpchar = (char)(Num + '0');
            rval += tmpchar.ToString();
            return rval;
        }
        /// <summary>
        /// KISS types get one frame: 0xC0, 0x00, a fixed 7-byte destination, the shifted source and
        /// path addresses, 0x03 0xF0, the payload bytes, 0x0D 0x0A, and a closing 0xC0. Other types
        /// get five command steps that wrap the payload.
        /// </summary>
        public List<byte>[] packageSendPacket(string MyCall, string Path, string Payload)
        {
            List<byte>[] MyPacket;
            if (m_ModemType == TNCType.GenericKISS || m_ModemType == TNCType.KPC3KISS)
            {
                MyPacket = new List<byte>[1];
                MyPacket[0] = new List<byte>();
                MyPacket[0].Add(0xC0);
                MyPacket[0].Add(0x00);


                // Add Address information, without this, the packet gets sent to GENERIC-XX.
                MyPacket[0].Add(0x82);
                MyPacket[0].Add(0xA0);
                MyPacket[0].Add(0xA4);
                MyPacket[0].Add(0xA6);
                MyPacket[0].Add(0x40);
                MyPacket[0].Add(0x40);
                MyPacket[0].Add(0x60);

                List<string> TempPath = SplitMycallPath(MyCall, Path);
                for (int i = 0; i < TempPath.Count; i++)
                {
                    // ASCII bytes of each 7-character field are shifted left one bit, so '9'
                    // (0x39) becomes 0x72. The low bit of the seventh byte is set only on the last
                    // address, which marks the end of the address list.
                    byte[] tmp = System.Text.Encoding.ASCII.GetBytes(TempPath[i]);
                    for (int j = 0; j < 6; j++)
                    {
                        tmp[j] <<= 1;
                        MyPacket[0].Add(tmp[j]);
                    }
                    tmp[6] <<= 1;
                    if (i == TempPath.Count - 1)
                    {
                        tmp[6] += 1;
                    }
                    MyPacket[0].Add(tmp[6]);
                }
                //End AX.25 Address information.
                // Add AX-25 Tail (UI only)
                MyPacket[0].Add(0x03);
                MyPacket[0].Add(0xF0);

                char[] chars = Payload.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // Each char is cast straight to a byte.
                    MyPacket[0].Add((byte)chars[i]);
                }

                MyPacket[0].Add(0x0D);
                MyPacket[0].Add(0x0A);
                MyPacket[0].Add(0xC0);
            }
            else
            {

                // All five entries are filled, and the payload entry ends with 0x0D.
                MyPacket = new List<byte>[5];
                int i = 0;
                MyPacket[i] = new List<byte> { 0x03, 0x03 }; //Clear Buffer                                    
                i++;
                MyPacket[i] = new List<byte> { 13 }; //Send Buffer
                i++;
                MyPacket[i] = new List<byte> { 0x6B, 0x0D }; //Converse Mode
                i++;
                MyPacket[i] = new List<byte> { };
                char[] chars = Payload.ToCharArray();
                for (int j = 0; j < chars.Length; j++)
                {
                    MyPacket[i].Add((byte)chars[j]);
                }
                MyPacket[i].Add(0x0D);
                i++;
                MyPacket[i] = new List<byte> { 0x03 };//Command Mode


            }
            return MyPacket;
        }


        #endregion

        /// <summary>
        /// Changing the type switches how later calls read input. Neither input buffer is cleared.
        /// </summary>
        public TNCType ModemType
        {
            get
            {
                return m_ModemType;
            }
            set
            {
                m_ModemType = value;
            }
        }
    }

}
