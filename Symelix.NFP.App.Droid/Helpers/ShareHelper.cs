/*
 * Saves bitmaps as PNG files in a public Pictures album and renders views into bitmaps. SaveToDisk
 * writes the image under Pictures/NFP, registers the file with the MediaStore and returns the
 * resulting content URI as a string. If write permission is missing, it asks for permission and
 * returns an empty string. GetScreenshot draws a view into a bitmap sized from its visible window
 * frame.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.Core.App;
using Symelix.NFP.App.Droid.Renderers;
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Views;
using Java.IO;
using Symelix.NFP.App.Droid.Dependencies;
using Android.Hardware;
using Java.Lang;
using Java.Util.Concurrent;
using Xamarin.Forms;
using Android.Runtime;
using Plugin.CurrentActivity;
using Android.App;
using Symelix.NFP.App.Droid.Fragments;
using Android.OS;
using Symelix.NFP.App.Base;
using Android.Hardware.Fingerprints;
using Java.Lang.Annotation;
using Activity = Android.App.Activity;
using View = Android.Views.View;
using Rect = Android.Graphics.Rect;
using Xamarin.Essentials;
using Android.Provider;

namespace Symelix.NFP.App.Droid.Helpers
{
    public static class ShareHelper
    {
        public static async Task<string> SaveToDisk(Bitmap bitmap, ContentResolver contentResolver)
        {

            using (var albumDirectory = GetAlbumDirectory("NFP"))
            {
                var path = string.Empty;
                // A new GUID on each call gives every save its own file name, so earlier images
                // are kept.
                var fileName = $"nfp_doacao_{Guid.NewGuid()}.png";

                using (var file = new Java.IO.File(albumDirectory, fileName))
                {
                    if (file.Exists())
                    {
                        file.Delete();
                    }

                    var context = Android.App.Application.Context;

                    // Without permission nothing is written. The request goes out with
                    // MainActivity.StoragePermissionRequest, and the caller gets an empty string
                    // and has to save again once permission is granted.
                    if (context.CheckCallingOrSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
                    {
                        //if we don't have permision grant, promote user.
                        ActivityCompat.RequestPermissions(MainActivity.GetCurrentActivity(), new string[] { Android.Manifest.Permission.WriteExternalStorage }, MainActivity.StoragePermissionRequest);
                        return string.Empty;
                    }

                    file.CreateNewFile();
                    using (var stream = new FileOutputStream(file))
                    {
                        using (var arrayBuffer = new System.IO.MemoryStream())
                        {
                            // The bitmap is compressed into memory first, and the whole byte array
                            // is then written to the file in one call.
                            await bitmap.CompressAsync(Bitmap.CompressFormat.Png, 100, arrayBuffer);
                            await stream.WriteAsync(arrayBuffer.ToArray());
                        }
                    }
                    path = file.AbsolutePath;

                }

                var values = new ContentValues();
                // The MediaStore row records the absolute path of the file already written, its
                // name as the title, and the PNG MIME type.
                values.Put("_data", path);
                values.Put("title", fileName);
                values.Put("mime_type", "image/png");

                var contentUri = contentResolver.Insert(MediaStore.Images.Media.ExternalContentUri, values);

                return contentUri.ToString();
            }
        }

        public static Bitmap GetScreenshot(View view)
        {
            Rect rect = new Rect();
            view.GetWindowVisibleDisplayFrame(rect);

            // Width and height are taken from the frame's right and bottom edges, so the bitmap
            // spans from the screen origin. For example, a frame of (0,63)-(1080,1920) gives a
            // 1080x1920 bitmap.
            Bitmap bitmap = Bitmap.CreateBitmap(rect.Right, rect.Bottom, Bitmap.Config.Rgb565);
            Canvas canvas = new Canvas(bitmap);
            view.DrawingCacheEnabled = true;
            // The view is measured and laid out at exactly the bitmap's size before its drawing
            // cache is copied onto the canvas.
            view.Measure(View.MeasureSpec.MakeMeasureSpec(canvas.Width, MeasureSpecMode.Exactly),
                            View.MeasureSpec.MakeMeasureSpec(canvas.Height, MeasureSpecMode.Exactly));
            view.Layout(0, 0, view.MeasuredWidth, view.MeasuredHeight);
            canvas.DrawBitmap(view.DrawingCache, 0, 0, new Paint());

            return bitmap;
        }

        private static Java.IO.File GetAlbumDirectory(string albumName)
        {
            var directory = new Java.IO.File(
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryPictures), albumName);
            // Mkdirs creates Pictures/NFP along with any missing parent, and leaves an existing
            // directory as it is.
            directory.Mkdirs();
            return directory;
        }
    }
}
