/*
 * Formats durations as clock strings and maps 1-based positions to capital letters.
 */
using System;

namespace DallaVik.Droid.App.Helpers
{
    public static class StringFormatHelpers
    {
        public static string FormatHoursMinutesFromSeconds(double seconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(seconds);

            // Only the hours component picks the format: 3725 seconds is 1h 2m 5s, giving
            // "01:02:05", while 125 seconds gives "02:05".
            if (time.Hours > 0)
                return time.ToString(@"hh\:mm\:ss");
            else
                return time.ToString(@"mm\:ss");
        }

        public static string FormatHoursMinutesFromMilliseconds(Int32 milliseconds)
        {
            TimeSpan time = TimeSpan.FromMilliseconds(milliseconds);

            // Same rule for milliseconds: 61000 ms is 1m 1s, giving "01:01".
            if (time.Hours > 0)
                return time.ToString(@"hh\:mm\:ss");
            else
                return time.ToString(@"mm\:ss");
        }

        // Converts 1 to A, 2 to B, ..., 26 to Z
        public static string NumberToLetter(int number)
        {
            // 65 is 'A' in ASCII, so 3 gives 65 + 2 = 67, which is 'C'.
            return ((char)(65 + (number - 1))).ToString();
        }
    }
}
