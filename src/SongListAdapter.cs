/*
 * Feeds a ListView with one row per Song. GetView inflates a row only when no recycled view is
 * given and caches the row's child views in a MyViewHolder on the Tag. It then fills the image,
 * the name in the resource language, an optional English name, the repeat and play indicators, and
 * a star. The star shows whether the song's imageId is in the favorites table. Tapping the star
 * toggles the favorite in the database and redraws the list. On the favorites screen, removing a
 * favorite also asks MainActivity to refresh. Images load asynchronously, and requestedImages
 * keeps a late bitmap off a row that has since been reused.
 */
using System.Collections.Generic;
using AnimalSounds.Database;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Color = Android.Graphics.Color;

namespace AnimalSounds
{
    class SongListAdapter : BaseAdapter
    {
        List<Song> songList;
        Activity activity;
        /// <summary>
        /// True on the favorites screen, where removing a favorite also triggers the MainActivity
        /// refresh.
        /// </summary>
        bool showFavorites;
        private LargeBitmapOperations largeBitmapOperations;
        // The image each row view asked for last, so a late load for a recycled row is dropped.
        Dictionary<ImageView, int> requestedImages = new Dictionary<ImageView, int>();

        /// <summary>
        /// Cleared in the constructor when the language is en, so English users see a single name.
        /// </summary>
        bool showNameEng = true;
        string language = "en";

        public SongListAdapter(Activity activity, List<Song> songList, bool showFavorites)
        {
            this.activity = activity;
            this.songList = songList;
            this.showFavorites = showFavorites;
            
            this.largeBitmapOperations = new LargeBitmapOperations();

            // Read from a localized string resource, so the value follows the resource locale the
            // app picks.
            this.language = activity.GetText(Resource.String.language);

            if (this.language == "en")
            {
                this.showNameEng = false;
            }
        }

        public override int Count
        {
            get { return songList.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return songList[position];
        }

        public override long GetItemId(int position)
        {
            // The position doubles as the ID, so IDs change when the list changes.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            MyViewHolder holder = null;

            // Only new rows are inflated and have their child views looked up. Recycled rows reuse
            // the holder from their Tag.
            if (convertView == null)
            {
                convertView = (activity.ApplicationContext.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.SongListItem, null);

                holder = new MyViewHolder();

                holder.imageView = convertView.FindViewById<ImageView>(Resource.Id.imageView_logo);
                holder.imageViewRepeat = convertView.FindViewById<ImageView>(Resource.Id.imageView_repeat);
                holder.imageViewFavorite = convertView.FindViewById<ImageView>(Resource.Id.imageView_favorite);
                holder.imageViewPlay = convertView.FindViewById<ImageView>(Resource.Id.imageView_play);
                holder.textViewName = convertView.FindViewById<TextView>(Resource.Id.textViewName);
                holder.textViewNameOther = convertView.FindViewById<TextView>(Resource.Id.textViewNameOther);

                convertView.Tag = holder;
            }
            else
            {
                holder = (MyViewHolder)convertView.Tag;
            }

            Song song = songList[position];

            // Capacity Picture
            this.SetImageBitmap(holder.imageView, GetBackgroundResource(song.imageId));

            // Set Title and Others's Names
            holder.textViewName.SetText(GetName(song), TextView.BufferType.Normal);
            // Every field is set on each call, because a recycled row still shows the previous
            // song's values.
            holder.textViewName.SetTextColor(Color.DarkRed);
            
            // Empty when showNameEng is false.
            holder.textViewNameOther.SetText(GetNameEn(song), TextView.BufferType.Normal);
            holder.textViewNameOther.SetTextColor(Color.SteelBlue);

            // Repeat Option
            if (song.isRepeat)
            {
                holder.imageViewRepeat.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.imageViewRepeat.Visibility = ViewStates.Invisible;
            }

            // Play Animation
            if (song.isPlaying)
            {
                holder.imageViewPlay.Visibility = ViewStates.Visible;
                // Non-playing rows are set back to transparent so a recycled row does not keep the
                // highlight.
                convertView.SetBackgroundColor(Color.ParseColor("#B3E5FC"));
            }
            else
            {
                holder.imageViewPlay.Visibility = ViewStates.Invisible;
                convertView.SetBackgroundColor(Color.Transparent);
            }
            
            // Favorites Operations
            holder.imageViewFavorite.Tag = song;

            // Reads the full favorites table from the database for every row drawn.
            if (this.IsSongInFavList(song))
            {
                holder.imageViewFavorite.SetBackgroundResource(Resource.Drawable.star_sari_32);
            }
            else
            {
                holder.imageViewFavorite.SetBackgroundResource(Resource.Drawable.star_32);
            }

            // Recycled rows already have the handler, and this check keeps it from being attached
            // twice. The Tag set above tells the shared handler which song was tapped.
            if (!holder.imageViewFavorite.HasOnClickListeners)
            {
                holder.imageViewFavorite.Click += ImageViewFavorite_Click;
            }
            
            return convertView;
        }

        /// <summary>
        /// Any code not listed, including en, falls back to nameEn. For example, language de
        /// returns nameDe.
        /// </summary>
        string GetName(Song song)
        {
            if (this.language == "tr") return song.nameTr;
            if (this.language == "es") return song.nameEs;
            if (this.language == "pt") return song.namePt;
            if (this.language == "fr") return song.nameFr;
            if (this.language == "de") return song.nameDe;
            if (this.language == "it") return song.nameIt;
            if (this.language == "ru") return song.nameRu;

            return song.nameEn;
        }

        string GetNameEn(Song song)
        {
            if(this.showNameEng)
                return song.nameEn;

            return "";
        }
        
        bool IsSongInFavList(Song song)
        {
            // Matches on imageId alone, because stored favorites carry no names.
            foreach (var favorite in FavoriteManager.GetFavorites())
            {
                if (favorite.imageId == song.imageId)
                {
                    return true;
                }
            }

            return false;
        }

        void ImageViewFavorite_Click(object sender, System.EventArgs e)
        {
            // The tapped star carries its Song in Tag, set in GetView.
            Song song = (Song)((ImageView)sender).Tag;
            if (this.IsSongInFavList(song))
            {
                FavoriteManager.DeleteFavorite(song.imageId);
                if (showFavorites)
                {
                    ((MainActivity)this.activity).RefreshListViewForFavoritesScreen();
                }
            }
            else
            {
                FavoriteManager.Save2Favorites(song);
            }

            // Redraws the rows so the star switches between star_32 and star_sari_32.
            NotifyDataSetChanged();
        }

        int GetBackgroundResource(string imageID)
        {
            // Treats imageId as a drawable name. GetIdentifier returns 0 when no such drawable
            // exists.
            return this.activity.Resources.GetIdentifier(imageID, "drawable", this.activity.PackageName);
        }

        /// <summary>
        /// async void: the bitmap is set after GetView has returned. A recycled view only takes the
        /// image it asked for last, not a late one from an earlier row. The target size is 180x120.
        /// </summary>
        private async void SetImageBitmap(ImageView imageView, int resourceID)
        {
            // Recorded before the first await, so a later GetView for the same ImageView
            // overwrites it. Example: a row asks for image A, is reused for image B, and A
            // finishes later; the stored value is then B, so A is not set.
            requestedImages[imageView] = resourceID;
            BitmapFactory.Options options = await this.largeBitmapOperations.GetBitmapOptionsOfImage(this.activity.Resources, resourceID);
            using (Bitmap bitmap = await largeBitmapOperations.LoadScaledDownBitmapForDisplayAsync(activity.Resources, resourceID, options, 180, 120))
            {
                if (requestedImages[imageView] == resourceID)
                    imageView.SetImageBitmap(bitmap);
            }
        }
    }
}
