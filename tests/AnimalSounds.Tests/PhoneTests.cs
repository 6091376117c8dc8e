/*
 * Holds the helpers the other test classes import (Start, Service, Rows) and tests the intro
 * screen, playing a row, favourites and Turkish names. Every test works on a new Phone, but all
 * tests share one data directory, the statically reached favourites and the current culture, so
 * parallel runs are switched off for the assembly.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android;
using AnimalSounds.Database;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AnimalSounds.Tests
{
    /// <summary>The app's jobs, run on the stand-in phone as a user types them.</summary>
    public class PhoneTests
    {
        /// <summary>
        /// Created once per test run and given to every phone, so data one test saves is still
        /// there for the next.
        /// </summary>
        static readonly string dataDirectory = Directory.CreateTempSubdirectory().FullName;

        /// <summary>The app launched with no favourites, and the intro button tapped unless null.</summary>
        internal static Phone Start(string button = "btnAnimals", string language = "en")
        {
            var phone = new Phone(typeof(Resource).Assembly, language, dataDirectory);
            // Favourites are cleared through the static FavoriteManager before Launch, so each
            // test starts with no starred animals whatever an earlier test left.
            foreach (Song favorite in FavoriteManager.GetFavorites())
            {
                FavoriteManager.DeleteFavorite(favorite.imageId);
            }
            phone.Launch();
            if (button != null)
            {
                phone.Do("tap " + button);
            }
            return phone;
        }

        /// <summary>
        /// Throws InvalidCastException when the top activity is not a MainActivity, as on the intro
        /// screen.
        /// </summary>
        internal static BackgroundAudioService Service(Phone phone) => ((MainActivity)phone.Top).backgroundAudioService;

        internal static string[] Rows(Phone phone) => phone.Screen().Split('\n').Where(l => l.StartsWith("  row ")).ToArray();

        /// <summary>
        /// A row without a textViewName entry yields an empty string, because the failed match has
        /// an empty group.
        /// </summary>
        static string[] Names(Phone phone) => Rows(phone).Select(r => Regex.Match(r, "textViewName: (\\w+)").Groups[1].Value).ToArray();

        [Fact]
        public void IntroOpensTheFiftyAnimalsWithPicturesAndNames()
        {
            var phone = Start(null);
            Assert.Equal("== Animal Sounds ==\n  btnAnimals: Animals\n  btnFavorites: Favorites", phone.Screen());

            phone.Do("tap btnAnimals");

            Assert.IsType<MainActivity>(phone.Top);
            Assert.Equal(50, Rows(phone).Length);
            Assert.Equal("  row 3: imageView_logo: ayi, imageView_favorite: star_32, textViewName: Bear", Rows(phone)[3]);
        }

        [Fact]
        public void TappingARowPlaysItAndMovesThePlayMarkerToIt()
        {
            var phone = Start();

            phone.Do("item 3");
            Assert.True(Service(phone).IsMediaPlayerPlaying());
            Assert.EndsWith("imageView_play: sound_32", Rows(phone)[3]);

            phone.Do("item 5");
            Assert.DoesNotContain("sound_32", Rows(phone)[3]);
            Assert.EndsWith("imageView_play: sound_32", Rows(phone)[5]);
        }

        [Fact]
        public void StarredAnimalsAreTheFavoritesUntilTheLastIsUnstarred()
        {
            var phone = Start();
            phone.Do("tap imageView_favorite 3");
            phone.Do("tap imageView_favorite 7");
            // Rows 3 and 7 are Bear and Camel, which the favourites list below then shows in that
            // order.
            Assert.Contains("imageView_favorite: star_sari_32", Rows(phone)[3]);

            phone.Do("back");
            phone.Do("tap btnFavorites");
            Assert.Equal(new[] { "Bear", "Camel" }, Names(phone));

            // Unstarring row 0, Bear, takes it off the favourites list at once; removing the last
            // one then brings up the empty-list text.
            phone.Do("tap imageView_favorite 0");
            Assert.Equal(new[] { "Camel" }, Names(phone));
            Assert.DoesNotContain("textViewNoFavorites", phone.Screen());

            phone.Do("tap imageView_favorite 0");
            Assert.Empty(Rows(phone));
            Assert.Contains("textViewNoFavorites: No favorites yet.", phone.Screen());
        }

        [Fact]
        public void TurkishPhoneShowsTurkishNamesWithTheEnglishBelow()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                var phone = Start(language: "tr");

                Assert.Contains("textViewName: Ayı, textViewNameOther: Bear", Rows(phone)[3]);
            }
            finally
            {
                // Restored in finally so that a failing assertion cannot leave the Turkish culture
                // set for later tests.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
