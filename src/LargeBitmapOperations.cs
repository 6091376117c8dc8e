using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using System.Threading.Tasks;

namespace AnimalSounds
{
    public class LargeBitmapOperations
    {
        public async Task<BitmapFactory.Options> GetBitmapOptionsOfImage(Resources res, int resourceID)
        {
            BitmapFactory.Options options = new BitmapFactory.Options();

            // The inJustDecodeBounds property allows to decode only the bounds of the image, not the image itself. The options sent to the decoder will have only outHeight, outWidth and outMimeType set.
            // Otherwise we would create a bitmap which could cause us running out of memory.
            options.InJustDecodeBounds = true;
            // With InJustDecodeBounds set, only OutWidth, OutHeight and OutMimeType are filled in.
            await BitmapFactory.DecodeResourceAsync(res, resourceID, options);                                           // this will not return a bitmap

            return options;
        }

        /// <summary>
        /// Expects the options from GetBitmapOptionsOfImage, since the sample size is computed from
        /// their OutWidth and OutHeight.
        /// </summary>
        public async Task<Bitmap> LoadScaledDownBitmapForDisplayAsync(Resources res, int resourceID, BitmapFactory.Options options, int reqWidth, int reqHeight)
        {

            // Calculate inSampleSize
            options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);

            // Decode bitmap with inSampleSize set
            options.InJustDecodeBounds = false;


            return await BitmapFactory.DecodeResourceAsync(res, resourceID, options);
        }

        public static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            float origHeight = options.OutHeight;
            float origWidth = options.OutWidth;

            double inSampleSize = 1;

            // Images already within the requested size keep a sample size of 1 and are decoded at
            // full size.
            if (origHeight > reqHeight || origWidth > reqWidth)
            {
                int halfHeight = (int)origHeight / 2;
                int halfWidth = (int)origWidth / 2;

                // Calculate the largest inSampleSize value that is a power of 2 and 
                // keeps both height and width larger than the requested height and width.
                while ((halfHeight / inSampleSize) > reqHeight
                        && (halfWidth / inSampleSize) > reqWidth)
                {
                    // Doubling keeps the value a power of two, which the decoder handles exactly.
                    // Example: 2000x1500 for 400x300 gives halves 1000x750, and 2 then 4 is
                    // reached because 250x187 is still larger than the request; at 4 the loop
                    // stops and the image decodes to 500x375.
                    inSampleSize *= 2;
                }
            }

            return (int)inSampleSize;
        }
    }
}
