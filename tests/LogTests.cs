/*
 * Checks Log, which writes files into the Balloon Finder\Logs folder under APPDATA. The second
 * constructor flag chooses a timestamp and level in front of each line, the third chooses
 * appending over starting afresh, and CleanOlderThan deletes log files by their age.
 */
using System;
using System.IO;
using Balloon_Finder;
using Xunit;

namespace BalloonFinder.Tests
{
    public class LogTests
    {
        [Fact]
        public void WritesUnderAppDataLogsWithOrWithoutTimeStamp()
        {
            Log stamped = new Log("LogTests-stamped.log", true, false);
            Log raw = new Log("LogTests-raw.log", false, false);
            stamped.WriteError("bad packet");
            raw.Raw("N0CALL>APRS:!3950.00N/09835.00W>");

            string folder = Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), "Balloon Finder", "Logs");
            Assert.Equal(folder, Path.GetDirectoryName(stamped.PathFilename));
            // Expected form: date and time, ERROR, padding spaces, the message and one line end.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d ERROR +bad packet\r?\n$", File.ReadAllText(stamped.PathFilename));
            Assert.Equal("N0CALL>APRS:!3950.00N/09835.00W>" + Environment.NewLine, File.ReadAllText(raw.PathFilename));

            // Appending keeps the lines; starting afresh drops them.
            new Log("LogTests-raw.log", false, true).Raw("second");
            Assert.Equal(2, File.ReadAllLines(raw.PathFilename).Length);
            new Log("LogTests-raw.log", false, false).Raw("third");
            Assert.Equal(new[] { "third" }, File.ReadAllLines(raw.PathFilename));
        }

        [Fact]
        public void CleanOlderThanDeletesOnlyOldFiles()
        {
            Log oldLog = new Log("LogTests-old.log", false, false);
            Log newLog = new Log("LogTests-new.log", false, false);
            oldLog.Raw("old");
            newLog.Raw("new");
            // Backdating the write time past 90 days makes the file old without waiting.
            File.SetLastWriteTime(oldLog.PathFilename, DateTime.Now.AddDays(-91));

            // Called on the newer log, yet it removes the other file too, so the cleanup covers
            // the folder and not only its own file.
            newLog.CleanOlderThan(90);

            Assert.False(File.Exists(oldLog.PathFilename));
            Assert.True(File.Exists(newLog.PathFilename));
        }
    }
}
