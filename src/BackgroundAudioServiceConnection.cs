using Android.Content;
using Android.OS;

namespace AnimalSounds
{
    /// <summary>
    /// Hands the bound BackgroundAudioService to MainActivity, and takes it back when the
    /// connection is lost.
    /// </summary>
    class BackgroundAudioServiceConnection : Java.Lang.Object, IServiceConnection
    {
        MainActivity mainActivity;

        public BackgroundAudioServiceConnection(MainActivity mainActivity)
        {
            this.mainActivity = mainActivity;
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            mainActivity.backgroundAudioService = ((BackgroundAudioService.BackgroundAudioServiceBinder)service).GetBackgroundAudioService();
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            mainActivity.backgroundAudioService = null;
        }
    }
}
