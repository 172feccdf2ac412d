/*
 * Turns a duration in milliseconds into readable text. getDurationDesc picks the largest unit the
 * value reaches and shows it as a decimal, while getDurationDescMultipleUnits splits the whole
 * seconds into days, hours, minutes and seconds. Both methods depend on the unit constants, each
 * of which is built from the one before it.
 */
namespace Drarotra.Conversions.GetDurationDescription
{
    public static class clsGetDurationDesc
    {
        private const double msPerSecond = 1000d;
        private const double msPerMinute = 60 * msPerSecond;
        private const double msPerHour = 60 * msPerMinute;
        /// <summary>
        /// 24 × 60 × 60 × 1000 = 86,400,000 ms.
        /// </summary>
        private const double msPerDay = 24 * msPerHour;

        /// <summary>
        /// One description in the largest unit that fits, e.g. 90000 gives "1.500 minutes".
        /// </summary>
        public static string getDurationDesc(double milliseconds)
        {
            string retVal = string.Empty;

            double tempVal = 0.0;
            string units = string.Empty;

            // Each test runs only when the ones above have failed, so a value lands in the largest
            // unit it reaches; 3,600,000 gives "1.000 hours".
            if (milliseconds >= msPerDay)
            {
                tempVal = milliseconds / msPerDay;
                units = "days";
            }
            else if (milliseconds >= msPerHour)
            {
                tempVal = milliseconds / msPerHour;
                units = "hours";
            }
            else if (milliseconds >= msPerMinute)
            {
                tempVal = milliseconds / msPerMinute;
                units = "minutes";
            }
            else if (milliseconds >= msPerSecond)
            {
                tempVal = milliseconds / msPerSecond;
                units = "seconds";
            }
            else
            {
                // Values below one second, negative ones included, stay in ms.
                tempVal = milliseconds;
                units = "ms";
            }
            if (units != "ms")
            {
                retVal = tempVal.ToString("N3") + " " + units;
            }
            else
            {
                // Milliseconds are shown as a whole number, so 999.6 rounds to "1,000 ms" under a
                // culture that uses a comma separator, whereas the other units show three
                // decimals.
                retVal = tempVal.ToString("N0") + " " + units;
            }
            return retVal;
        } // end getDurationDesc(...)

        /// <summary>
        /// Days, hours, minutes and seconds together, e.g. 90061000 gives
        /// "1 days, 1 hours, 1 minutes, 1 seconds".
        /// </summary>
        public static string getDurationDescMultipleUnits(double milliseconds)
        {
            // The cast drops the fraction of a second, so 1500 ms gives "0 days, 0 hours, 0
            // minutes, 1 seconds".
            long totalSeconds = (long)(milliseconds / msPerSecond);

            long days = totalSeconds / 86400;
            long hours = (totalSeconds % 86400) / 3600;
            // Taking the remainder by 3600 first drops whole hours, leaving minutes from 0 to 59;
            // integer division gives negative parts for negative input.
            long minutes = (totalSeconds % 3600) / 60;
            long seconds = totalSeconds % 60;

            return days.ToString() + " days, " + hours.ToString() + " hours, "
                + minutes.ToString() + " minutes, " + seconds.ToString() + " seconds";
        } // end getDurationDescMultipleUnits(...)
    } // end of class clsGetDurationDesc
} // end of namespace
