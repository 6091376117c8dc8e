/*
 * Acts as the launcher screen with two buttons. Each button opens MainActivity with a "listType"
 * extra, set to "showAll" for the animals button and to "showFavorites" for the favorites button.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Util;
using Android.Content.PM;
using System;
using Android.Content;

namespace AnimalSounds
{
    [Activity(Label = "@string/ApplicationName", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Custom.Splash")]
    public class IntroActivity : Activity
    {
        /// <summary>
        /// This is the extra's key, and the two strings below are the only values these buttons
        /// send under it.
        /// </summary>
        internal static string IntentPutListType = "listType";
        internal static string IntentPutListTypeShowAll = "showAll";
        internal static string IntentPutListTypeShowFavorites = "showFavorites";

        Button btnAnimals, btnFavorites;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Portrait is fixed before the layout is inflated, so the intro screen never rotates.
            RequestedOrientation = ScreenOrientation.Portrait;
            SetContentView(Resource.Layout.Intro);

            btnAnimals = FindViewById<Button>(Resource.Id.btnAnimals);
            btnAnimals.Click += BtnAnimals_Click;

            btnFavorites = FindViewById<Button>(Resource.Id.btnFavorites);
            btnFavorites.Click += BtnFavorites_Click;

        }


        private void BtnAnimals_Click(object sender, System.EventArgs e)
        {
            // A new MainActivity is started on each click, with this activity left on the back
            // stack.
            Intent intent = new Intent(this, typeof(MainActivity));
            intent.PutExtra(IntentPutListType, IntentPutListTypeShowAll);
            StartActivity(intent);
        }

        private void BtnFavorites_Click(object sender, System.EventArgs e)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            intent.PutExtra(IntentPutListType, IntentPutListTypeShowFavorites);
            StartActivity(intent);
        }


        protected override void OnResume()
        {
            base.OnResume();
        }
    }
}
