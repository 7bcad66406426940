/*
 * Holds a reported altitude, course text, speed and a metric-units flag.
 */
using System.Management;
using System.Windows.Forms;

namespace Balloon_Finder
{
    class Position
    {
        public double Altitude;
        public string Course;
        public int Speed;
        public bool UseMetric;
    }
}
