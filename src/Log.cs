using System;
using System.IO;

namespace Balloon_Finder
{
    /// <summary>
    /// A text log in the Logs folder under APPDATA, the folder the View menu opens.
    /// </summary>
    class Log
    {
        private static readonly object m_oLock = new object();
        private string m_strPathFilename;
        private bool m_bTimeStamp;

        /// <param name="FileName">File name inside the Logs folder.</param>
        /// <param name="TimeStamp">Start every line with the date and time.</param>
        /// <param name="Append">Keep what the file already holds; false starts it empty.</param>
        public Log(string FileName, bool TimeStamp, bool Append)
        {
            m_bTimeStamp = TimeStamp;
            m_strPathFilename = Path.Combine(LogFolder, FileName);
            if (!Append && File.Exists(m_strPathFilename))
            {
                File.Delete(m_strPathFilename);
            }
        }

        public static string LogFolder
        {
            get
            {
                string strPath = Path.Combine(Environment.GetEnvironmentVariable("APPDATA") ?? "", "Balloon Finder", "Logs");
                Directory.CreateDirectory(strPath);
                return strPath;
            }
        }

        public string PathFilename
        {
            get { return m_strPathFilename; }
        }

        public void WriteInfo(string Message)
        {
            Raw("INFO    " + Message);
        }

        public void WriteWarning(string Message)
        {
            Raw("WARNING " + Message);
        }

        public void WriteError(string Message)
        {
            Raw("ERROR   " + Message);
        }

        /// <summary>
        /// Writes the line as it is, after the time stamp if the log has one. A log that can't
        /// be written must not stop the program, so I/O errors are dropped.
        /// </summary>
        public void Raw(string Line)
        {
            if (m_bTimeStamp)
            {
                Line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + Line;
            }
            try
            {
                lock (m_oLock)
                {
                    File.AppendAllText(m_strPathFilename, Line + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Deletes the files in the Logs folder last written more than Days days ago.
        /// </summary>
        public void CleanOlderThan(int Days)
        {
            DateTime dtLimit = DateTime.Now.AddDays(-Days);
            foreach (string strFile in Directory.GetFiles(Path.GetDirectoryName(m_strPathFilename)))
            {
                if (File.GetLastWriteTime(strFile) < dtLimit)
                {
                    File.Delete(strFile);
                }
            }
        }
    }
}
