using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Droid.Utility
{
    /// <summary>
    /// The photos a camera shot or a gallery pick hands back to a screen's OnActivityResult.
    /// </summary>
    public static class PickedPhotos
    {
        /// <summary>A content URI through the app's file provider from Android 7 on, a file URI before.</summary>
        public static Android.Net.Uri FileUri(Activity activity, Java.IO.File file)
        {
            return Build.VERSION.SdkInt >= BuildVersionCodes.N
                ? Android.Support.V4.Content.FileProvider.GetUriForFile(activity.ApplicationContext, Common.BundleId, file)
                : Android.Net.Uri.FromFile(file);
        }

        /// <summary>The camera's photo, or else each photo the gallery returned.</summary>
        public static IEnumerable<Android.Net.Uri> Uris(bool fromCamera, Android.Net.Uri cameraUri, bool fromGallery, Intent data)
        {
            if (fromCamera && cameraUri != null)
                yield return cameraUri;
            else if (fromGallery && data != null)
            {
                if (data.ClipData != null)
                    for (var i = 0; i < data.ClipData.ItemCount; i++)
                        yield return data.ClipData.GetItemAt(i).Uri;
                else if (data.Data != null)
                    yield return data.Data;
            }
        }

        /// <summary>The photo's content in base64, under a name made of the prefix and the time.</summary>
        public static Attachment Read(Activity activity, Android.Net.Uri uri, string namePrefix)
        {
            using (var input = activity.ContentResolver.OpenInputStream(uri))
            using (var memory = new MemoryStream())
            {
                input.CopyTo(memory);
                return new Attachment
                {
                    Name = namePrefix + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png",
                    Content = Convert.ToBase64String(memory.ToArray())
                };
            }
        }
    }
}
