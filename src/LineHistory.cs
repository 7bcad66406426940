using System;

namespace Balloon_Finder
{
    /// <summary>
    /// The last 1000 lines a link received, for its console: TNC keeps the lines heard over RF
    /// and APRSIS those heard from the APRS-IS server.
    /// </summary>
    class LineHistory
    {
        /// <summary>
        /// Ring buffer: m_iHistoryEnd points at the newest entry, and m_bHistoryWrap shows that
        /// older entries lie after it.
        /// </summary>
        string[] m_aryHistory = new string[1000];
        int m_iHistoryEnd = -1; // Start at -1
        bool m_bHistoryWrap = false;
        bool m_bHistoryUpdated = true;

        public void pushFIFO(string strLine)
        {
            m_iHistoryEnd++;
            if (m_iHistoryEnd >= 1000)
            {
                m_bHistoryWrap = true;
                m_iHistoryEnd = 0;
            }
            m_aryHistory[m_iHistoryEnd] = strLine;
            m_bHistoryUpdated = true;
        }

        #region Public Functions

        /// <summary>
        /// Returns the history oldest first: after a wrap, the slots after the newest entry are
        /// read before the slots from 0 to the newest. It also clears NewHistory.
        /// </summary>
        public string getHistory()
        {

            string strReturn;
            strReturn = "";

            m_bHistoryUpdated = false;
            if (m_iHistoryEnd < 0)
                return "";
            if (m_bHistoryWrap)
            {
                for (int i = m_iHistoryEnd + 1; i < 1000; i++)
                {
                    strReturn += m_aryHistory[i] + Environment.NewLine;
                }
            }
            for (int i = 0; i <= m_iHistoryEnd; i++)
            {
                strReturn += m_aryHistory[i] + Environment.NewLine;
            }
            return strReturn;
        }
        #endregion


        public bool NewHistory
        {
            get { return m_bHistoryUpdated; }
        }
    }
}
