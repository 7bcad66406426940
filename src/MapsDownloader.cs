/*
 * Keeps a queue of tile requests and downloads them one by one on a single background thread into
 * a zoom/X/Y folder tree under the shared cache folder. Add enqueues a request and starts the
 * worker when none is running. The worker drains the queue and exits, clearing m_worker, when it
 * finds the queue empty. m_queue also serves as the lock for the two counters and m_worker;
 * getPercentComplete reads those counters to report progress, and clearDownloadQueue resets them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace Balloon_Finder
{
    /// <summary>
    /// Fetches map tiles into the tile cache that frmMain gives the map, one at a time on a worker
    /// thread, from a queue that frmDownloadMaps fills.
    /// </summary>
    class MapsDownloader
    {
        private struct TileRequest
        {
            public int X;
            public int Y;
            public int Zoom;
            public bool Redownload;
        }

        private readonly Queue<TileRequest> m_queue = new Queue<TileRequest>();
        /// <summary>
        /// m_iQueued counts requests since the last clear and m_iDone counts those the worker has
        /// finished, so their ratio is the progress.
        /// </summary>
        private int m_iQueued;
        private int m_iDone;
        private Thread m_worker;

        public static string CacheFolder
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("AllUsersProfile") ?? "", "Balloon Finder", "Cache"); }
        }

        public bool checkBaseMapsExist()
        {
            // Returns true only when at least one file exists anywhere under the cache. An
            // existing but empty folder tree counts as no maps.
            return Directory.Exists(CacheFolder) && Directory.GetFiles(CacheFolder, "*", SearchOption.AllDirectories).Length > 0;
        }

        public void Add(int X, int Y, int Zoom, bool Redownload)
        {
            TileRequest request = new TileRequest { X = X, Y = Y, Zoom = Zoom, Redownload = Redownload };
            lock (m_queue)
            {
                m_queue.Enqueue(request);
                m_iQueued++;
                // This check and the worker's reset of m_worker to null both happen under the same
                // lock. So a request can never be queued just after the worker has decided to exit
                // without a new worker being started.
                if (m_worker == null)
                {
                    m_worker = new Thread(DownloadWorker);
                    // As a background thread, the worker does not keep the process alive if the
                    // application closes mid-download.
                    m_worker.IsBackground = true;
                    m_worker.Start();
                }
            }
        }

        public void clearDownloadQueue()
        {
            lock (m_queue)
            {
                m_queue.Clear();
                m_iQueued = 0;
                m_iDone = 0;
            }
        }

        /// <summary>
        /// The share of the queued tiles that were handled, fetched or not; 100 with none queued.
        /// </summary>
        public int getPercentComplete()
        {
            lock (m_queue)
            {
                // Integer division rounds down: 1 of 3 done gives 33.
                return m_iQueued == 0 ? 100 : m_iDone * 100 / m_iQueued;
            }
        }

        private void DownloadWorker()
        {
            while (true)
            {
                TileRequest request;
                lock (m_queue)
                {
                    if (m_queue.Count == 0)
                    {
                        m_worker = null;
                        return;
                    }
                    request = m_queue.Dequeue();
                }
                // Zoom 12, X 1205, Y 1539 maps to Cache\12\1205\1539.png.
                string strFile = Path.Combine(CacheFolder, request.Zoom.ToString(), request.X.ToString(), request.Y + ".png");
                // Without Redownload, a tile already in the cache is skipped but still counted as
                // done.
                if (request.Redownload || !File.Exists(strFile))
                {
                    // The download runs outside the lock, so Add and getPercentComplete are not
                    // held up while waiting on the network.
                    try
                    {
                        // DownloadFile does not create folders, so the zoom and X folders are made
                        // first. This call does nothing when they already exist.
                        Directory.CreateDirectory(Path.GetDirectoryName(strFile));
                        using (WebClient client = new WebClient())
                        {
                            client.Headers.Add("User-Agent", "Balloon Finder");
                            client.DownloadFile("https://tile.openstreetmap.org/" + request.Zoom + "/" + request.X + "/" + request.Y + ".png", strFile);
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed tile is only logged. The loop carries on and the tile is still
                        // counted as done below.
                        Program.ErrorLog.WriteWarning("Map tile " + request.Zoom + "/" + request.X + "/" + request.Y + " was not downloaded. " + e.Message);
                    }
                }
                lock (m_queue)
                {
                    m_iDone++;
                }
            }
        }
    }
}
