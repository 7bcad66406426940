/*
 * Orders TrackingRow objects for sorting by one chosen field and direction. Compare casts both
 * arguments to TrackingRow. A null row sorts before any non-null row in ascending order and after
 * it in descending order. Descending order is produced by swapping the operands of CompareTo
 * rather than negating the result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace Balloon_Finder
{
    public class TrackingRowsComparer : IComparer
    {
        #region Class variables

        private SortDirection m_direction;
        private SortField m_field;

        #endregion

        #region Constructors

        /// <summary>
        /// Field and direction keep their enum default values, the ones numbered 0.
        /// </summary>
        public TrackingRowsComparer()
        {
        }

        /// <summary>
        /// Defaults to ascending order.
        /// </summary>
        public TrackingRowsComparer(SortField enField)
        {
            m_field = enField;
            m_direction = SortDirection.Asc;
        }

        public TrackingRowsComparer(SortField enField, SortDirection enDirection)
        {
            m_field = enField;
            m_direction = enDirection;
        }
        #endregion

        #region IComparer interface

        /// <summary>
        /// Throws an InvalidCastException if either argument is a non-null object that is not a
        /// TrackingRow.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            TrackingRow TR1 = (TrackingRow)x;
            TrackingRow TR2 = (TrackingRow)y;

            if ((TR1 == null) && (TR2 == null))
            {
                return 0;
            }
            else if ((TR1 == null) && (TR2 != null))
            {
                if (m_direction == SortDirection.Asc)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else if ((TR1 != null) && (TR2 == null))
            {
                if (m_direction == SortDirection.Asc)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }

            int iReturn = 0;

            // A field with no case here returns 0, so every row compares equal and no ordering is
            // applied.
            switch (m_field)
            {
                case SortField.Tracked:
                    // Boolean CompareTo puts false before true, so untracked rows come first in
                    // ascending order.
                    iReturn = (m_direction == SortDirection.Asc ? TR1.Tracked.CompareTo(TR2.Tracked) : TR2.Tracked.CompareTo(TR1.Tracked));
                    break;

                case SortField.PrimaryTracked:
                    iReturn = (m_direction == SortDirection.Asc ? TR1.PrimaryTracked.CompareTo(TR2.PrimaryTracked) : TR2.PrimaryTracked.CompareTo(TR1.PrimaryTracked));
                    break;

                case SortField.Callsign:
                    // String CompareTo uses culture-sensitive comparison. A row with a null
                    // callsign throws when it is TR1.
                    iReturn = (m_direction == SortDirection.Asc ? TR1.Callsign.CompareTo(TR2.Callsign) : TR2.Callsign.CompareTo(TR1.Callsign));
                    break;

                case SortField.Altitude:
                    // Compares the altitude in meters, not the formatted feet text.
                    iReturn = (m_direction == SortDirection.Asc ? TR1.AltitudeMeters.CompareTo(TR2.AltitudeMeters) : TR2.AltitudeMeters.CompareTo(TR1.AltitudeMeters));
                    break;
                case SortField.SecondsSinceLastHeard:
                    // Integer comparison, so ascending order puts the most recently heard rows
                    // first.
                    iReturn = (m_direction == SortDirection.Asc ? TR1.SecondsSinceHeard.CompareTo(TR2.SecondsSinceHeard) : TR2.SecondsSinceHeard.CompareTo(TR1.SecondsSinceHeard));
                    break;


            }

            return iReturn;
        }



        #endregion
    }
}
