/*
 * Keeps a strongly typed list of Station objects and turns queued raw packet lines into station
 * updates. Receivers call AddNewLine to queue a line with an RF flag. Later, parseLines drains
 * that queue, pulls the sender's callsign from each line, and hands the line to the matching
 * Station's ParseDataString or to a new Station. Tracking flags and predicted flight values move
 * in and out as TrackedStation snapshots through setPrimaryTracked, getTrackedList and
 * ReloadTrackedList. Lookups compare against upper-cased input, which matches stations created
 * through the string Add overloads because those upper-case their callsigns.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace Balloon_Finder
{
    class Stations : System.Collections.CollectionBase
    {
        /// <summary>
        /// When true, parseLines drops a newly heard station whose SymbolNumber is one of eight
        /// listed values. Stations already in the list are still updated.
        /// </summary>
        bool m_IgnoreNoise = false;
        bool mbUpdatedPosition;
        /// <summary>
        /// Queue of udtLine entries, filled by AddNewLine and drained by parseLines.
        /// </summary>
        ArrayList alLines = new ArrayList();

        /// <summary>
        /// One queued raw line plus whether it arrived over RF. Both parts are passed unchanged to
        /// Station.ParseDataString.
        /// </summary>
        public struct udtLine
        {
            public string Line;
            public bool IsRF;
        }
        // CollectionBase implements IList for us,
        // but let's declare the one that accepts
        // a Station object for strong typing:

        public virtual void Add(Station oStation)
        {
            // Call the implicit base class's List object
            // and use its Add method, passing it the object:
            List.Add(oStation);
        }
        /// <summary>
        /// Upper-cases the callsign so that lookups comparing against upper-cased text find it.
        /// Nothing checks for an existing entry, so adding the same callsign twice leaves two
        /// stations, and the lookups below stop at the first one.
        /// </summary>
        public virtual void Add(string strCallsign)
        {
            Station oStation;
            oStation = new Station(strCallsign.ToUpper());
            List.Add(oStation);
        }
        public virtual void Add(string strCallsign, bool bIsTracked)
        {
            Station oStation;
            oStation = new Station(strCallsign.ToUpper(), bIsTracked);
            List.Add(oStation);
        }
        public virtual void Add(string strCallsign, bool bIsTracked, bool bIsPrimaryTracked)
        {
            Station oStation;
            oStation = new Station(strCallsign.ToUpper(), bIsTracked, bIsPrimaryTracked);
            List.Add(oStation);
        }


        public virtual void Remove(Station S)
        {
            // Call List's remove method:
            List.Remove(S);
        }
        // This read-only Item property is
        // what makes this class a "strongly typed
        // collection".
        // It casts the List entry to the type
        // this type of collection represents:
        public virtual Station this[int Index]
        {
            get
            {
                return (Station)List[Index];
            }
        }

        public virtual bool IgnoreNoise
        {
            get
            {
                return m_IgnoreNoise;
            }
            set
            {
                m_IgnoreNoise = value;
            }

        }


        public void parseLines()
        {
            // The queue is copied and then cleared, so parsing works on a local snapshot and the
            // shared list starts empty for new lines.
            ArrayList alParseLines = new ArrayList(240);

            try
            {
                alParseLines.AddRange(alLines);
            }
            catch (System.Exception){}
            
            alLines.Clear();

            for (int ctr = 0; ctr < alParseLines.Count; ctr++)
            {
                if (alParseLines[ctr] != null)
                {
                    udtLine newLine = (udtLine)alParseLines[ctr];
                    if (newLine.Line != null)
                    {
                        // Lines of eight characters or fewer are skipped. Longer lines without a
                        // recognizable callsign header are skipped at the next check.
                        if (newLine.Line.Length > 8)
                        {
                            string strCallsign = extractCallsign(newLine.Line);

                            if (strCallsign == "")
                                continue;
                            

                            //ISS Kluge
                            string strOldLine = newLine.Line;
                            string strOldCallsign = strCallsign;
                            try
                            {
                                // If the character after the first ':' is ';', the nine characters
                                // after the ';' are trimmed and become the callsign. The line is
                                // rebuilt as that name plus everything after the original
                                // callsign. Example: "ABC-9>XYZ:;OBJ1     *rest" becomes
                                // "OBJ1>XYZ:;OBJ1     *rest", filed under OBJ1.
                                int iMsgStart = newLine.Line.IndexOf(':');
                                if (newLine.Line.Substring(iMsgStart + 1, 1) == ";")
                                {
                                    string strNewCallsign = newLine.Line.Substring(iMsgStart + 2, 9).Trim();
                                    string strNewLine = strNewCallsign + newLine.Line.Substring(strCallsign.Length);

                                    newLine.Line = strNewLine;
                                    strCallsign = strNewCallsign;
                                }
                            }
                            catch (System.Exception)
                            {
                                // Any exception, such as a line too short for the nine-character
                                // read, restores the original line and callsign.
                                newLine.Line = strOldLine;
                                strCallsign = strOldCallsign;
                            }


                            // Lines sent from this station's own callsign never create or update
                            // an entry.
                            if (strCallsign == Settings.MyStationCallsign)
                                continue;                          

                            bool bUpdated = false;
                            // Only the first station with this callsign is updated.
                            foreach (Station s in List)
                            {
                                if (s.Callsign == strCallsign)
                                {
                                    bUpdated = true;
                                    s.ParseDataString(newLine.Line, newLine.IsRF);
                                    break;
                                }
                            }
                            if (!bUpdated)
                            {
                                Station newStation = new Station(strCallsign);
                                newStation.ParseDataString(newLine.Line, newLine.IsRF);
                                if (m_IgnoreNoise)
                                {
                                    // With IgnoreNoise set, the new station is added only if its
                                    // parsed SymbolNumber is none of these eight values. Otherwise
                                    // it is parsed and then discarded.
                                    if (newStation.SymbolNumber != 2 && newStation.SymbolNumber != 5 && newStation.SymbolNumber != 33 && newStation.SymbolNumber != 41 && newStation.SymbolNumber != 55 && newStation.SymbolNumber != 62 && newStation.SymbolNumber != 72 && newStation.SymbolNumber != 78)
                                        this.Add(newStation);
                                }
                                else
 
                                    this.Add(newStation);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only queues the line. Nothing is parsed until parseLines runs.
        /// </summary>
        public void AddNewLine(string RawPacket, bool IsRF)
        {
            udtLine newLine;
            newLine.Line = RawPacket;
            newLine.IsRF = IsRF;
            alLines.Add(newLine);
        }

        /// <summary>
        /// Reads the leading run of letters, digits and '-' and accepts it only when it is followed
        /// by '&gt;' or "*&gt;". Trace for "ABC-9&gt;XYZ:hi": the loop stops on '&gt;' at index 5
        /// with i = 6 and strRet = "ABC-9". Substring(5,1) is "&gt;", so it returns "ABC-9". Any
        /// other header returns "", and so does a string of three characters or fewer.
        /// </summary>
        private string extractCallsign(string strIn)
        {
            if (strIn.Length <= 3)
                return "";

            string strRet;
            strRet = "";

            char current;
            current = (char)0;

            int i;
            i = 0;


            do
            {
                // The first pass only loads a character, so each character is appended one pass
                // after it is read. The character that ends the run is therefore never appended.
                if (current != 0)
                    strRet += Convert.ToString(current);
                current = strIn.ToCharArray(i, 1)[0];
                i++;
            }
            while (((current >= 'a' & current <= 'z') | (current >= 'A' & current <= 'Z') | (current >= '0' & current <= '9') | current == '-') & i <= strIn.Length - 1);
            // i - 1 indexes the character that ended the run. i > 3 demands at least three
            // callsign characters, and Length > i + 2 demands text after the separator.
            if (i > 3 && strIn.Length > i + 2 && (strIn.Substring(i - 1, 1) == ">" | strIn.Substring(i - 1, 2) == "*>"))
                return strRet.ToUpper();
            else
                return "";
        }

        /// <summary>
        /// Every station loses the primary flag except those matching the upper-cased callsign,
        /// which become primary and tracked. Other tracked flags are left as they were. With no
        /// match and a callsign of 4 to 9 characters, a new tracked, primary station is added.
        /// </summary>
        public void setPrimaryTracked(string strCallsign)
        {
            bool result;
            result = false;
            foreach (Station s in base.List)
            {
                if (s.Callsign == strCallsign.ToUpper())
                {
                    s.IsPrimaryTracked = true;
                    s.IsTracked = true;
                    result = true;
                    continue;
                }
                else
                    s.IsPrimaryTracked = false;
            }
            if (!result && strCallsign.Length > 3 && strCallsign.Length < 10)
                this.Add(strCallsign, true, true);
        }

        /// <summary>
        /// Builds new TrackedStation copies of every tracked station, including its primary and
        /// balloon flags and its four predicted values.
        /// </summary>
        public ArrayList getTrackedList()
        {
            ArrayList result;
            result = new ArrayList();
            foreach (Station s in base.List)
            {
                if (s.IsTracked)
                {
                    TrackedStation trackedStation;
                    trackedStation = new TrackedStation(s.Callsign, s.IsPrimaryTracked, s.IsBalloon, s.PredictedAscentRate, s.PredictedTerminalDescentRate, s.PredictedGroundAltitude, s.PredictedBurstAltitude);
                    result.Add(trackedStation);
                }
            }
            return result;
        }

        /// <summary>
        /// Clears IsTracked on every station. Then, for each entry with a callsign of 4 to 9
        /// characters, it copies the balloon flag and the ascent, burst, ground and descent values
        /// onto every station with that upper-cased callsign. When none matches, a tracked station
        /// is added first. Entries of other lengths are ignored, so their stations end up
        /// untracked.
        /// </summary>
        public void ReloadTrackedList(ArrayList alTrackedStations)
        {
            foreach (Station s in List)
            {
                s.IsTracked = false;
            }


            foreach (TrackedStation trackedStation in alTrackedStations)
            {

                if (trackedStation.Callsign.Length > 3 && trackedStation.Callsign.Length < 10)
                {
                    bool isMatched;
                    isMatched = false;
                    foreach (Station s in List)
                    {
                        if (s.Callsign == trackedStation.Callsign.ToUpper())
                        {
                            s.IsTracked = true;
                            s.PredictedAscentRate = trackedStation.AscentRate;
                            s.PredictedBurstAltitude = trackedStation.BurstAltitude;
                            s.PredictedGroundAltitude = trackedStation.GroundAltitude;
                            s.PredictedTerminalDescentRate = trackedStation.TerminalDescentRate;
                            s.IsBalloon = trackedStation.IsBalloon;
                            isMatched = true;
                        }
                       
                    }
                    if (!isMatched)
                    {
                        // Add upper-cases the callsign, so the search below compares it upper-cased.
                        Add(trackedStation.Callsign,true);

                        foreach (Station s in List)
                        {
                            if (s.Callsign == trackedStation.Callsign.ToUpper())
                            {
                                s.IsTracked = true;
                                s.PredictedAscentRate = trackedStation.AscentRate;
                                s.PredictedBurstAltitude = trackedStation.BurstAltitude;
                                s.PredictedGroundAltitude = trackedStation.GroundAltitude;
                                s.PredictedTerminalDescentRate = trackedStation.TerminalDescentRate;
                                s.IsBalloon = trackedStation.IsBalloon;
                                isMatched = true;
                            }

                        }

                    }
                }
            }
        }

        /// <summary>
        /// The station with that callsign, or null.
        /// </summary>
        public Station getStation(string strCallsign)
        {
            foreach (Station s in List)
            {
                // The argument is upper-cased and trimmed, but stored callsigns are compared as
                // they are.
                if (s.Callsign == strCallsign.ToUpper().Trim()) return s;
            }
            return null;
        }

        /// <summary>
        /// The primary tracked station, or null when there is none.
        /// </summary>
        public Station getPrimaryTracked()
        {
            // Returns the first flagged station in list order.
            foreach (Station s in List)
            {
                if (s.IsPrimaryTracked) return s;
            }
            return null;
        }

        #region Public Properties

        public bool UpdatedPosition
        {
            get { return mbUpdatedPosition; }

        }


        #endregion
    }
}
