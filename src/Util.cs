/*
 * Helpers for the player screen and activities. Two formatters turn milliseconds into minutes and
 * seconds, each two digits, with an unpadded hour prefix only when hours are nonzero. One method
 * turns current and total positions into a whole percentage. Another builds a small HTML snippet,
 * and a static check locks narrow screens to portrait. All but the orientation check are instance
 * methods and need a Util object.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using System;
using Android.Content.PM;
using Android.Util;

namespace AnimalSounds
{
    class Util
    {
        /*
         * Function to convert milliseconds time to
         * Timer Format
         * Time => Hours:Minutes:Seconds
        */
        internal string MilliSecondsToTimer(double milliseconds)
        {
            string hoursString = "";
            string minuteString = "";
            string timerString = "";
            // TimeSpan.Hours excludes whole days, so durations of 24 hours or more lose the days
            // here.
            TimeSpan time = TimeSpan.FromMilliseconds(milliseconds);
            int hours = time.Hours;
            int minutes = time.Minutes;
            int seconds = time.Seconds;
           
            
            // Hours
            if (hours > 0)
            {
                // Example: 3725000 ms gives 1:02:05, while 65000 ms has no hour part and gives
                // 01:05.
                hoursString = hours + ":";
            }
           
            // Seconds
            if (seconds < 10)
            {
                timerString = "0" + seconds;
            }
            else
            {
                timerString = "" + seconds;
            }
            
            // Minutes
            if (minutes < 10)
            {
                minuteString = "0" + minutes;
            }
            else
            {
                minuteString = "" + minutes;
            }
            // The parts are built out of order and joined here as hours, minutes and seconds.
            timerString = hoursString + minuteString + ":" + timerString;

            // Return Timer String
            return timerString;
        }

        /*
         * Function to convert milliseconds time to
         * Timer Format
         * Time => Hours:Minutes:Seconds
         * 
         * .Net Method
        */
        internal string MilliSecondsToTimer2(double milliseconds)
        {
            string hoursString = "";
            string minuteString = "";
            string timerString = "";

            // Plain arithmetic instead of TimeSpan, so hours keep counting past 24. Example:
            // 90061000 ms gives 25 hours, 1 minute and 1 second, which formats as 25:01:01.
            int hours = (int)(milliseconds / (1000 * 60 * 60));
            int minutes = (int)(milliseconds % (1000 * 60 * 60)) / (1000 * 60);
            int seconds = (int)((milliseconds % (1000 * 60 * 60)) % (1000 * 60) / 1000);

            // Hours
            if (hours > 0)
            {
                hoursString = hours + ":";
            }

            // Seconds
            if (seconds < 10)
            {
                timerString = "0" + seconds;
            }
            else
            {
                timerString = "" + seconds;
            }

            // Minutes
            if (minutes < 10)
            {
                minuteString = "0" + minutes;
            }
            else
            {
                minuteString = "" + minutes;
            }
            timerString = hoursString + minuteString + ":" + timerString;

            // Return Timer String
            return timerString;
        }


        /*
         * Function to calculate progress percentage    
        */
        internal int GetProgressPercentage(double currentDuration, double totalDuration)
        {
            // Both values are cut to whole seconds first, so the result moves in one-second steps.
            // Convert.ToInt32 then rounds half to even. Example: 30500 of 120000 ms becomes 30 of
            // 120 s, which gives 25.
            long currentSeconds = (int)(currentDuration / 1000);
            long totalSeconds = (int)(totalDuration / 1000);

            // A total under 1000 ms also truncates to 0 and gives 0 rather than dividing by zero.
            if (totalSeconds == 0)
            {
                return 0;
            }

            // calculating percentage
            double percentageValue = (((double)currentSeconds) / totalSeconds) * 100;

            // Return Percentage Value
            return Convert.ToInt32(percentageValue);
        }

        /// <summary>
        /// Produces bold white markup: text, a line break, then secondText in small type.
        /// </summary>
        internal string GetHtmlText(string text, string secondText)
        {
            string htmlText = "<b>" + "<font color='" + "#FFFFFF" + "'>" + text;
            htmlText += "</font>" + "<br>" + "<font color='" + "#FFFFFF" + "'>" + "<small>" + secondText + "</small>";
            htmlText += "</font>" + "</br>";
            htmlText += "</b>";

            return htmlText;
        }

        /// <summary>
        /// Screens narrower than 720 dp, or whose width cannot be read, are fixed to portrait.
        /// Wider ones keep the manifest or default orientation and only log.
        /// </summary>
        public static void CheckActivityOrientation(Activity activity)
        {
            if (!IsScreenRotatable(activity))
            {
                activity.RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                System.Console.WriteLine("Ekran genisligi atamasi yapilmayacak.");
            }
        }

        private static bool IsScreenRotatable(Activity activity)
        {
            try
            {
                /* 
                * activity.WindowManager.DefaultDisplay.Width is deprecated. I used a different approach to find the width of the device. 
                * also the screen width must be at least 720 to rotate 
                */
                DisplayMetrics displayMetrics = new DisplayMetrics();
                activity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                // Pixels divided by density gives width in dp. Example: 1080 px at density 3.0 is
                // 360 dp, so it is locked to portrait.
                var widthDp = displayMetrics.WidthPixels / displayMetrics.Density;

                System.Console.WriteLine("WidthPixels : " + displayMetrics.WidthPixels.ToString());
                System.Console.WriteLine("Density : " + displayMetrics.Density.ToString());

                // The width follows the current orientation. Example: a 2400 px landscape width at
                // density 3.0 is 800 dp, which allows rotation.
                if (widthDp < 720)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // A failure while reading metrics counts as not rotatable, so the caller locks the
                // screen to portrait.
                return false;
            }
        }
    }
}
