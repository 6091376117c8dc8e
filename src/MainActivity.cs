/*
 * Loads the sound catalogue from the songs.json asset, cuts it down to the stored favourites when
 * the intent asks for them, and shows it in a list whose rows play through a bound
 * BackgroundAudioService. Row taps, the player buttons, the completion handler and a once-a-second
 * timer all act on the service's current media player and on currentSong. The isPlaying and
 * isRepeat flags of currentSong are set here before NotifyDataSetChanged has the adapter redraw
 * the rows. The service field is filled by BackgroundAudioServiceConnection once the binding
 * connects, and cleared when it drops; UpdateSeekBar skips its work while the service or its
 * player is null. OnDestroy stops the timer and then unbinds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AnimalSounds.Ad;
using AnimalSounds.Database;
using Newtonsoft.Json;

namespace AnimalSounds
{
    /// <summary>
    /// Lists the catalogue, or only the favourites when IntroActivity's listType extra asks for
    /// them. A tapped row plays through the bound BackgroundAudioService.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/icon")]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Internal so BackgroundAudioServiceConnection can set it on connect and clear it on
        /// disconnect; it stays null until the first connection arrives.
        /// </summary>
        internal BackgroundAudioService backgroundAudioService;
        BackgroundAudioServiceConnection backgroundAudioServiceConnection;
        InterstitialAdOperation interstitialAdOperation;
        Util util = new Util();

        List<Song> songList;
        SongListAdapter songListAdapter;
        Song currentSong;
        bool showFavorites;
        /// <summary>
        /// Written by PauseMediaPlayer and read by ResumeMediaPlayer, so it only means something
        /// between a pause and the next resume.
        /// </summary>
        bool wasPlaying;
        /// <summary>
        /// Player-wide repeat setting; PlaySong copies it onto each song it starts, and
        /// ImageButtonRepeat_Click copies it onto the song already playing.
        /// </summary>
        bool isRepeat;
        bool isShuffle;
        Random random = new Random();
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why its handler
        /// passes UpdateSeekBar through RunOnUiThread before any view is touched.
        /// </summary>
        System.Timers.Timer seekBarTimer;

        ListView songListView;
        TextView textViewNoFavorites, textViewCurrentDuration, textViewTotalDuration;
        SeekBar seekBar;
        ImageButton imageButtonStartPause, imageButtonNext, imageButtonPrevious, imageButtonRepeat, imageButtonShuffle;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Main);
            Util.CheckActivityOrientation(this);
            TitleFormatted = Html.FromHtml(util.GetHtmlText(GetString(Resource.String.ApplicationNameTitle), GetString(Resource.String.ApplicationNameSubtitle)));
            // A missing extra gives null, which differs from the favourites constant, so the full
            // catalogue is shown by default.
            showFavorites = Intent.GetStringExtra(IntroActivity.IntentPutListType) == IntroActivity.IntentPutListTypeShowFavorites;

            songListView = FindViewById<ListView>(Resource.Id.songListView);
            textViewNoFavorites = FindViewById<TextView>(Resource.Id.textViewNoFavorites);
            textViewCurrentDuration = FindViewById<TextView>(Resource.Id.textViewCurrentDuration);
            textViewTotalDuration = FindViewById<TextView>(Resource.Id.textViewTotalDuration);
            seekBar = FindViewById<SeekBar>(Resource.Id.seekBar);
            imageButtonStartPause = FindViewById<ImageButton>(Resource.Id.imageButtonStartPause);
            imageButtonNext = FindViewById<ImageButton>(Resource.Id.imageButtonNext);
            imageButtonPrevious = FindViewById<ImageButton>(Resource.Id.imageButtonPrevious);
            imageButtonRepeat = FindViewById<ImageButton>(Resource.Id.imageButtonRepeat);
            imageButtonShuffle = FindViewById<ImageButton>(Resource.Id.imageButtonShuffle);

            // Catalogue
            using (StreamReader reader = new StreamReader(Assets.Open("songs.json")))
            {
                // This list object is handed to the adapter and later filtered in place by
                // RefreshListViewForFavoritesScreen, never replaced.
                songList = JsonConvert.DeserializeObject<List<Song>>(reader.ReadToEnd());
            }
            songListAdapter = new SongListAdapter(this, songList, showFavorites);
            if (showFavorites)
            {
                // Runs after the adapter is built because the refresh calls
                // songListAdapter.NotifyDataSetChanged, which would meet a null adapter any
                // earlier.
                RefreshListViewForFavoritesScreen();
            }
            songListView.Adapter = songListAdapter;
            songListView.ItemClick += SongListView_ItemClick;

            // Player
            imageButtonStartPause.Click += ImageButtonStartPause_Click;
            // Next and previous share PlayNext and differ only in the step, +1 or -1.
            imageButtonNext.Click += (sender, e) => PlayNext(1);
            imageButtonPrevious.Click += (sender, e) => PlayNext(-1);
            imageButtonRepeat.Click += ImageButtonRepeat_Click;
            imageButtonShuffle.Click += ImageButtonShuffle_Click;
            seekBar.ProgressChanged += SeekBar_ProgressChanged;

            // Ads
            AdView adView = AdOperations.GetInstance(this).BuildAdView(this, AdOperations.BANNER_ID_MAIN_ACTIVITY);
            // BuildAdView can return null, in which case the bottom layout gets no banner.
            if (adView != null)
            {
                FindViewById<LinearLayout>(Resource.Id.linearLayoutBottomAll).AddView(adView);
            }
            interstitialAdOperation = new InterstitialAdOperation(this);

            backgroundAudioServiceConnection = new BackgroundAudioServiceConnection(this);
            // AutoCreate creates the service if it is not running; the service object itself
            // arrives through the connection's OnServiceConnected.
            BindService(new Intent(this, typeof(BackgroundAudioService)), backgroundAudioServiceConnection, Bind.AutoCreate);

            seekBarTimer = new System.Timers.Timer(1000);
            seekBarTimer.Elapsed += (sender, e) => RunOnUiThread(UpdateSeekBar);
            seekBarTimer.Start();
        }

        protected override void OnDestroy()
        {
            // Stopping the timer first ends the ticks that would otherwise keep calling
            // UpdateSeekBar on this activity after it is destroyed.
            seekBarTimer.Stop();
            UnbindService(backgroundAudioServiceConnection);
            base.OnDestroy();
        }

        /// <summary>
        /// Keeps only the songs that are still favourites, and shows the no-favourites text when
        /// none are left.
        /// </summary>
        internal void RefreshListViewForFavoritesScreen()
        {
            // Favourites are matched by imageId, so songs sharing an imageId stay or go together.
            List<string> favorites = FavoriteManager.GetFavorites().Select(favorite => favorite.imageId).ToList();
            // Example: favourites holding only the cat's imageId and a list of cat and dog leave
            // just cat; a song removed here is gone from songList for the rest of this activity.
            songList.RemoveAll(song => !favorites.Contains(song.imageId));
            songListAdapter.NotifyDataSetChanged();
            textViewNoFavorites.Visibility = songList.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu, menu);
            return true;
        }

        /// <summary>
        /// Tell a friend shares the app's description through a chooser; send feedback mails the
        /// developer.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.tellAFriend)
            {
                Intent intent = new Intent(Intent.ActionSend);
                intent.SetType("text/plain");
                intent.PutExtra(Intent.ExtraSubject, GetString(Resource.String.shareSubject));
                intent.PutExtra(Intent.ExtraText, GetString(Resource.String.applicationShortDescription));
                StartActivity(Intent.CreateChooser(intent, GetString(Resource.String.menuItemTellAFriend)));
                return true;
            }
            if (item.ItemId == Resource.Id.sendFeedback)
            {
                Intent intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:" + GetString(Resource.String.developerEmail)));
                intent.PutExtra(Intent.ExtraSubject, GetString(Resource.String.sendFeedbackSubject));
                StartActivity(intent);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        void SongListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The interstitial is requested on every row tap, before playback starts; whether an
            // ad appears is decided inside InterstitialAdOperation.
            interstitialAdOperation.ShowInterstitialAd();
            PlaySong(e.Position);
        }

        /// <summary>
        /// Stops what plays and plays the row at position, wrapped around the ends of the list.
        /// </summary>
        void PlaySong(int position)
        {
            // An empty list, as on a favourites screen with none, returns early; this also keeps
            // the modulo below from dividing by zero.
            if (songList.Count == 0)
            {
                return;
            }

            // The previous sound is stopped before the service creates a player for the new one.
            backgroundAudioService.StopMediaPlayer();
            if (currentSong != null)
            {
                // The previous song's flags are cleared so its row loses its playing and repeat
                // markers at the next redraw.
                currentSong.isPlaying = false;
                currentSong.isRepeat = false;
            }

            // Adding Count before the modulo wraps one step past either end: with 5 rows, -1 gives
            // (-1+5)%5 = 4 and 5 gives 10%5 = 0. The callers here never pass less than -1.
            currentSong = songList[(position + songList.Count) % songList.Count];
            currentSong.isRepeat = isRepeat;
            backgroundAudioService.CreateMediaPlayer(this, currentSong);
            // Each new player gets its own Completion subscription, so the end of whichever song
            // plays reaches MediaPlayer_Completion.
            backgroundAudioService.GetMediaPlayer().Completion += MediaPlayer_Completion;
            backgroundAudioService.StartMediaPlayer();
            ShowPlaying(true);
        }

        /// <summary>
        /// Plays the row step away from the one that plays or, with shuffle on, any other row.
        /// </summary>
        void PlayNext(int step)
        {
            // IndexOf gives -1 when nothing has played yet, or when the playing song is no longer
            // in the list.
            int position = songList.IndexOf(currentSong);
            if (position < 0 && step < 0)
            {
                // With no row playing, next starts from the first row and previous from the last.
                position = 0;
            }
            // Shuffle moves 1 to Count-1 rows ahead, so after wrapping it never picks the row that
            // plays: with 4 rows at row 2, offsets 1 to 3 give rows 3, 0 and 1. With one row it
            // steps normally instead.
            if (isShuffle && songList.Count > 1)
            {
                PlaySong(position + 1 + random.Next(songList.Count - 1));
            }
            else
            {
                PlaySong(position + step);
            }
        }

        void ShowPlaying(bool isPlaying)
        {
            // Callers reach this only after PlaySong has set currentSong, so it is not null here.
            currentSong.isPlaying = isPlaying;
            imageButtonStartPause.SetImageResource(isPlaying ? Resource.Drawable.pause_mavi : Resource.Drawable.play);
            songListAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Pauses what plays, starts again what is paused, or plays the first row when nothing
        /// was played yet.
        /// </summary>
        void ImageButtonStartPause_Click(object sender, EventArgs e)
        {
            if (currentSong == null)
            {
                PlaySong(0);
            }
            else if (backgroundAudioService.IsMediaPlayerPlaying())
            {
                backgroundAudioService.PauseMediaPlayer();
                ShowPlaying(false);
            }
            else
            {
                backgroundAudioService.StartMediaPlayer();
                ShowPlaying(true);
            }
        }

        void ImageButtonRepeat_Click(object sender, EventArgs e)
        {
            isRepeat = !isRepeat;
            imageButtonRepeat.SetImageResource(isRepeat ? Resource.Drawable.repeat_48 : Resource.Drawable.repeat_48_gray);
            Toast.MakeText(this, isRepeat ? Resource.String.repeatOn : Resource.String.repeatOff, ToastLength.Short).Show();
            // Applies the new setting to the song already playing; songs started later get it in
            // PlaySong.
            if (currentSong != null)
            {
                currentSong.isRepeat = isRepeat;
                songListAdapter.NotifyDataSetChanged();
            }
        }

        void ImageButtonShuffle_Click(object sender, EventArgs e)
        {
            // Shuffle only changes how PlayNext picks the next row; the song playing is left
            // alone.
            isShuffle = !isShuffle;
            imageButtonShuffle.SetImageResource(isShuffle ? Resource.Drawable.shuffle_48 : Resource.Drawable.shuffle_48_gray);
            Toast.MakeText(this, isShuffle ? Resource.String.shuffle : Resource.String.sorted, ToastLength.Short).Show();
        }

        /// <summary>
        /// With repeat on the sound plays again from the start; otherwise its row loses the play
        /// marker.
        /// </summary>
        void MediaPlayer_Completion(object sender, EventArgs e)
        {
            // isRepeat is read when the sound ends, so toggling repeat during playback decides
            // what happens at that end.
            if (isRepeat)
            {
                backgroundAudioService.StartMediaPlayer();
            }
            else
            {
                ShowPlaying(false);
            }
        }

        void UpdateSeekBar()
        {
            // The service is null until the binding connects, and its player is null until a song
            // has been played; either way there is nothing to show.
            if (backgroundAudioService?.GetMediaPlayer() == null)
            {
                return;
            }
            int current = backgroundAudioService.GetMediaPlayerCurrentPosition();
            int total = backgroundAudioService.GetMediaPlayerDuration();
            seekBar.Progress = util.GetProgressPercentage(current, total);
            textViewCurrentDuration.Text = util.MilliSecondsToTimer(current);
            textViewTotalDuration.Text = util.MilliSecondsToTimer(total);
        }

        void SeekBar_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            // FromUser separates a drag from the timer setting Progress in UpdateSeekBar, which
            // would otherwise seek the sound on every tick.
            if (e.FromUser && backgroundAudioService.GetMediaPlayer() != null)
            {
                // Progress scales the duration: 8000 ms at progress 25 of a Max of 100 seeks to
                // 8000 * 25 / 100 = 2000 ms; multiplying first keeps integer division from
                // rounding the fraction to zero.
                backgroundAudioService.SeekTo(backgroundAudioService.GetMediaPlayerDuration() * e.Progress / seekBar.Max);
            }
        }

        /// <summary>
        /// Pauses the sound that plays; ResumeMediaPlayer starts it again only if it was playing.
        /// </summary>
        internal void PauseMediaPlayer()
        {
            // The null check short-circuits, so IsMediaPlayerPlaying is only asked when a player
            // exists; with none, wasPlaying is false.
            wasPlaying = backgroundAudioService.GetMediaPlayer() != null && backgroundAudioService.IsMediaPlayerPlaying();
            backgroundAudioService.PauseMediaPlayer();
        }

        internal void ResumeMediaPlayer()
        {
            // A sound that was already paused or finished before PauseMediaPlayer stays silent
            // here.
            if (wasPlaying)
            {
                backgroundAudioService.StartMediaPlayer();
            }
        }
    }
}
