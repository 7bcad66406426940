/*
 * Enums giving the fields and directions for sorting tracked balloons.
 */
namespace Balloon_Finder
{
    public enum SortField
    {
        Tracked,
        PrimaryTracked,
        Callsign,
        Altitude,
        SecondsSinceLastHeard
    };
    public enum SortDirection
    {
        Asc,
        Desc
    };
}
