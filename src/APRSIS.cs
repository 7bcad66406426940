namespace Balloon_Finder
{
    /// <summary>
    /// The APRS-IS link's side of the consoles: frmMain pushes every line the server sends, and
    /// the APRS-IS console shows them.
    /// </summary>
    class APRSIS : LineHistory
    {
    }
}
