/*
 * Stores favorite songs in a single-table SQLite file, identified by image ID. The constructor
 * creates the file and the Favorites table only when the path does not exist yet. Every later
 * operation assigns a fresh connection to the shared field, runs its statement and closes it, all
 * under one static lock so calls do not interleave. Save2Favorites reads the whole table through
 * GetFavorites to reject duplicates before it inserts. That nested call takes the same lock again,
 * which C# monitors allow on the same thread. Rows come back as Songs that carry only id and
 * imageId.
 */
using AnimalSounds;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace AnimalSounds.Database
{
    class FavoriteDatabase
    {
        // Variables
        public SqliteConnection connection;
        public string path;
        /// <summary>
        /// Static, so every FavoriteDatabase instance in the process shares this one lock.
        /// </summary>
        static object locker = new object();
        
        // Constructor
        internal FavoriteDatabase(string databasePath)
        {
            // Variables
            path = databasePath;

            // Control
            if (!File.Exists(path))
            {
                // Opening creates the SQLite file when it is absent, which is why the existence
                // check has to come first.
                connection = new SqliteConnection("Data Source=" + path);

                connection.Open();

                // An existing file is taken to hold the table already. _id INTEGER PRIMARY KEY is
                // SQLite's rowid alias, so inserts that leave it out get the next id.
                var commands = new[] {
                    "CREATE TABLE [Favorites] (_id INTEGER PRIMARY KEY ASC, ImageId NTEXT);"
                };

                foreach (var command in commands)
                {
                    using (var c = connection.CreateCommand())
                    {
                        c.CommandText = command;
                        c.ExecuteNonQuery();
                    }
                }

                // Close the connection to release the channel
                connection.Close();
            }
        }

        // Get Operations
        internal IEnumerable<Song> GetFavorites()
        {
            // Variables
            List<Song> list = new List<Song>();

            // Control
            lock (locker)
            {
                // Create the SqliteConnection Pipe using the specified path
                connection = new SqliteConnection("Data Source=" + path);

                // Open connection channel
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT [_id], [ImageId] FROM [Favorites]";
                    // All rows are read before the connection is closed below.
                    SqliteDataReader reader = command.ExecuteReader();

                    // Go to FirstField until to End
                    while (reader.Read())
                    {
                        list.Add(this.Convert2Song(reader));
                    }
                }

                // Close the connection to release the channel
                connection.Close();
            }

            return list;
        }

        // Convert to Object Operations
        private Song Convert2Song(SqliteDataReader reader)
        {
            // Convert.ToInt32 narrows SQLite's 64-bit integer column value.
            var id = System.Convert.ToInt32(reader["_id"]);
            var imageId = reader["ImageId"].ToString();

            return new Song(id, imageId);
        }

        // Save Operations
        internal int Save2Favorites(Song song)
        {
            // Variables
            int result = 0;

            // Control
            lock (locker)
            {
                bool isExists = false;
                // A song with a nonzero id gives 0 and writes nothing; only id 0 goes on to the
                // duplicate check.
                if (song.id != 0)
                {
                    result = 0;
                }
                else
                {
                    // Get currently Favorites
                    List<Song> favList = (List<Song>)GetFavorites();

                    if (favList != null && favList.Count != 0)
                    {
                        // Control one by one
                        foreach (Song favSong in favList)
                        {
                            // Match (Song find in Favorites Table)
                            if (favSong.imageId.Equals(song.imageId))
                            {
                                result = 0;
                                isExists = true;
                                break;
                            }
                        }
                    }


                    if (!isExists)
                    {
                        // Create the SqliteConnection Pipe using the specified path
                        connection = new SqliteConnection("Data Source=" + path);
                        connection.Open();

                        using (var command = connection.CreateCommand())
                        {
                            // The ? placeholder is bound by position to the single parameter added
                            // on the next line.
                            command.CommandText = "INSERT INTO [Favorites] ([ImageId]) VALUES (?)";
                            command.Parameters.Add(new SqliteParameter(DbType.String) { Value = song.imageId });
                            // Rows affected, so a successful insert gives 1. Callers therefore see
                            // 1 for saved and 0 for skipped or rejected.
                            result = command.ExecuteNonQuery();
                        }

                        // Close the connection to release the channel
                        connection.Close();
                    }
                }
            }

            return result;
        }

        // Delete Operations
        internal int DeleteFavorite(string imageID)
        {
            // Removes every row with this image ID and returns how many were removed, or 0 when
            // none matched.
            lock (locker)
            {
                // Create the SqliteConnection Pipe using the specified path
                connection = new SqliteConnection("Data Source=" + path);

                // Open connection channel
                connection.Open();

                int result;
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "DELETE FROM [Favorites] WHERE [ImageId] = ?;";
                    command.Parameters.Add(new SqliteParameter(DbType.String) { Value = imageID });
                    result = command.ExecuteNonQuery();
                }

                // Close the connection to release the channel
                connection.Close();

                return result;
            }
        }
    }
}
