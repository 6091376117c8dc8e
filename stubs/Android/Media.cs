// Stand-in for Android's MediaPlayer (not Android itself): it opens the app's raw WAV sounds and
// keeps their position by the clock. Nothing is heard.
using System;
using System.IO;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.OS;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        readonly Phone phone;
        int position, generation;
        DateTime started;
        bool playing;
        Timer timer;

        MediaPlayer(Phone phone, string path)
        {
            this.phone = phone;
            // A WAV header gives the bytes a second at byte 28 and the length of the data at byte 40.
            var header = new byte[44];
            using (var file = File.OpenRead(path))
            {
                file.ReadExactly(header);
            }
            Duration = (int)(BitConverter.ToUInt32(header, 40) * 1000L / BitConverter.ToInt32(header, 28));
        }

        /// <summary>Raised on the main queue when the end is reached.</summary>
        public event EventHandler Completion;

        public bool Looping { get; set; }
        public int Duration { get; }
        public bool IsPlaying => playing;
        public int CurrentPosition => playing ? Math.Min(Duration, position + (int)(DateTime.UtcNow - started).TotalMilliseconds) : position;

        /// <summary>Null when the sound cannot be opened, as on Android.</summary>
        public static MediaPlayer Create(Context context, int resid)
        {
            try
            {
                return new MediaPlayer(context.Phone, context.Phone.File("raw", context.Phone.Name(resid, "raw"), ".wav"));
            }
            catch (Resources.NotFoundException)
            {
                return null;
            }
        }

        /// <summary>Started again after the end, it plays from the start.</summary>
        public void Start()
        {
            position = position >= Duration ? 0 : position;
            playing = true;
            Schedule();
        }

        public void Pause()
        {
            position = CurrentPosition;
            playing = false;
            Schedule();
        }

        public void Stop() => Pause();

        public void Release() => Pause();

        public void SeekTo(int msec)
        {
            position = Math.Clamp(msec, 0, Duration);
            Schedule();
        }

        public void SetWakeMode(Context context, WakeLockFlags mode) => phone.Require("android.permission.WAKE_LOCK");

        /// <summary>Restarts the clock and, while playing, waits for the end.</summary>
        void Schedule()
        {
            started = DateTime.UtcNow;
            timer?.Dispose();
            int current = ++generation;
            if (playing)
            {
                timer = new Timer(_ => phone.Post(() => End(current)), null, Duration - position, Timeout.Infinite);
            }
        }

        void End(int scheduled)
        {
            if (scheduled != generation || !playing)
            {
                return;
            }
            position = Duration;
            playing = false;
            if (Looping)
            {
                Start();
            }
            else
            {
                Completion?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
