/*
 * Plays a single raw sound resource in an Android bound service so playback can continue outside
 * an activity. A client binds, takes the returned binder and calls GetBackgroundAudioService to
 * reach the service directly. It then calls CreateMediaPlayer before starting, pausing or seeking.
 * Unbinding or destroying the service stops and releases the player, and it must be created again
 * before further playback.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;

namespace AnimalSounds
{
    [Service]
    class BackgroundAudioService : Service
    {
        MediaPlayer mediaPlayer;
        BackgroundAudioServiceBinder binder;

        public override IBinder OnBind(Intent intent)
        {
            // Each bind builds a fresh binder wrapping this same service instance, so every client
            // ends up calling the same player.
            binder = new BackgroundAudioServiceBinder(this);
            return binder;
        }

        public override bool OnUnbind(Intent intent)
        {
            StopMediaPlayer();
            // Returning false tells the system not to call OnRebind when a client binds again
            // later.
            return false;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Sticky asks the system to restart the service after it is killed, though no player
            // exists until a client creates one.
            return StartCommandResult.Sticky;
        }

        public override void OnCreate()
        {
            base.OnCreate();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            StopMediaPlayer();
        }

        internal void CreateMediaPlayer(Context context, Song song)
        {
            // The raw resource is looked up by the name held in the song's imageId field within
            // this app's package.
            int resID = context.Resources.GetIdentifier(song.imageId, "raw", PackageName);
            mediaPlayer = MediaPlayer.Create(this, resID);
            mediaPlayer.Looping = false;
            // A partial wake lock keeps the CPU running during playback while the screen is off.
            mediaPlayer.SetWakeMode(this, WakeLockFlags.Partial);
        }

        internal bool StartMediaPlayer()
        {
            // Returns false when there is no player or it is already playing, so the caller can
            // tell whether this call began playback.
            if (mediaPlayer != null && !mediaPlayer.IsPlaying)
            {
                mediaPlayer.Start();
                return true;
            }
            else return false;
        }

        internal void PauseMediaPlayer()
        {
            if (mediaPlayer != null && mediaPlayer.IsPlaying)
            {
                mediaPlayer.Pause();
            }
        }

        internal bool StopMediaPlayer()
        {
            if (mediaPlayer != null)
            {
                mediaPlayer.Stop();
                // Release frees the player's native resources. Clearing the field makes later
                // Start, Pause and Stop calls no-ops until CreateMediaPlayer runs again.
                mediaPlayer.Release();
                mediaPlayer = null;
                return true;
            }
            return false;      
        }


        public MediaPlayer GetMediaPlayer()
        {
            return mediaPlayer;
        }

        /// <summary>
        /// These accessors use the player directly, so call them only between CreateMediaPlayer and
        /// StopMediaPlayer.
        /// </summary>
        public int GetMediaPlayerDuration()
        {
            return  mediaPlayer.Duration;
        }

        public int GetMediaPlayerCurrentPosition()
        {
            return mediaPlayer.CurrentPosition;
        }


        public bool IsMediaPlayerPlaying()
        {
            return mediaPlayer.IsPlaying;
        }


        public void SeekTo(int msec)
        {
            mediaPlayer.SeekTo(msec);
        }


        public class BackgroundAudioServiceBinder : Binder
        {
            BackgroundAudioService service;
            public BackgroundAudioServiceBinder(BackgroundAudioService service)
            {
                this.service = service;
            }

            public BackgroundAudioService GetBackgroundAudioService()
            {
                return service;
            }
        }
    }
}
