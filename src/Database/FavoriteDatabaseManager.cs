/*
 * Keeps one FavoriteDatabase in a process-wide instance, built by the static constructor, and
 * forwards the three favorite operations to it. The static constructor runs before any static
 * member is first used. So the first call here opens or creates the database file in the Personal
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AnimalSounds.Database
{
    class FavoriteDatabaseManager
    {
        // Variables
        private FavoriteDatabase favoriteDatabase;
        protected static string databaseLocation;
        protected static FavoriteDatabaseManager favoriteDatabaseManager;


        // Constructor
        static FavoriteDatabaseManager()
        {
            favoriteDatabaseManager = new FavoriteDatabaseManager();
        }

        protected FavoriteDatabaseManager()
        {
            // Create database file if does not exist
            databaseLocation = DatabaseFilePath;
            this.favoriteDatabase = new FavoriteDatabase(databaseLocation);
        }

        public static string DatabaseFilePath
        {
            get
            {
                // The file name is fixed, so every run of the app reuses the same file.
                var sqliteFilename = "SilentAnimalSoundsFavoriteDatabase.db3";   

                // Documents folder
                string libraryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                return Path.Combine(libraryPath, sqliteFilename);
            }
        }

        // Operations
        public static IEnumerable<Song> GetFavorites()
        {
            return favoriteDatabaseManager.favoriteDatabase.GetFavorites();
        }

        public static int Save2Favorites(Song song)
        {
            return favoriteDatabaseManager.favoriteDatabase.Save2Favorites(song);
        }

        public static int DeleteFavorite(string imageID)
        {
            return favoriteDatabaseManager.favoriteDatabase.DeleteFavorite(imageID);
        }
    }
}
