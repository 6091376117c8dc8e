/*
 * Public static front for favorites that forwards to the internal FavoriteDatabaseManager.
 */
using System.Collections.Generic;

namespace AnimalSounds.Database
{
    public static class FavoriteManager
    {
        // Constructor
        static FavoriteManager()
        {
        }


        //**********************************
        // Favorite Operations
        //**********************************

        public static IList<Song> GetFavorites()
        {
            // Each call reads the whole table again and copies it into a new list. Callers may
            // change that list without touching stored data.
            return new List<Song>(FavoriteDatabaseManager.GetFavorites());
        }

        public static int Save2Favorites(Song song)
        {
            return FavoriteDatabaseManager.Save2Favorites(song);
        }

        public static int DeleteFavorite(string imageID)
        {
            return FavoriteDatabaseManager.DeleteFavorite(imageID);
        }
    }
}
