/*
 * Holds the child views of one list row. GetView looks them up once and stores them in the row's
 * Tag, which needs a Java.Lang.Object.
 */
using Android.Widget;
using Java.Lang;

namespace AnimalSounds
{
    class MyViewHolder : Object
    {
        // Variables
        public ImageView imageView { get; set; }
        public TextView textViewName { get; set; }
        public TextView textViewNameOther { get; set; }
        public ImageView imageViewFavorite { get; set; }
        public ImageView imageViewRepeat { get; set; }
        public ImageView imageViewPlay { get; set; }

        // Constructor
        public MyViewHolder()
        {
        }
    }
}
