/*
 * Speaks balloon announcements by playing WAV clips from a Media\Vocabulary folder under the
 * working directory, one after another. Each public method starts a new thread with the data to
 * speak, so callers return at once while the worker blocks on each clip. Position reports join
 * fixed words, numbers split by _sayNumber, unit words and a compass clip from getDirectionWav.
 * Every clip goes through playSound, which ignores any failure to load or play.
 */
using System;
using System.Media;
using System.IO;
using System.Threading;

namespace Balloon_Finder
{
    class Voice
    {
        /// <summary>
        /// The clip folder is fixed at construction, and file names are appended to it directly, so
        /// it must keep its trailing backslash.
        /// </summary>
        private string _BasePath;

        public Voice()
        {
            _BasePath = Directory.GetCurrentDirectory() + "\\Media\\Vocabulary\\";
        }
        /// <summary>
        /// Altitude is in meters and Speed in knots, judging by the conversions in _sayPosition.
        /// The values travel as one Position object to a new thread, and each call starts its own
        /// thread, so calls made close together can overlap.
        /// </summary>
        public void sayPosition(double Altitude, string Course, int Speed, bool UseMetric)
        {
            Position p = new Position();
            p.Altitude = Altitude;
            p.Course = Course;
            p.Speed = Speed;
            p.UseMetric = UseMetric;

            Thread t = new Thread(new ParameterizedThreadStart(_sayPosition));
            t.Start(p);
        }
        private string getDirectionWav(string DirectionAbbr)
        {
            // Lower-casing makes the match case-insensitive; anything outside the sixteen listed
            // compass points gets an empty name, so that word has no clip name.
            switch(DirectionAbbr.ToLower())
            {
                case "e":
                    return "east.wav";
                case "ene":
                    return "eastnortheast.wav";
                case "ese":
                    return "eastsoutheast.wav";
                case "n":
                    return "north.wav";
                case "ne":
                    return "northeast.wav";
                case "nne":
                    return "northnortheast.wav";
                case "nnw":
                    return "northnorthwest.wav";
                case "nw":
                    return "northwest.wav";
                case "s":
                    return "south.wav";
                case "se":
                    return "southeast.wav";
                case "sse":
                    return "southsoutheast.wav";
                case "ssw":
                    return "southsouthwest.wav";
                case "sw":
                    return "southwest.wav";
                case "w":
                    return "west.wav";
                case "wnw":
                    return "westnorthwest.wav";
                case "wsw":
                    return "westsouthwest.wav";
                default:
                    return "";
            }
        }
        private void _sayPosition(object oPosition)
        {
            Position Position = (Position)oPosition;
            playSound("the.wav");
            playSound("balloon.wav");
            playSound("is.wav");
            playSound("at.wav");
            if(Position.UseMetric)
            {
                _sayNumber(Convert.ToInt32(Position.Altitude));
                playSound("meters.wav");
            }
            else
            {
                // Altitude is in meters, so the imperial branch converts it to feet first, and
                // Convert.ToInt32 then rounds to the nearest whole number.
                int IAltitude=Convert.ToInt32(GeoMath.ConvertMetersToFeet(Position.Altitude));
                _sayNumber(IAltitude);
                playSound("feet.wav");
            }
            playSound("heading.wav");
            playSound(this.getDirectionWav(Position.Course));
            playSound("at.wav");
            if(Position.UseMetric)
            {
                _sayNumber(Convert.ToInt32(GeoMath.ConvertKnotsToMetersPerSecond(Position.Speed)));
                playSound("meterspersecond.wav");
            }
            else
            {
                _sayNumber(Position.Speed);
                playSound("knots.wav");
            }
        }
        public void sayAll()
        {
            Thread t = new Thread(new ThreadStart(_sayAll));
            t.Start();
        }
        /// <summary>
        /// Plays the vocabulary in a fixed order: both alert sounds, each number clip from 0 to 99,
        /// then a sample phrase.
        /// </summary>
        private void _sayAll()
        {
            playSound("positionsound.wav");
            playSound("burstsound.wav");
            for (int x = 0; x < 100; x++)
            {
                playSound(x.ToString() + ".wav");
            }
            playSound("the.wav");
            playSound("balloon.wav");
            playSound("is.wav");
            playSound("at.wav");
            playSound("hundred.wav");
            playSound("thousand.wav");
            playSound("feet.wav");
        }
        public void sayBurst()
        {
            Thread t = new Thread(new ParameterizedThreadStart(_playSound));
            t.Start("burstsound.wav");
        }
        public void sayPing()
        {
            Thread t = new Thread(new ParameterizedThreadStart(_playSound));
            t.Start("positionsound.wav");
        }
        private void _playSound(object File)
        {
            string Filename = (string)File;
            playSound(Filename);
        }
        public void sayAltitudeFeet(int Altitude)
        {
            Thread t = new Thread(new ParameterizedThreadStart(_sayAltitudeFeet));
            t.Start(Altitude);
        }
        /// <summary>
        /// This is the thread body of sayAltitudeFeet; the argument must be a boxed int because
        /// _sayNumber unboxes it with a direct cast.
        /// </summary>
        public void _sayAltitudeFeet(object Altitude)
        {
            _sayNumber(Altitude);
            playSound("feet.wav");
        }
        private void _sayNumber(object Number)
        {
            // Works on the decimal text of the value, whose length decides how the digits split
            // into hundred-thousands, thousands, hundreds and a final two-digit remainder. For
            // 123456 the groups are 1, 23, 4 and 56, spoken as 1 hundred 23 thousand 4 hundred 56.
            int Alt = (int)Number;
            string HundredThousands = "";
            string Thousands = "";
            string Hundreds = "";
            string Remainder = "";
            string AltString = Alt.ToString();
            switch(AltString.Length)
            {
                case 1:
                case 2:
                    Remainder = AltString;
                    break;
                case 3:
                    Hundreds = AltString.Substring(0, 1);
                    Remainder = AltString.Substring(1, 2);
                    break;
                case 4:
                    Thousands = AltString.Substring(0, 1);
                    Hundreds = AltString.Substring(1, 1);
                    Remainder = AltString.Substring(2, 2);
                    break;
                case 5:
                    Thousands = AltString.Substring(0, 2);
                    Hundreds = AltString.Substring(2, 1);
                    Remainder = AltString.Substring(3, 2);
                    break;
                case 6:
                    HundredThousands = AltString.Substring(0, 1);
                    Thousands = AltString.Substring(1, 2);
                    Hundreds = AltString.Substring(3, 1);
                    Remainder = AltString.Substring(4, 2);
                    break;
                default:
                    // Seven or more digits leave only a remainder of 0, which is spoken only when
                    // the value is zero, so such numbers produce no number clips.
                    Remainder = "0";
                    break;
            }
            // Leading zeros are dropped from two-digit groups so the names match the 0 to 99
            // clips; for example, 205000 gives a thousands group of 05, spoken as 5.
            if(Thousands.Length>1)
            {
                if(Thousands.Substring(0,1)=="0")
                {
                    Thousands = Thousands.Substring(1, 1);
                }
            }
            if(Remainder.Length>1)
            {
                if(Remainder.Substring(0,1)=="0")
                {
                    Remainder = Remainder.Substring(1, 1);
                }
            }
            if(HundredThousands!="")
            {
                playSound(HundredThousands + ".wav");
                playSound("hundred.wav");
                if(Thousands!="0")
                {
                    playSound(Thousands + ".wav");
                }
                playSound("thousand.wav");
            }
            else if(Thousands!="")
            {
                playSound(Thousands + ".wav");
                playSound("thousand.wav");
            }
            // A zero hundreds digit is skipped, so 1050 is spoken as 1 thousand 50.
            if(Hundreds!="" && Hundreds!="0")
            {
                playSound(Hundreds + ".wav");
                playSound("hundred.wav");
            }
            // A remainder of 0 stays silent after larger groups, as in 2000, and is spoken only
            // for zero itself.
            if (Remainder == "0")
            {
                if (Alt == 0)
                {
                    playSound(Remainder + ".wav");
                }
            }
            else
            {
                playSound(Remainder + ".wav");
            }
        }
        private void playSound(string Filename)
        {
            // PlaySync blocks the worker until the clip ends, which keeps an announcement's words
            // in order; any exception, such as a missing file, is swallowed so the sequence
            // continues.
            try
            {
                SoundPlayer sp = new SoundPlayer(_BasePath + Filename);
                sp.PlaySync();
                sp.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
