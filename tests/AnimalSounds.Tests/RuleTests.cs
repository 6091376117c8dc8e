/*
 * Tests the favorites database, time and percentage formatting, and bitmap sample-size choice
 * against fixed expected values.
 */
using System.IO;
using System.Linq;
using Android.Graphics;
using AnimalSounds.Database;
using Xunit;

namespace AnimalSounds.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void FavoritesSkipDuplicatesAndSongsWithAnIdAndDeleteByImage()
        {
            // A new temporary directory per run means the database file always starts empty.
            var database = new FavoriteDatabase(Path.Combine(Directory.CreateTempSubdirectory().FullName, "favorites.db3"));

            Assert.Equal(1, database.Save2Favorites(new Song(0, "kedi")));
            // Saving the same image id again adds no row.
            Assert.Equal(0, database.Save2Favorites(new Song(0, "kedi")));
            Assert.Equal(0, database.Save2Favorites(new Song(5, "kopek")));
            Assert.Equal(new[] { "kedi" }, database.GetFavorites().Select(song => song.imageId));

            Assert.Equal(1, database.DeleteFavorite("kedi"));
            Assert.Equal(0, database.DeleteFavorite("kedi"));
            Assert.Empty(database.GetFavorites());
        }

        [Fact]
        public void TimesAndPercentagesAreInWholeSeconds()
        {
            var util = new Util();

            // 5999 ms truncates to 5 seconds rather than rounding to 6.
            Assert.Equal("00:05", util.MilliSecondsToTimer(5999));
            // 3665000 ms is 1 h 1 min 5 s; the hour shows without padding.
            Assert.Equal("1:01:05", util.MilliSecondsToTimer(3665000));
            Assert.Equal(50, util.GetProgressPercentage(2000, 4000));
            // Both times fall below one whole second, so the expected result is 0 rather than 55.
            Assert.Equal(0, util.GetProgressPercentage(500, 900));
        }

        [Fact]
        public void SampleSizeIsThePowerOfTwoThatKeepsBothSidesAboveTheRequest()
        {
            // Halving twice gives 500×375, still at least 400×300; a third halving would fall
            // below.
            Assert.Equal(4, LargeBitmapOperations.CalculateInSampleSize(new BitmapFactory.Options { OutWidth = 2000, OutHeight = 1500 }, 400, 300));
            Assert.Equal(2, LargeBitmapOperations.CalculateInSampleSize(new BitmapFactory.Options { OutWidth = 720, OutHeight = 480 }, 180, 120));
            Assert.Equal(1, LargeBitmapOperations.CalculateInSampleSize(new BitmapFactory.Options { OutWidth = 100, OutHeight = 100 }, 180, 120));
        }
    }
}
