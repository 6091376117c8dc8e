using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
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
        internal BackgroundAudioService backgroundAudioService;
        BackgroundAudioServiceConnection backgroundAudioServiceConnection;
        Util util = new Util();

        List<Song> songList;
        SongListAdapter songListAdapter;
        Song currentSong;
        bool showFavorites;
        bool wasPlaying;

        ListView songListView;
        TextView textViewNoFavorites;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Main);
            Util.CheckActivityOrientation(this);
            TitleFormatted = Html.FromHtml(util.GetHtmlText(GetString(Resource.String.ApplicationNameTitle), GetString(Resource.String.ApplicationNameSubtitle)));
            showFavorites = Intent.GetStringExtra(IntroActivity.IntentPutListType) == IntroActivity.IntentPutListTypeShowFavorites;

            songListView = FindViewById<ListView>(Resource.Id.songListView);
            textViewNoFavorites = FindViewById<TextView>(Resource.Id.textViewNoFavorites);

            // Catalogue
            using (StreamReader reader = new StreamReader(Assets.Open("songs.json")))
            {
                songList = JsonConvert.DeserializeObject<List<Song>>(reader.ReadToEnd());
            }
            songListAdapter = new SongListAdapter(this, songList, showFavorites);
            if (showFavorites)
            {
                RefreshListViewForFavoritesScreen();
            }
            songListView.Adapter = songListAdapter;
            songListView.ItemClick += SongListView_ItemClick;

            backgroundAudioServiceConnection = new BackgroundAudioServiceConnection(this);
            BindService(new Intent(this, typeof(BackgroundAudioService)), backgroundAudioServiceConnection, Bind.AutoCreate);
        }

        protected override void OnDestroy()
        {
            UnbindService(backgroundAudioServiceConnection);
            base.OnDestroy();
        }

        /// <summary>
        /// Keeps only the songs that are still favourites, and shows the no-favourites text when
        /// none are left.
        /// </summary>
        internal void RefreshListViewForFavoritesScreen()
        {
            List<string> favorites = FavoriteManager.GetFavorites().Select(favorite => favorite.imageId).ToList();
            songList.RemoveAll(song => !favorites.Contains(song.imageId));
            songListAdapter.NotifyDataSetChanged();
            textViewNoFavorites.Visibility = songList.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        void SongListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            PlaySong(e.Position);
        }

        /// <summary>
        /// Stops what plays and plays the row at position, wrapped around the ends of the list.
        /// </summary>
        void PlaySong(int position)
        {
            if (songList.Count == 0)
            {
                return;
            }

            backgroundAudioService.StopMediaPlayer();
            if (currentSong != null)
            {
                currentSong.isPlaying = false;
            }

            currentSong = songList[(position + songList.Count) % songList.Count];
            backgroundAudioService.CreateMediaPlayer(this, currentSong);
            backgroundAudioService.StartMediaPlayer();
            ShowPlaying(true);
        }

        void ShowPlaying(bool isPlaying)
        {
            currentSong.isPlaying = isPlaying;
            songListAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Pauses the sound that plays; ResumeMediaPlayer starts it again only if it was playing.
        /// </summary>
        internal void PauseMediaPlayer()
        {
            wasPlaying = backgroundAudioService.GetMediaPlayer() != null && backgroundAudioService.IsMediaPlayerPlaying();
            backgroundAudioService.PauseMediaPlayer();
        }

        internal void ResumeMediaPlayer()
        {
            if (wasPlaying)
            {
                backgroundAudioService.StartMediaPlayer();
            }
        }
    }
}
