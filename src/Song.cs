/*
 * A sound entry with names in eight languages, an image ID and two display flags, both false when
 * created. It derives from Java.Lang.Object and implements Java.IO.ISerializable so it can pass to
 * Java APIs such as a View Tag. Json.NET uses the full constructor. The two-argument one builds
 * the id-and-imageId records read from the favorites table and leaves every name null.
 */
using Java.IO;

namespace AnimalSounds
{
    public class Song : Java.Lang.Object, ISerializable
    {
        // Variables
        public int id { get; set; }

        public string nameTr { get; set; }
        public string nameEn { get; set; }
        public string nameEs { get; set; }
        public string namePt { get; set; }
        public string nameFr { get; set; }
        public string nameDe { get; set; }
        public string nameIt { get; set; }
        public string nameRu { get; set; }

        /// <summary>
        /// Compared to find favorites, and resolved as a drawable resource name by SongListAdapter.
        /// </summary>
        public string imageId { get; set; }

        public bool isRepeat { get; set; }
        public bool isPlaying { get; set; }
        
        // Database Constructor 
        [Newtonsoft.Json.JsonConstructor]
        public Song(int id, string nameTr, string nameEn, string nameEs, string namePt, string nameFr, string nameDe, string nameIt, string nameRu, string imageId)
        {
            this.id = id;
            this.nameTr = nameTr;
            this.nameEn = nameEn;
            this.nameEs = nameEs;
            this.namePt = namePt;
            this.nameFr = nameFr;
            this.nameDe = nameDe;
            this.nameIt = nameIt;
            this.nameRu = nameRu;
            this.imageId = imageId;
            this.isRepeat = false;
            this.isPlaying = false;
        }
        
        // Favorite Constructor
        public Song(int id, string imageId)
        {
            this.id = id;
            this.imageId = imageId;
            this.isRepeat = false;
            this.isPlaying = false;
        }
    }
}
